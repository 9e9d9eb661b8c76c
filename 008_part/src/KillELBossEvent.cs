/// <summary>
/// Game event tagged KillELBossEvent that carries the killed boss's id.
/// </summary>
public class KillELBossEvent : GameEvent
{
    public const string Evt_Tag = "KillELBossEvent";
    public int BossId;
    public KillELBossEvent(int killBossId) : base(Evt_Tag)
    {
        BossId = killBossId;
    }
}
