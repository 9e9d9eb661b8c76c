/*
 * Animates a dropped coin. PlayCoinAni lifts it 120 units while rotation and scale tweens run, and
 * OnMoveEndA plays that lift back down once. OnScaleEnd then flies it from its launch point to
 * targetPos while it spins, and OnMoveEndB destroys the object. SetCoinTargetPos has to run before
 * OnScaleEnd for a custom destination to take effect.
 */
using UnityEngine;

public class DropCoinItem : MonoBehaviour
{
    public TweenPosition tpCurveA;
    public TweenPosition tpCurveB;
    public TweenRotation trCurve;
    public TweenScale tsCurve;
    public bool isHide;

    Vector3 targetPos = new Vector3(-361, -621, 0);

    /// <summary>
    /// PlayCoinAni clears this flag and OnMoveEndA sets it, so the lift tween is reversed only once
    /// per play.
    /// </summary>
    bool playBack;

    public void PlayCoinAni()
    {
        playBack = false;


        tpCurveA.SetStartToCurrentValue();

        tpCurveA.to = this.transform.localPosition + new Vector3(0, 120, 0);
        tpCurveA.method = UITweener.Method.EaseOut;
        tpCurveA.ResetToBeginning();
        tpCurveA.PlayForward();

        trCurve.ResetToBeginning();
        trCurve.PlayForward();

        tsCurve.ResetToBeginning();
        tsCurve.PlayForward();
    }
    public void SetCoinTargetPos(Vector3 position)
    {
        targetPos = position;
    }

    public void OnMoveEndA()
    {
        if (!playBack)
        {
            playBack = true;
            tpCurveA.method = UITweener.Method.EaseIn;
            tpCurveA.enabled = true;
            tpCurveA.PlayReverse();
        }

    }
    public void OnMoveEndB()
    {
        GameObject.Destroy(this.gameObject);
    }
    public void OnScaleEnd()
    {
        tpCurveB.delay = 0.2f;
        // The flight starts from tpCurveA's from value, which SetStartToCurrentValue in
        // PlayCoinAni set to the coin's position at launch.
        tpCurveB.from = tpCurveA.from;
        tpCurveB.to = targetPos;
        tpCurveB.ResetToBeginning();
        tpCurveB.PlayForward();

        trCurve.SetStartToCurrentValue();
        trCurve.to = new Vector3(0, 359, 0);
        trCurve.duration = 0.6f;
        trCurve.style = UITweener.Style.Loop;
        trCurve.PlayForward();
    }
}
