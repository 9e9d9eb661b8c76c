/*
 * The player's character controller. While the game runs, Update moves the current state and adds
 * forward progress to the run distance, score and time in DynamicData. OnDead switches to the Die
 * state and shows the resurrect panel after a delay, and OnResurrect puts the character back and
 * restores running and the Running state.
 */
using UnityEngine;

/// <summary>
/// 玩家：驱动角色状态移动，累计本局的距离、分数和时间，受伤、死亡和复活
/// </summary>
public class PlayerControl : CharacterControl
{
    private static PlayerControl instance;
    public static PlayerControl Instance
    {
        get
        {
            // Awake normally sets this; the lookup covers access before Awake or after OnDestroy
            // clears it.
            if (instance == null)
                instance = GameObject.FindObjectOfType<PlayerControl>();
            return instance;
        }
    }

    public PlayerAttackCtrl attackCtrl;
    public ShipsControl playerContainer;
    public PlayerAttribute playerAttribute;
    [HideInInspector]
    public bool EnableInput = true;
    [HideInInspector]
    public bool isUseAttribute = false;
    public float scorePerMeter = 1f;        //每米得分
    public float resurrectPanelDelay = 1f;  //死亡后弹出复活界面的延时
    private Vector3 lastPosition;
    private bool isDead = false;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // Clears the cached instance only if it still refers to this object.
        if (instance == this)
            instance = null;
    }

    public override void Init()
    {
        base.Init();
        currentSpeed = startSpeed;
        lastPosition = trans.position;
        isDead = false;
    }

    public void Update()
    {
        if (Master.IsGameRun && characterState != null)
        {
            characterState.Move();
            // Projecting onto the move direction ignores sideways lane changes: moving (0.5,0,2)
            // with direction (0,0,1) counts 2 metres and 2×scorePerMeter points.
            float distance = Vector3.Dot(trans.position - lastPosition, characterState.GetMoveDirect().normalized);
            // Backward movement is not subtracted.
            if (distance > 0f)
            {
                DynamicData.RunDistance += distance;
                DynamicData.RunScore += distance * scorePerMeter;
            }
            DynamicData.RunTime += Time.deltaTime;
        }
        // Updated even when not running, so movement during pauses or death is never counted
        // later.
        if (trans != null)
            lastPosition = trans.position;
    }

    public override void UpdateLate()
    {
        if (Master.IsGameRun && characterState != null)
        {
            characterState.UpdateLate();
        }
    }

    /// <summary>
    /// 是否需要显示提示（新手教学中）
    /// </summary>
    public bool NeedShowHint()
    {
        return TutorialManager.Instance != null && TutorialManager.Instance.IsTutorial;
    }

    #region PlayerCallBack
    public override void OnHurt()
    {
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Hurt, 0));
    }

    /// <summary>
    /// 死亡：停止奔跑，稍后弹出复活界面（有死亡礼包时先弹礼包）
    /// </summary>
    public override void OnDead()
    {
        // Stops a second death call from scheduling the panel again.
        if (isDead)
            return;
        isDead = true;
        Master.SetState(GameState.Die);
        GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(AnimatorEventType.Dead, 0));
        // Invoke finds the method by name, so renaming ShowResurrectPanel breaks the delayed call.
        Invoke("ShowResurrectPanel", resurrectPanelDelay);
    }

    void ShowResurrectPanel()
    {
        // Stops here when there is no UI manager or when ShowPreDieUI reports that it showed its
        // own UI.
        if (UIManager.instance == null || New_ClickResurrectionUI.ShowPreDieUI())
            return;
        // Given a z value 100 above the current top panel.
        UIManager.instance.ShowPanel("ResurrectPanel", UIManager.instance.GetTopPanelZ() + 100);
        ResurrectUI.instance.message = new ChallengeFailedResultMessage { targetPoint = LevelModelManager.Instance.curNum };
    }

    /// <summary>
    /// 复活：回到死亡处（掉落死亡的回到复活点），短暂无敌，继续奔跑
    /// </summary>
    public override void OnResurrect()
    {
        isDead = false;
        // A trigger death moves the character to the resurrect point on track 0; otherwise it
        // revives where it fell.
        if (character.isDieByTrigger)
        {
            trans.position = character.rescurrectPoint;
            character.trackId = 0;
        }
        character.ResetState();
        character.healthy.OnResurrection();
        if (running != null)
        {
            running.Reset();
            characterState = running;
        }
        // Resetting lastPosition keeps the jump to the resurrect point from counting as distance.
        lastPosition = trans.position;
        if (UIManager.instance != null)
            UIManager.instance.HidePanel("ResurrectPanel");
        Master.SetState(GameState.Running);
        GameEventDispatcher.dispatcherEvent(this, new CharacterResurrectionEvent());
    }
    #endregion

    /// <summary>
    /// 守城/Boss战：向后奔跑，武器改为自由方向射击（手指瞄准）
    /// </summary>
    public void RunBackAndFreeShoot()
    {
        character.isRunBack = true;
        if (attackCtrl != null && attackCtrl.weapon != null)
            attackCtrl.weapon.type = BulletEmitterType.自由方向弹幕;
    }

    /// <summary>
    /// 最近的敌人（玩家前方的怪物），没有则为空
    /// </summary>
    public Transform GetNearestEnemyPositon()
    {
        if (MonsterManager.Instance == null)
            return null;
        MonsterControl monster = MonsterManager.Instance.GetNearestMonster();
        return monster != null ? monster.monsterTrans : null;
    }
}
