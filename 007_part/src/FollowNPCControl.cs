/*
 * Moves a following NPC by a distance that has two parts: a value read from a curve over time,
 * plus an extra offset driven by game events. Init registers the listeners. A player acceleration
 * event sets the offset target to accDistance, or back to zero. A DecreaseNPCDistanceEvent adds
 * its amount to that target. OnUpdate eases curDistance toward the target and passes the sum of
 * both parts to UpdateMove, and OnDestroy removes the listeners.
 */
using UnityEngine;

public class FollowNPCControl : CommonMoveCtrl
{
    public float accDistance;

    private float curDistance;
    private float targetDistance;

    //移动速度改变的速率
    public float distanceChangeSpeed =0.5f;

    public override void  Init()
    {
        base.Init();
        //监听怪物减速的消息
        GameEventDispatcher.addListener("DECREASE_NPC_DISTANCE_EVT", OnDecreaseNPCDistanceEvent);
        GameEventDispatcher.addListener("CHARACTER_ACC_EVT", OnCharacterAcc);
    }

    void OnCharacterAcc(System.Object obj, GameEvent evt)
    {
        if ((evt as CharacterAccEvent).characterCtrl.IsPlayer)
        {
            if ((evt as CharacterAccEvent).isAcc)
            {
                targetDistance = accDistance;
            }
            else
            {
                targetDistance = 0f;
            }
        }
    }

    void  OnDecreaseNPCDistanceEvent(System.Object obj, GameEvent evt)
    {
        if (evt is DecreaseNPCDistanceEvent)
        {
            // Adds to the current target instead of replacing it, so several triggers stack until
            // the next player acceleration event overwrites the target.
            targetDistance += (evt as DecreaseNPCDistanceEvent).descreaseDis;
        }
    }

    public override void OnUpdate()
    {
        if (Master.IsGameRun)
        {
            if (adjustSpeed > 0)
            {   
                disTime += Time.deltaTime;

                normalDistance = distanceCurve.Evaluate(disTime);

                // Lerp factor is deltaTime*distanceChangeSpeed; with the default 0.5 at 60 fps
                // each frame closes about 0.8% of the remaining gap, so offset changes take
                // several seconds.
                curDistance = Mathf.Lerp(curDistance, targetDistance, Time.deltaTime * distanceChangeSpeed);

                UpdateMove(normalDistance + curDistance,1f);
            }
        }
    }

    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("DECREASE_NPC_DISTANCE_EVT", OnDecreaseNPCDistanceEvent);
        GameEventDispatcher.removeListener("CHARACTER_ACC_EVT", OnCharacterAcc);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.gameObject.tag == "Player")
        {
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(10, true));
        }
    }
}
