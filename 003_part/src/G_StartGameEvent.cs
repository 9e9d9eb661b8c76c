/// <summary>
/// Game event carrying a level id under the EVT_TAG string.
/// </summary>
public class G_StartGameEvent : GameEvent {
    public const string EVT_TAG = "G_StartGameEvent";
    public int curLevelId;
    public G_StartGameEvent(int levelId) : base(EVT_TAG) {
        this.curLevelId = levelId;
    }
}
