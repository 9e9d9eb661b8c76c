/*
 * Base for character movement states. Init caches the transform, Character and
 * CharacterController, and the movement hooks are empty virtuals for subclasses to override.
 * AcceptSwipe filters swipes down to the player's current state and lets the tutorial adjust them,
 * and HandleSwipe maps each direction to Jump, Roll, TurnLeft or TurnRight.
 */
using UnityEngine;

/// <summary>
/// 角色状态基类（奔跑、曲线奔跑、轨道移动）：速度、移动、跳跃、下滑、变道、加速、弹跳
/// </summary>
public class CharacterState : SwipeDetecte
{
    /// <summary>
    /// Static, so one multiplier is shared by all states and characters; UpdateSpeedMultiper sets
    /// it directly.
    /// </summary>
    public static float speedMultiplier = 1f;
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public Transform Self;
    [HideInInspector]
    public Character character;
    [HideInInspector]
    public CharacterController characterController;

    public virtual void Init()
    {
        // Init must run before GetMoveDirect, which reads Self.
        Self = transform;
        character = GetComponent<Character>();
        characterController = GetComponent<CharacterController>();
    }

    public virtual void Move()
    {
    }

    public virtual void UpdateLate()
    {
    }

    public virtual void UpdateSpeedMultiper(float target = 1f)
    {
        speedMultiplier = target;
    }

    public virtual Vector3 GetMoveDirect()
    {
        // By default the object's forward is the move direction.
        return Self.forward;
    }

    /// <summary>
    /// 玩家当前的状态才响应滑动；教学中只接受提示的方向
    /// </summary>
    protected override bool AcceptSwipe(ref SwipeDir swipeDir)
    {
        PlayerControl player = PlayerControl.Instance;
        // Rejects swipes for other objects, for a state that is not the player's current one, when
        // input is disabled, or while the game is not running.
        if (player == null || player.gameObject != gameObject || player.characterState != this || !player.EnableInput || !Master.IsGameRun)
            return false;
        // During a tutorial HandelInput may rewrite swipeDir through ref; a result of None is
        // rejected below.
        if (TutorialManager.Instance != null && TutorialManager.Instance.IsTutorial)
            TutorialManager.Instance.HandelInput(ref swipeDir);
        return swipeDir != SwipeDir.None;
    }

    public override void HandleSwipe(SwipeDir swipeDir)
    {
        // Any other value, such as None, does nothing.
        switch (swipeDir)
        {
            case SwipeDir.Up:
                Jump();
                break;
            case SwipeDir.Down:
                Roll();
                break;
            case SwipeDir.Left:
                TurnLeft();
                break;
            case SwipeDir.Right:
                TurnRight();
                break;
        }
    }

    public virtual void Jump()
    {
    }

    public virtual void Roll()
    {
    }

    public virtual void TurnLeft()
    {
    }

    public virtual void TurnRight()
    {
    }

    public virtual void StartAcc(float accTime)
    {
    }

    public virtual void StopAcc()
    {
    }

    public virtual void BounceToPosition(Vector3 start, Vector3 target, float speed, float gravity)
    {
    }

    public virtual void HandleCriticalHit()
    {
    }

    public virtual void HandleDoubleTap()
    {
    }

    public virtual void SetSpeedImmediate(float speed)
    {
        // Sets speed directly; speedMultiplier is left as it is.
        this.speed = speed;
    }
}
