/// <summary>
/// 界面常量
/// </summary>
public class PanelType
{
    /// <summary>
    /// A const is copied into callers at compile time, so other assemblies need rebuilding after a
    /// change.
    /// </summary>
    public const string Rank_UI = "RankUI";
}
