/// <summary>
/// 胜点购买的价格id
/// </summary>
public enum PointType
{
    Buy_Malb = 54,
}
