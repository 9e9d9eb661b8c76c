/*
 * Movement state that carries the player along a spline rail. StartMovingOnRail stores the rail
 * and a starting distance. Each Move then advances that distance, samples the spline in the rail's
 * local space, converts the point to world space and sets the player's transform. At the spline's
 * end it switches back to Running.
 */
using UnityEngine;

public class RailMove : CharacterState
{
    private bool movingOnRail = false;
    private SRSplineRail rail;
    private ISRSpline spline;
    private float splineLen;
    private float disTotal;
    private float accumTime;
    private Transform railTrans;
    private Vector3 pos;
    private Quaternion rot;

    public override void Init()
    {
        accumTime = 0f;
    }

    /// <summary>
    /// 移动
    /// </summary>
    public override void Move()
    {
        if (movingOnRail)
        {
            // Distance grows by speed times frame time. For example, speed 20 at 0.05s adds 1
            // unit.
            disTotal += Time.deltaTime * PlayerControl.Instance.currentSpeed;
            spline.GetPointAtDistance(disTotal, ref pos, ref rot);
            PlayerControl.Instance.trans.rotation = rot;
            PlayerControl.Instance.trans.position = railTrans.TransformPoint(pos);

            // The final sample may lie past the spline's length before the state returns to
            // Running.
            if (disTotal >= spline.TotalLength())
            {
                movingOnRail = false;
                PlayerControl.Instance.SetCharacterState(new CharacterStateChangeEvent(CharacterStateType.Running, PlayerControl.Instance));
                Debuger.LogError("MovEND" + PlayerControl.Instance.characterState);
            }
        }
    }

    /// <summary>
    /// 开始在轨道上移动
    /// </summary>
    /// <param name="rail"></param>
    /// <param name="disTotal"></param>
    public void StartMovingOnRail(SRSplineRail rail, float disTotal)
    {
        movingOnRail = true;
        accumTime = 0f;
        this.rail = rail;
        railTrans = rail.transform;
        spline = rail.spline;
        splineLen = rail.spline.TotalLength();
        this.disTotal = disTotal;
    }
}
