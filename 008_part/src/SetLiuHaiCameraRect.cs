/*
 * Sets the UI camera viewport once at start: full screen in the editor, and trimmed at the top by
 * height elsewhere. It also clears the screen to black every frame.
 */
using UnityEngine;

//刘海屏适配
public class SetLiuHaiCameraRect : MonoBehaviour {

    public Camera uiCamera;
    float height = 0;
	public void Start () {
        Debug.LogError("进行了刘海屏适配");
        if (Application.isEditor)
        {
            uiCamera.rect = new Rect(0f, 0, 1f, 1f);
            return ;
        }

        uiCamera.rect = new Rect(0f, 0, 1f, 1f - height);
    }

    public void Update()
    {
        GL.Clear(true, true, Color.black);
    }
}
