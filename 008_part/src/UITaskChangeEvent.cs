/// <summary>
/// Dispatched with the task id once a task gift purchase succeeds.
/// </summary>
public class UITaskChangeEvent : GameEvent
{
    public const string Tag = "UITaskChangeEvent";
    public int curTaskId;

    public UITaskChangeEvent(int curTaskId) : base(Tag)
    {
        this.curTaskId = curTaskId;
    }
}
