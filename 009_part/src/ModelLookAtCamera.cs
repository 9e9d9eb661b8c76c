/*
 * Faces the main camera once at Start; later camera movement isn't followed.
 */
using UnityEngine;

public class ModelLookAtCamera : MonoBehaviour
{
	void Start ()
	{
		transform.LookAt(Camera.main.transform);
	}
}
