/*
 * Pops up a damage readout. Show picks one of two displays from the hurt value and clears
 * available. The scaled words label is used above 1; the number label is used otherwise, rising
 * from AppearPos to StayPos before OnMoveEnd sends it on to DisappearPos after StayTime. OnScalEnd
 * restarts the words fade, and OnAlphaEnd or the end of the exit move sets available again.
 */
using UnityEngine;

public class AttackTipsLabel : MonoBehaviour
{
	public UILabel AttackTips;
	public UILabel Words;
	public TweenScale WordsTSCurve;
	public TweenPosition AttackTpCurve;
	public TweenAlpha AttackTACurve;
	public TweenAlpha WordsTACurve;

	public GameObject NumObj;
	public GameObject WordsObj;

	public Vector3 AppearPos;
	public Vector3 StayPos;
	public Vector3 DisappearPos;

	public float StayTime = 0.2f;
	/// <summary>
	/// Cleared by Show and set again only when the last phase ends, so callers can test it before
	/// reusing this label.
	/// </summary>
	public bool available = true;
	/// <summary>
	/// Tells OnMoveEnd which phase just finished: false after the rise, true after the exit move.
	/// </summary>
	bool isDisappear = false;

	public void Show(int hurt)
	{
		isDisappear = false;
		available = false;

		// Example: hurt 3 takes the words branch and shows the prefixed text with 3; hurt 1 takes
		// the number branch and shows -1.
		if (hurt > 1) {
			NumObj.SetActive (false);
			WordsObj.SetActive (true);
			WordsTACurve.ResetToBeginning ();
			Words.text = "暴击-" + hurt;
			WordsTSCurve.ResetToBeginning ();
			WordsTSCurve.PlayForward ();
		} else {
			WordsObj.SetActive (false);
			NumObj.SetActive (true);

			AttackTips.text = "-" + hurt;
			AttackTpCurve.from = AppearPos;
			AttackTpCurve.to = StayPos;
			AttackTpCurve.delay = 0;
			AttackTpCurve.ResetToBeginning ();
			AttackTpCurve.PlayForward ();

			AttackTACurve.from = 0;
			AttackTACurve.to = 1;
			AttackTACurve.delay = 0;
			AttackTACurve.ResetToBeginning ();
			AttackTACurve.PlayForward ();

			// One position tween drives both phases, so OnMoveEnd runs once after the rise and
			// again after the exit move.
			EventDelegate.Add (AttackTpCurve.onFinished, OnMoveEnd);
		}
	}

	public void OnMoveEnd()
	{
		if (!isDisappear) {
			AttackTpCurve.from = StayPos;
			AttackTpCurve.to = DisappearPos;
			// The delay holds the label at StayPos for StayTime seconds before it leaves.
			AttackTpCurve.delay = StayTime;
			AttackTpCurve.ResetToBeginning ();
			AttackTpCurve.PlayForward ();

			AttackTACurve.from = 1;
			AttackTACurve.to = 0;
			AttackTACurve.delay = StayTime;
			AttackTACurve.ResetToBeginning ();
			AttackTACurve.PlayForward ();

			isDisappear = true;
		} else {
			available = true;
		}
	}

	public void OnScalEnd()
	{
		WordsTACurve.ResetToBeginning();
		WordsTACurve.PlayForward ();
	}

	public void OnAlphaEnd()
	{
		available = true;
	}
}
