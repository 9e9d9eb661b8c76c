/*
 * Shows a +num coin label that fades in while moving by movePos from FromPos, then waits StayTime
 * and fades out while moving another movePos. OnMoveEnd runs from the position tween and uses
 * isDisappear to tell the two phases apart. Available stays false from Show until the second move
 * ends.
 */
using UnityEngine;

public class BeastCoinTips : MonoBehaviour
{
	public UILabel NumLabel;
	public TweenPosition TpCurve;
	public TweenAlpha TaCurve;
	[HideInInspector]public Vector3 FromPos;
	public Vector3 movePos;
	public float StayTime;
	[HideInInspector]public bool Available = true;
	bool isDisappear = false;
	public void Show(int num)
	{
		Available = false;
		isDisappear = false;

		NumLabel.text = "+" + num;

		TaCurve.from = 0;
		TaCurve.to = 1;
		TaCurve.ResetToBeginning ();
		TaCurve.PlayForward ();
		TpCurve.from = FromPos;
		TpCurve.to = FromPos + movePos;
		TpCurve.delay = 0;
		TpCurve.ResetToBeginning ();
		TpCurve.PlayForward ();

		EventDelegate.Add (TpCurve.onFinished, OnMoveEnd);
	}

	void OnMoveEnd()
	{
		if (!isDisappear) {
			isDisappear = true;
			TaCurve.from = 1;
			TaCurve.to = 0;
			TaCurve.delay = StayTime;
			TaCurve.ResetToBeginning ();
			TaCurve.PlayForward ();
			TpCurve.from = FromPos + movePos;
			// Ends at FromPos plus twice movePos, continuing in the same direction as the first
			// move.
			TpCurve.to = FromPos + movePos * 2;
			TpCurve.delay = StayTime;
			TpCurve.ResetToBeginning ();
			TpCurve.PlayForward ();
		} else {
			Available = true;
		}
	}
}
