/// <summary>
/// Event raised after points are added, carrying the source id and the number of points gained.
/// </summary>
public class ActiveValueChangeEvent : GameEvent
{
    public const string ACTIVEVALUE_CHANGE_EVENT_TAG = "ActiveValueChangeEvent";
    public int SrcId;
    public int ChangeValue;
    public ActiveValueChangeEvent(int srcId ,int changeValue):base(ACTIVEVALUE_CHANGE_EVENT_TAG)
    {
        SrcId = srcId;
        ChangeValue = changeValue;
    }
}
