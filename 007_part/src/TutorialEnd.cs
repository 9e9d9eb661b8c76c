/*
 * Ends the tutorial the first time any collider enters, and rearms whenever the object is
 * re-enabled.
 */
using UnityEngine;

public class TutorialEnd : MonoBehaviour {

    private bool isTriggered = false;

    // Use this for initialization
    void OnEnable ( ) {
        isTriggered = false;
	}

    void OnTriggerEnter(Collider other)
    {
        if (isTriggered == false)
        {
            isTriggered = true;
            TutorialManager.Instance.EndTutorial();
        }
	}
}
