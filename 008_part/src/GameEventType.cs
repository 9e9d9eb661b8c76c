/// <summary>
/// Exposes KillMosterEvent.Evt_Tag under the constant name KillMonster.
/// </summary>
public static class GameEventType
{
    public const string KillMonster = KillMosterEvent.Evt_Tag;
}
