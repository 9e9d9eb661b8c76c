/*
 * Defines a game event that carries a kill position and the isShoot flag under Evt_Tag.
 */
using UnityEngine;

public class KillMosterEvent : GameEvent
{
    public const string Evt_Tag = "";
    public Vector3 position;
    public bool isShoot;
    public KillMosterEvent(Vector3 pos, bool isShoot)
        : base(Evt_Tag)
    {
        position = pos;
        this.isShoot = isShoot;
    }
}
