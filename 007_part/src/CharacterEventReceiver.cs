/*
 * Subscribes in Awake to six named GameEventDispatcher events and removes the same handlers in
 * OnDestroy. The handlers switch the character's active movement state, start acceleration, play
 * death audio, rebroadcast enemy hits as animator events and apply damage. Every receiver instance
 * registers, so each instance runs these handlers for every such event. The death handler filters
 * by sender. OnCharacterGetObstacle, OnCharacterBounce and OnHurt are not registered here and must
 * be called directly.
 */
using UnityEngine;

/// <summary>
/// 玩家事件响应器
/// </summary>
public class CharacterEventReceiver : MonoBehaviour
{
    public CharacterControl characterCtrl;
    /// <summary>
    /// characterCtrl is taken from the same GameObject. The listeners are live from Awake, before
    /// CharacterControl.Start runs Init.
    /// </summary>
    public void Awake()
    {
        characterCtrl = GetComponent<CharacterControl>();
        GameEventDispatcher.addListener("CHARACTER_STATE_CHANGE_EVT", OnCharacterStateChange);
        GameEventDispatcher.addListener("CHARACTER_ACC_EVT", OnCharacterAcc);
        GameEventDispatcher.addListener("CHARACTER_HIT_ACC_EVT", OnCharacterHitAcc);
        GameEventDispatcher.addListener("CHARACTER_DIE_EVT", OnCharacterDie);
        GameEventDispatcher.addListener("CHARACTER_GET_HURT_EVT", OnCharacterHurt);
        GameEventDispatcher.addListener("Character_Hit_Event", OnCharacterHitEnemy);
    }

