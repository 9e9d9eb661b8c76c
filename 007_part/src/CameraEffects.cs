/*
 * Drives camera feedback: a damped random shake written each frame into CameraFollow's
 * shakeOffset, a timed speed particle, a toggled high-jump particle and a dolly zoom tied to the
 * player's accelerator and warp timers. Awake publishes the static instance, and Start caches
 * CameraFollow and a child CameraDollyZoomFx, which the shake and zoom code rely on.
 */
using UnityEngine;
using System.Collections;

public class CameraEffects : MonoBehaviour {

    public static CameraEffects Instance;

    public AnimationCurve shakeAmplitudeCurve;
    public AnimationCurve distanceAmplitudeCurve;

    private CameraFollow cam;
    
    float timeCounter = 0f;
    float shakeLength = 0f;
    float shakeIntensity = 0f;
    const int HQ_MAX_SMOOTHNESS_FRAMES = 2;
    const int LQ_MAX_SMOOTHNESS_FRAMES = 1;

    bool shaking = false;

    Vector3 target;
    Vector3 tVel;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        cam = gameObject.GetComponent<CameraFollow>();
        dollyZoomFx = GetComponentInChildren<CameraDollyZoomFx>();
	}

    public void SetDefalutFOV(float fov)
    {
        dollyZoomFx.SetDefaultFOV(fov);
    }

    public void HeavyCameraShake(float length)
    {
        // Shakes relative to the world origin with a 200-unit range: a camera 50 units away reads
        // distanceAmplitudeCurve at 0.25 and uses that value as intensity.
        ShakeCameraByDistance(Vector3.zero, 200f, 1f,length);
    }

    public void MediumCameraShake(float length)
    {
        ShakeCamera(0.75f, length, true);
    }

    public void LightCameraShake(float length)
    {
        ShakeCamera(0.2f, length, true);
    }

    /// <summary>
    /// A new call replaces any shake in progress and restarts its timer rather than adding to it.
    /// </summary>
    public void ShakeCamera(float intensity, float length ,bool vibrate=true)
    {
        shaking = true;
        shakeIntensity = intensity;
        shakeLength = length;
        timeCounter = 0f;
    }

    public void ShakeCameraByDistance(Vector3 source, float maxDistance, float intensity, float length)
    {
        float dist = Mathf.Clamp01((transform.position - source).magnitude / maxDistance);
        ShakeCamera(intensity *distanceAmplitudeCurve.Evaluate(dist),length);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateShake();
        UpdateDollyZoom();
    }

    void UpdateShake()
    {
        if (shaking)
        {
            timeCounter += Time.deltaTime;
            float curDampAmplitude = shakeIntensity * shakeAmplitudeCurve.Evaluate(timeCounter / shakeLength);

            float smoothTime = Time.deltaTime * HQ_MAX_SMOOTHNESS_FRAMES;
            // Each frame the offset eases toward a new random point on a sphere of the current
            // amplitude, with a smoothing time of about two frames, so the jitter does not snap.
            target = Vector3.SmoothDamp(target,UnityEngine.Random.onUnitSphere * curDampAmplitude,ref tVel,smoothTime);
			
			if (timeCounter > shakeLength)
			{
				shaking = false;
			}
            // The offset is still written on the frame the shake ends; the next frame resets it to
            // zero.
            cam.shakeOffset = target;
        }
        else
            cam.shakeOffset = Vector3.zero;
    }

    IEnumerator SpeedEffect(float duration)
    {
        openEffect = true;
        yield return new WaitForSeconds(.3f);
        if(AccParticle!=null)AccParticle.SetActive(true);
        // With the default duration of 1, the particle shows from 0.3 s to 1 s after the start.
        yield return new WaitForSeconds(duration-0.3f);
        openEffect = false;
        if (AccParticle != null) AccParticle.SetActive(false);
    }

    /// <summary>
    /// 开启加速效果
    /// </summary>
    /// <param name="duration">效果长度，单位：秒</param>
    public void StartSpeedEffect(float duration=1)
    {
        // Starting the coroutine by name is what lets StopCoroutine by name cancel a run already
        // in progress, so a repeat call restarts the timing.
        StopCoroutine("SpeedEffect");
        StartCoroutine("SpeedEffect", duration);
    }

    /// <summary>
    /// 提前关闭加速
    /// </summary>
    public void StopSpeedEffect()
    {
        if (openEffect)
        {
            StopCoroutine("SpeedEffect");
            openEffect = false;
            if (AccParticle != null) AccParticle.SetActive(false);
        }
    }

    public GameObject AccParticle;
    bool openEffect = false;

    /// <summary>
    /// 开启大跳特效
    /// </summary>
    /// <param name="duration">效果长度，单位：秒</param>
    public void StartHighJumpEffect(float duration = 1)
    {
        if (HighJumpParticle != null) HighJumpParticle.SetActive(true);
    }

    /// <summary>
    /// 提前关闭大跳
    /// </summary>
    public void StopHighJumpEffect()
    {
        if(HighJumpParticle != null && HighJumpParticle.activeSelf) {
            HighJumpParticle.SetActive(false);
        }
    }

    public GameObject HighJumpParticle;

    CameraDollyZoomFx dollyZoomFx = null;


    float WarpAcceleratorDollyZoomSmoothTime = 0.5f;
    float WarpAcceleratorDollyZoomDistanceMultiplier = 0.35f;

    Vector3 targetFollowDelta = new Vector3(0f,5f,-2f);

    void UpdateDollyZoom()
    {
        if (!dollyZoomFx.FxActive)
        {
            // The zoom starts when the accelerator is running or the warp has lasted longer than
            // the zoom's smoothing time; it passes the follow offset's z of -2 and -2 × 0.35 =
            // -0.7 with 0.5 s smoothing.
            if(PlayerControl.Instance.character.acceleratorTime > 0f ||PlayerControl.Instance.character.warpTime > WarpAcceleratorDollyZoomSmoothTime)
            {
                dollyZoomFx.StartFx(targetFollowDelta.z, targetFollowDelta.z * WarpAcceleratorDollyZoomDistanceMultiplier, WarpAcceleratorDollyZoomSmoothTime);
            }
        }

        if (dollyZoomFx.FxActive)
        {
            // Stopping depends only on acceleratorTime reaching exactly zero, not on warpTime.
            if (PlayerControl.Instance.character.acceleratorTime == 0f)
            {
                dollyZoomFx.StopFx();
            }
        }
    }
}
