/*
 * On the first entry of any collider after enabling, asks TutorialManager to show the tutorial for
 * this gesture and click target.
 */
using UnityEngine;

public class TutorialShow : MonoBehaviour {

    public Gesture gesture = Gesture.PanRight;
    public GameObject clickTarget;

    [HideInInspector]
    public bool isTriggered = false;

    // Use this for initialization
    void OnEnable () {
        isTriggered = false;
	}
	
	void OnTriggerEnter (Collider other) {
	    if (isTriggered == false)
        {
            isTriggered = true;
            TutorialManager.Instance.ShowTutorial(gesture, clickTarget);
        }
	}
}
