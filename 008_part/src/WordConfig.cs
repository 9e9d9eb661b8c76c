/// <summary>
/// Holds constant strings: two Chinese tip texts and three sprite names, grouped by their constant
/// prefixes.
/// </summary>
public class WordConfig
{
    #region 升级提示
    //人家需要更厉害的船啦！
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";
    #endregion

    #region 救命提示
    //动感超人，快救救我！
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";
    #endregion

    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "hanbao";
    public const string GAMERUNUI_XUEGAO_SPRITENAME = "xuegao";
}
