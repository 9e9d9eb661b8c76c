// Price ids of win-point (胜点) purchases.
public enum PointType
{
    Buy_Malb = 54,
}
