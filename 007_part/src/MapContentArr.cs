/// <summary>
/// 一个场景的地图序列：按顺序摆放的地图
/// </summary>
[System.Serializable]
public class MapContentArr
{
    public LoadMapInfo[] mapContents;
}
