/*
 * Mirrors a camera's image left to right by flipping the X axis of its projection each frame, and
 * reverses backface culling only while that camera renders.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
[ExecuteInEditMode]

public class MirrorFlipCamera : MonoBehaviour
{
	private Camera camera;
	public bool flipHorizontal;

	void Awake()
	{
		camera = gameObject.GetComponent<Camera>();
	}

	void OnPreCull()
	{
        // Resetting first keeps the scale from stacking on the previous frame's flipped matrix.
        camera.ResetWorldToCameraMatrix();
        camera.ResetProjectionMatrix();
        Vector3 scale = new Vector3(flipHorizontal ? -1 : 1, 1, 1);
        camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(scale);
	}

	void OnPreRender() 
	{
		GL.SetRevertBackfacing(flipHorizontal);
	}

	void OnPostRender() 
	{
		GL.SetRevertBackfacing(false);
	}
}
