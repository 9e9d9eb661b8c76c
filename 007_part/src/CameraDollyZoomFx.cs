/*
 * While active, Update moves a distance from fromDistance toward toDistance over smoothTime and
 * scales the default field of view by fromDistance divided by that distance. StopFx ends the
 * effect and restores the default field of view.
 */
using UnityEngine;

/// <summary>
/// 推拉变焦效果：加速时摄像机拉近同时加大视野，保持角色大小
/// </summary>
public class CameraDollyZoomFx : MonoBehaviour
{
    public bool FxActive { get; private set; }
    /// <summary>
    /// Replaced in Awake by the camera's own field of view when a Camera is on this object.
    /// </summary>
    private float defaultFOV = 50f;
    private float fromDistance;
    private float toDistance;
    private float smoothTime;
    private float time;
    private Camera cam;

    void Awake()
    {
        cam = GetComponent<Camera>();
        if (cam != null)
            defaultFOV = cam.fieldOfView;
    }

    public void SetDefaultFOV(float fov)
    {
        defaultFOV = fov;
        // While the effect runs, the new value is only stored and becomes the base for scaling;
        // the camera is set to it on StopFx.
        if (cam != null && !FxActive)
            cam.fieldOfView = fov;
    }

    public void StartFx(float fromDistance, float toDistance, float smoothTime)
    {
        FxActive = true;
        this.fromDistance = fromDistance;
        this.toDistance = toDistance;
        this.smoothTime = smoothTime;
        time = 0f;
    }

    public void StopFx()
    {
        FxActive = false;
        if (cam != null)
            cam.fieldOfView = defaultFOV;
    }

    void Update()
    {
        if (!FxActive || cam == null)
            return;
        time += Time.deltaTime;
        // Lerp clamps t, so after smoothTime the distance holds at toDistance; a smoothTime of
        // zero jumps there at once.
        float distance = Mathf.Lerp(fromDistance, toDistance, smoothTime > 0f ? time / smoothTime : 1f);
        // Example: default 50, fromDistance 10, halfway to 5 gives distance 7.5 and a field of
        // view of 50·10/7.5 ≈ 66.7, clamped to 1..179.
        if (distance != 0f)
            cam.fieldOfView = Mathf.Clamp(defaultFOV * Mathf.Abs(fromDistance / distance), 1f, 179f);
    }
}
