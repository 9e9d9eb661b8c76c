/// <summary>
/// Four-member enum with implicit values 0 to 3; the first is the default.
/// </summary>
public enum BulletEmitterType
{
    单粒子弹,
    激光,
    自由方向弹幕,
    水平旋转弹幕,
}
