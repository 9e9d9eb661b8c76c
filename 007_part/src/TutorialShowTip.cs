/*
 * On the first entry of any collider after enabling, passes textString and showTime (2.0 by
 * default) to TutorialManager to show a tip.
 */
using UnityEngine;

public class TutorialShowTip : MonoBehaviour {

    public float showTime = 2.0f;
    public string textString;

    [HideInInspector]
    public bool isTriggered = false;

    // Use this for initialization
    void OnEnable ( ) {
        isTriggered = false;
	}

    void OnTriggerEnter(Collider other)
    {
        if (isTriggered == false)
        {
            isTriggered = true;
            TutorialManager.Instance.ShowTutorialTip(textString, showTime);
        }
    }
}
