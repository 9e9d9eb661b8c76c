/// <summary>
/// 游戏界面用的当前关卡信息
/// </summary>
public class ModelLevelMessage
{
    public int levelId;
    public int levelType;
}
