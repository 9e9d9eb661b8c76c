/*
 * An empty MonoBehaviour with no members or behavior of its own.
 */
using UnityEngine;

public class CGAnimationEventReceiver  : MonoBehaviour {
}
