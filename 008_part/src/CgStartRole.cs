/*
 * Turns on the assigned camera Animation component when CameraStartMove is called.
 */
using UnityEngine;

public class CgStartRole : MonoBehaviour
{
	public Animation cameraAnimator;
	public void CameraStartMove()
	{
		cameraAnimator.enabled = true;
	}
}
