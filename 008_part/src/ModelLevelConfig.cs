/// <summary>
/// 关卡配置
/// </summary>
[System.Serializable]
public class ModelLevelConfig
{
    public int levelId;
    //关卡类型 LevelType
    public int levelType;
    //过关需要达到的目标点数
    public int targetPoint;
    //过关奖励 itemId_count
    public string rewards = "";
}
