/// <summary>
/// Two-member enum with values 0 and 1; the first is the default.
/// </summary>
public enum CircleMoveType
{
    顺时针,
    逆时针,
}