    /// <summary>
    /// The event names must match the Awake registrations exactly, or the handlers stay attached
    /// after destruction.
    /// </summary>
    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("CHARACTER_STATE_CHANGE_EVT", OnCharacterStateChange);
        GameEventDispatcher.removeListener("CHARACTER_ACC_EVT", OnCharacterAcc);
        GameEventDispatcher.removeListener("CHARACTER_HIT_ACC_EVT", OnCharacterHitAcc);
        GameEventDispatcher.removeListener("CHARACTER_DIE_EVT", OnCharacterDie);
        GameEventDispatcher.removeListener("CHARACTER_GET_HURT_EVT", OnCharacterHurt);
        GameEventDispatcher.removeListener("Character_Hit_Event", OnCharacterHitEnemy);
    }

    public void OnCharacterStateChange(object obj, GameEvent gameEvent)
    {
        // Works on the CharacterControl carried by the event, not on this receiver's own
        // characterCtrl.
        CharacterControl playerControl = (gameEvent as CharacterStateChangeEvent).playerControl;
        switch ((gameEvent as CharacterStateChangeEvent).characterStateType)
        {
            case CharacterStateType.Running:
                // Running is reset and re-entered only when it is not already active, so repeated
                // Running events do not restart it.
                if (playerControl.characterState != playerControl.running)
                {
                    playerControl.running.Reset();
                    playerControl.characterState = playerControl.running;
                    Debug.Log("playerControl.characterState:" + playerControl.characterState);
                    Master.gameMode = GameMode.NormalRun;
                }
                break;
            case CharacterStateType.SplineRun:
                // The sender is cast to GroundManager to fetch its spline controller, so a
                // SplineRun event must be sent by a GroundManager.
                playerControl.splineRun.Reset((obj as GroundManager).splineCtrl);
                playerControl.characterState = playerControl.splineRun;
                Debug.Log("playerControl.characterState:" + playerControl.characterState);
                Master.gameMode = GameMode.SplineRun;
                break;
        }
        // Set for both switches, so the next GetMoveDirect returns the pre-switch direction once.
        playerControl.changeCharacterState = true;
    }

    /// <summary>
    /// Only acts while the game is Running. A shield turns the hit into invincibility for
    /// Character.InvicinbleTime, with no damage. Otherwise one point of damage is applied with that
    /// invincibility time. OnDestroyObstacle is called even when the character was invincible.
    /// </summary>
    public void OnCharacterGetObstacle()
    {
        Character character = characterCtrl.character;
        if (Master.GameState == GameState.Running&& character != null)
        {
            if (!(character.isInvicinble || Master.GameState == GameState.LevelComplete))
            {
                if (character.isShield)
                {
                    character.healthy.SetInvincible(Character.InvicinbleTime);
                }
                else if (character.healthy != null)
                {
                    character.healthy.OnHurt(1f, Character.InvicinbleTime,characterCtrl);
                }
            }

            characterCtrl.OnDestroyObstacle();

        }
    }

    /// <summary>
    /// Acceleration starts on whichever state is active, and only when isAcc is true.
    /// </summary>
    public void OnCharacterAcc(object obj, GameEvent evt)
    {
        if ((evt as CharacterAccEvent).isAcc)
        {
            (evt as CharacterAccEvent).characterCtrl.characterState.StartAcc((evt as CharacterAccEvent).accTime);
        }
    }

    /// <summary>
    /// Always targets the Running state, whatever state is active.
    /// </summary>
    public void OnCharacterHitAcc(object obj, GameEvent evt)
    {
        CharacterAccHitEvent accHitEvent = (CharacterAccHitEvent)evt;
        if (accHitEvent.isAcc)
        {
            accHitEvent.characterCtrl.running.StartHitAcc(accHitEvent.accTime, accHitEvent.maxSpeed);
        }
    }

    /// <summary>
    /// 角色设置弹跳
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="targetPos"></param>
    /// <param name="speed"></param>
    /// <param name="gravity"></param>
    public void OnCharacterBounce(Vector3 startPos, Vector3 targetPos, float speed, float gravity)
    {
        // The bounce runs on the active state. The camera high-jump effect plays only for the
        // player.
        characterCtrl.characterState.BounceToPosition(startPos, targetPos, speed, gravity);
        if (characterCtrl.IsPlayer)
            CameraFollow.Instance.StartHighJumpEffect();
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    /// <param name="evt"></param>
    public void OnCharacterDie(object obj, GameEvent gameEvent)
    {
        // Every receiver gets every death event, so only the one whose character sent it reacts.
        if (obj as CharacterControl == characterCtrl)
        {
            characterCtrl.OnDead();
            {
                if (MusicManager.instance != null)
                {
                    MusicManager.instance.PauseBGM();
                    MusicManager.instance.PlayDie();
                }
            }
        }
    }

    /// <summary>
    /// 角色受伤
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="gameEvent"></param>
    public void OnCharacterHurt(object obj, GameEvent gameEvent)
    {
        // Always damages PlayerControl.Instance's character. A null or non-hurt event means 1
        // damage with camera shake. The hit is skipped while the character is invincible or any
        // skill is active. A shield is consumed for 2s of invincibility instead of damage.
        Character character = PlayerControl.Instance.character;
        CharacterGetHurtEvent hurtEvent = gameEvent as CharacterGetHurtEvent;
        float damage = hurtEvent != null ? hurtEvent.damage : 1f;
        bool shakeCamera = hurtEvent == null || hurtEvent.shakeCamera;

        if (character.isInvicinble)
        {
            return;
        }
        if(SkillManager.Instance.isPetSkilling || SkillManager.Instance.isPlayerSkilling || SkillManager.Instance.isWeaponSkilling)
        {
            return;
        }
        if (character.isShield)
        {
            character.GetComponent<SkillControl>().DestroyShield(); ;
            character.healthy.SetInvincible(2f);
        }
        else if (character.healthy.OnHurt(damage, 2.0f, null))
        {
            if (shakeCamera)
                CameraFollow.Instance.ShakeCamera();
            if (character.healthy.HealthyValue <= 0)
                PlayerControl.Instance.OnDead();
            else
                PlayerControl.Instance.OnHurt();
        }
    }

    public void OnCharacterHitEnemy(object obj, GameEvent gameEvent)
    {
        // Re-sends the hit as a HitEnemy animator event, with the event's characterCtrl as sender.
        GameEventDispatcher.dispatcherEvent((gameEvent as CharacterHitEvent).characterCtrl, new AnimatorEvent(AnimatorEventType.HitEnemy, 0));
    }

    /// <summary>
    /// Passing nulls takes the default path: 1 damage with camera shake.
    /// </summary>
    public void OnHurt()
    {
        OnCharacterHurt(null, null);
    }
}
