/*
 * Per-character flags and timers that the movement and control code reads and sets; Update itself
 * only counts down the roll timer while the game runs. ChangeTrack keeps the lane within -1..1,
 * GetMoveDirection asks GroundManager for the track under a position, and ResetState clears the
 * action flags.
 */
using UnityEngine;

/// <summary>
/// 角色的状态数据：所在赛道、跳跃、下滑、加速、弹跳、飞行、无敌、护盾、磁铁、死亡
/// </summary>
public class Character : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every character.
    /// </summary>
    public static float InvicinbleTime = 2f;

    public int trackId = 0;             //-1左 0中 1右
    public bool isJump;
    public bool isRoll;
    public bool isRollLoop;
    public float rollTime;
    public float MaxRollTime = 0.8f;
    public bool isAcc;
    public float acceleratorTime;
    public float MaxAccTime = 3f;
    public float warpTime;
    public bool isBounce;
    public bool isShot;
    public bool isFly;
    public float flySpeed = 40f;
    public float flyHeight = 5f;
    public bool isRide;
    public bool isRunBack;
    public bool isReverse;              //反向奔跑（沿赛道反方向移动，如Boss）
    public bool isInvicinble;
    public bool isShield;
    public bool isMagnet;
    public bool isDieByTrigger;
    public Vector3 rescurrectPoint;

    [HideInInspector]
    public CharacterControl playerCtrl;
    [HideInInspector]
    public Healthy healthy;
    [HideInInspector]
    public SkillControl skillCtrl;

    void Awake()
    {
        // Sibling components are cached once; healthy is searched in children as well.
        playerCtrl = GetComponent<CharacterControl>();
        skillCtrl = GetComponent<SkillControl>();
        healthy = GetComponentInChildren<Healthy>();
    }

    void Update()
    {
        // Timers are frozen while the game is not running.
        if (!Master.IsGameRun)
            return;
        if (isRoll)
        {
            rollTime -= Time.deltaTime;
            // The roll ends when its timer runs out, and rollTime is clamped at 0.
            if (rollTime <= 0f)
            {
                rollTime = 0f;
                isRoll = false;
            }
        }
    }

    /// <summary>
    /// 变道：dir为-1向左，1向右，最多三条道
    /// </summary>
    public void ChangeTrack(int dir)
    {
        // Example: trackId 1 with dir 1 stays 1; trackId 0 with dir -1 becomes -1.
        trackId = Mathf.Clamp(trackId + dir, -1, 1);
    }

    /// <summary>
    /// 角色所在地面的赛道信息
    /// </summary>
    public TrackInfo GetMoveDirection(Vector3 position)
    {
        if (GroundManager.Instance != null)
        {
            TrackInfo info = GroundManager.Instance.GetTrackInfo(position);
            // A reversed character gets a new TrackInfo with the same start and normal and the
            // direction flipped, leaving the returned info unchanged.
            if (info != null)
                return isReverse ? new TrackInfo(info.start, -info.direct, info.normal) : info;
        }
        // Fallback when there is no GroundManager or no track: straight along world forward from
        // x=0 at the given height and depth.
        return new TrackInfo(new Vector3(0f, position.y, position.z), Vector3.forward, Vector3.up);
    }

    /// <summary>
    /// 复活：清除死亡和动作状态，回到中间赛道
    /// </summary>
    public void ResetState()
    {
        // isInvicinble, isShield, isMagnet, isRide, isReverse and isRunBack keep their values.
        isJump = isRoll = isRollLoop = isAcc = isBounce = isShot = isFly = false;
        acceleratorTime = 0f;
        rollTime = 0f;
        isDieByTrigger = false;
    }
}
