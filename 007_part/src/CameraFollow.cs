/*
 * Places a follow camera every LateUpdate behind the player from the current CameraAttribute,
 * adding extra height during high jumps and the shake offset. A ChangeCameraAttriEvent can swap
 * the attribute at run time, either from attributeConfigs by index or from a supplied attribute.
 * Shake requests are forwarded to a CameraEffects component on the same object.
 */
using UnityEngine;

/// <summary>
/// 跟随玩家的摄像机：按摄像机属性保持距离和高度，震屏，长跳效果
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private static CameraFollow instance;
    public static CameraFollow Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<CameraFollow>();
            return instance;
        }
    }

    public CameraAttribute attribute = new CameraAttribute(10, 3, 0);
    public CameraAttribute[] attributeConfigs = new CameraAttribute[0];   //按id配置的摄像机属性
    public float highJumpHeight = 3f;
    [HideInInspector]
    public Vector3 shakeOffset;
    [HideInInspector]
    public bool isHighJump;
    [HideInInspector]
    public int completeAnimID;
    private CameraEffects effects;

    void Awake()
    {
        // Awake overrides any earlier instance; the listener registered here is removed in
        // OnDestroy so a destroyed camera is not called.
        instance = this;
        GameEventDispatcher.addListener(ChangeCameraAttriEvent.Name, OnChangeCameraAttri);
    }

    void Start()
    {
        // effects is set in Start, so shake calls made before Start do nothing.
        effects = GetComponent<CameraEffects>();
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
        GameEventDispatcher.removeListener(ChangeCameraAttriEvent.Name, OnChangeCameraAttri);
    }

    void OnChangeCameraAttri(object sender, GameEvent evt)
    {
        ChangeCameraAttriEvent e = (ChangeCameraAttriEvent)evt;
        // A supplied attribute wins over an id, and an out-of-range id keeps the current
        // attribute; in both cases a new CameraAttribute is built from the source.
        if (e.attri != null)
            attribute = new CameraAttribute(e.attri);
        else if (e.attriId >= 0 && e.attriId < attributeConfigs.Length)
            attribute = new CameraAttribute(attributeConfigs[e.attriId]);
    }

    void LateUpdate()
    {
        PlayerControl player = PlayerControl.Instance;
        if (player == null || player.trans == null)
            return;
        Transform target = player.trans;
        // Example: height 3 during a high jump with highJumpHeight 3 puts the camera 6 above the
        // player and attribute.distance behind it, plus shakeOffset.
        float height = attribute.height + (isHighJump ? highJumpHeight : 0f);
        transform.position = target.position - target.forward * attribute.distance + Vector3.up * height + shakeOffset;
        // Aims at a point lookAtHeight above and lookAtDistance ahead of the player.
        transform.LookAt(target.position + Vector3.up * attribute.lookAtHeight + target.forward * attribute.lookAtDistance);
    }

    public void ShakeCamera()
    {
        ShakeCamera(0.5f, 0.3f);
    }

    public void ShakeCamera(float intensity, float length)
    {
        if (effects != null)
            effects.ShakeCamera(intensity, length);
    }

    public void MediumCameraShake()
    {
        if (effects != null)
            effects.MediumCameraShake(0.5f);
    }

    public void StartHighJumpEffect()
    {
        isHighJump = true;
    }

    public void StopHighJumpEffect()
    {
        isHighJump = false;
    }

    /// <summary>
    /// 过关时播放的摄像机动画
    /// </summary>
    public void SetCompleteAnimID(int id)
    {
        // Only stored here.
        completeAnimID = id;
    }
}
