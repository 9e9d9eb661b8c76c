/// <summary>
/// 关卡界面调用游戏的接口
/// </summary>
public class ModelLevelUIController
{
    public static LevelModelInterface ModelLevelImpl;
}
