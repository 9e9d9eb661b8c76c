/// <summary>
/// 进入游戏场景的类型 (G_DataType.进入游戏场景类型)
/// </summary>
public enum GameSceneType
{
    小游戏收集 = 1,
}
