/*
 * Replays its slide tween from the start each time the panel is enabled, and hides itself through
 * UIManager on close.
 */
using UnityEngine;

public class XAutoManUI : MonoBehaviour {

	public const string Name = "XAutomanPanel";
	public TweenPosition tp;

	void OnEnable()
	{
		tp.ResetToBeginning();
		tp.PlayForward();
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel(Name, false);
	}
}
