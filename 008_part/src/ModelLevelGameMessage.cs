/// <summary>
/// 游戏中的当前关卡信息
/// </summary>
public class ModelLevelGameMessage
{
    public int levelId;
    public LevelType levelType;
}
