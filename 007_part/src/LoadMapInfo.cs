/// <summary>
/// 一段地图的信息：地图id（667为宠物Boss的地图）
/// </summary>
[System.Serializable]
public class LoadMapInfo
{
    public int mapID;
}
