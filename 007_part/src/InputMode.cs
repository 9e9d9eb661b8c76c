/// <summary>
/// FourDirect is 0 and so the default; CutTarget is 1.
/// </summary>
public enum InputMode
{
    FourDirect,
    CutTarget,
}
