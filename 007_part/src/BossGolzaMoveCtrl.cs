/*
 * Keeps the boss at a target distance from the player, easing the current distance toward the
 * target each frame and passing it to the base class's UpdateMove.
 */
using UnityEngine;

public class BossGolzaMoveCtrl : CommonMoveCtrl
{
    private float curDistance;
    public float targetDistance;
    public float distanceChangeSpeed = 0.5f;

    public override void OnUpdate()
    {
        if (Master.IsGameRun)
        {
            // Example: current 20, target 10, speed 0.5 and a 0.02 s frame give 19.9.
            curDistance = Mathf.Lerp(curDistance, targetDistance, Time.deltaTime * distanceChangeSpeed);
            UpdateMove(curDistance);
        }
    }

    /// <summary>
    /// isInit jumps straight to the distance instead of easing toward it.
    /// </summary>
    public void SetDistance(float dis, bool isInit = false)
    {
        targetDistance = dis;
        if (isInit)
            curDistance = dis;
    }
}
