/// <summary>
/// One activity source: id, points granted and daily completion limit.
/// </summary>
public class ActiveValueSrcConfig
{
    public int SourceID;
    public string SourceDescription;
    public int SourceValue;
    public int AvailableCount;
}
