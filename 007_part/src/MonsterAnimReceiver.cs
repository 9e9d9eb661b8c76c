/*
 * Receives animation events: DoAttack raises a CharacterGetHurtEvent with the damage of
 * monsterCtrl's attack component, and the other events only log or do nothing.
 */
using UnityEngine;

/// <summary>
/// Anim receiver.
/// 动画事件接收器.
/// </summary>
public class MonsterAnimReceiver : MonoBehaviour {
    public MonsterControl monsterCtrl;

    public void DoAttack(int attackId) {
        Debug.Log("DoAttack : " + attackId);
        GameEventDispatcher.dispatcherEvent(this,new CharacterGetHurtEvent(monsterCtrl.monsterAttack.damage, true));
    }

    public void EndAttack() {
        Debug.Log("EndAttack ");
    }

    public void EndHurt() {

    }
}
