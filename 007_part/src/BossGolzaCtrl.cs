/*
 * Runs the Golza boss fight as a state machine that Update advances only while the game is
 * running. The boss appears when the player comes within showDis, approaches to NormalDistance,
 * and then, while moving, picks an attack every attackPrepareTime seconds from the health-based
 * tables. Each attack closes to its own distance and fires an Animator trigger, and animation
 * events (OnAttackAnimStart, OnAttackAnimEnd, OnHurtAnimEnd, CreateLaser) drive the steps after
 * that. Attack-point crosses, stones and summoned monsters report their destruction back through
 * callbacks. BossGolzaMoveCtrl does the actual positioning, and this class only sets its target
 * distance.
 */
using UnityEngine;
using System.Collections;

public class BossGolzaCtrl : MonoBehaviour
{
    public enum BossGolzaStats
    {
        初始,
        出场,
        靠近,
        移动,
        攻击准备,
        释放技能,
        近身攻击,
        投掷石块,
        释放小怪,
        受伤,
        死亡,
        停止,
    }
    public Transform bossModel;

    /// <summary>
    /// Cached transform, assigned in OnEnable; CheckShow and the distance checks read it.
    /// </summary>
    private Transform self;
    /// <summary>
    /// Transforms of the current attack's weak points, from the AttackPointData chosen in
    /// ShowAttackPointCross.
    /// </summary>
    private Transform[] attckPoints;
    /// <summary>
    /// Filled lazily by CheckShow, which only starts testing distance from the frame after this is
    /// set.
    /// </summary>
    private Transform playerTrans;
    private Animator bossAnim;//动画播放者
    private BossGolzaAttackPointCtrl attackPointCtrl;
    private CharacterControl characterCtrl;
    private BossGolzaMoveCtrl moveCtrl;

    /// <summary>
    /// Maximum health, used as the full value for the boss blood bar and the health percentage.
    /// </summary>
    public float Health;
    /// <summary>
    /// Current health, reset to Health when the boss appears and reduced by OnHurt and by
    /// destroying attack points.
    /// </summary>
    private float health;
    /// <summary>
    /// Death threshold: UpdateHealth ends the fight once health is at or below this, not only at
    /// zero.
    /// </summary>
    public float deadHealth;

    /// <summary>
    /// Current attack: 1 casts a skill, 2 is a close attack, 3 throws stones and 4 summons
    /// monsters; StartAttackPrepare rewrites it and CheckAttack sends it to the Animator.
    /// </summary>
    public int AttackID;
    /// <summary>
    /// Paired by index with AttackConfigs; GetAttackIDByHealthPercent uses the first entry the
    /// current health percentage exceeds.
    /// </summary>
    public int[] HealthPercent;
    /// <summary>
    /// Each entry is a comma-separated list of attack IDs, and one ID is chosen at random from the
    /// matching entry.
    /// </summary>
    public string[] AttackConfigs;

    /// <summary>
    /// True only in level mode on level 2 with the UI present; it forces tutorialAttackID and the
    /// tutorial cross set and is cleared after the first successful hit.
    /// </summary>
    private bool isShowTutorial;

    public float showDis = 50;
    public float normalSpeed = 20;
    public float adjustSpeed = 0.1f;

    public float NormalDistance = 20;
    public float CastSkillDistance = 20;
    public float HurtDistance = 30;

    public float AttackDistance = 10;

    public float ThrowStoneDistance = 10;

    public float ThrowMonsterDistance = 10;

    /// <summary>
    /// Distance the boss closes to before attacking, set per attack by StartAttackPrepare.
    /// </summary>
    private float MoveDistance = 15;

    public int tutorialAttackID = 1;
    public int tutorialAPCorssID = 1;

    public float shakeCamInterval = 2f;
    public float shakeCamIntensity = 0.2f;
    public float shakeCamLength = 0.2f;

    public AudioClip showAudio;
    public AudioClip hurtAudio;

    private float shakeCamTimer;

    public GameObject[] FinishedCGPrefab;

    //攻击点
    public GameObject APCrossPrefab;
    private GameObject[] attackCrossObjs;

    /// <summary>
    /// Current phase; Update switches on it each frame.
    /// </summary>
    public BossGolzaStats stats = BossGolzaStats.初始;

    /// <summary>
    /// Seconds an attack runs before it resolves, overwritten from attackPointData.duration when an
    /// attack starts.
    /// </summary>
    private float CastSkillTime = 3;
    private AttackPointData attackPointData;
    private float[] attckPointHealths;
    public float attackPrepareTime = 4;


    public int completeCameraAnimID;

    //释放法术相关
    public GameObject castSkillEffect;
    public Transform castSkillEffectTR;
    private GameObject castSkillEffectObj;
    private float castSkillTime;


    /// <summary>
    /// Crosses spawned and crosses destroyed; when the two are equal, the boss takes damage.
    /// </summary>
    private int attackPointNum;
    private int destroyPointNum;

    //动画表现相关
    private float speed;
    /// <summary>
    /// Time spent in the moving state since the last attack decision.
    /// </summary>
    private float attackTimer;//已经过时间
    private float curDistance;//保存当前计算的距离



    private bool isCastSkill;
    private bool isMove = true;


    //激光
    public Transform laserTR;
    public GameObject laserPrefab;
    private GameObject laser;
    /// <summary>
    /// Resets the boss to its hidden initial state and hides the model, and keeps the move
    /// controller off until the entrance finishes. It subscribes to character deaths so the
    /// tutorial UI can be closed if the player dies.
    /// </summary>
    public void OnEnable()
    {
        this.self = transform;
        stats = BossGolzaStats.初始;

        characterCtrl = GetComponent<CharacterControl>();
        bossAnim = bossModel.GetComponent<Animator>();
        attackPointCtrl = GetComponent<BossGolzaAttackPointCtrl>();
        moveCtrl = GetComponent<BossGolzaMoveCtrl>();
        moveCtrl.enabled = false;

        bossModel.gameObject.SetActive(false);
        bossAnim.speed = 1;

        //模型反向
        GetComponent<Character>().isReverse = true;

        GameEventDispatcher.addListener("CHARACTER_DIE_EVT", new OnGameEvent(OnCharacterDie));

        // The tutorial runs only in level mode, on level 2, and only when LTUIInterface exists,
        // because the tutorial code calls it without null checks.
        if (GameControl.Instance.isLevelMode)
        {
            if (LevelModelManager.Instance.levelID == 2 && LTUIInterface.instance != null)
                isShowTutorial = true;
            else
                isShowTutorial = false;
        }
        else
        {
            isShowTutorial = false;

        }
    }

    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("CHARACTER_DIE_EVT", new OnGameEvent(OnCharacterDie));
    }


    public void Update()
    {
        if (Master.GameState == GameState.Running)
        {
            switch (stats)
            {
                case BossGolzaStats.初始:
                    CheckShow();
                    break;
                case BossGolzaStats.出场:
                    UpdateShowAnim();
                    break;
                case BossGolzaStats.靠近:
                    MoveToPlayer();
                    break;
                case BossGolzaStats.移动:
                    // In Defense mode the player is told to run back every frame while the boss
                    // moves.
                    if (Master.gameMode == GameMode.Defense)
                    {
                        PlayerControl.Instance.RunBackAndFreeShoot();
                    }
                    // Every active phase except death calls UpdateMove with its own distance, so
                    // the boss keeps re-targeting its gap to the player and the camera keeps
                    // shaking.
                    UpdateMove(NormalDistance);
                    UpdateHealth();
                    CheckAttackPrepare();
                    break;
                case BossGolzaStats.攻击准备:
                    UpdateMove(MoveDistance);
                    UpdateHealth();
                    CheckAttack();
                    break;
                // The close and cast phases share UpdateSkillCastTime, which ends the attack when
                // its timer runs out.
                case BossGolzaStats.近身攻击:
                    UpdateMove(AttackDistance);
                    UpdateSkillCastTime();
                    UpdateHealth();
                    break;
                case BossGolzaStats.释放技能:
                    UpdateMove(CastSkillDistance);
                    UpdateSkillCastTime();
                    UpdateHealth();
                    break;
                case BossGolzaStats.投掷石块:
                    UpdateMove(ThrowStoneDistance);
                    UpdateStones();
                    UpdateHealth();
                    break;
                case BossGolzaStats.释放小怪:
                    UpdateMove(ThrowMonsterDistance);
                    UpdateMonster();
                    UpdateHealth();
                    break;
                // While hurt, health is not checked; a lethal hit is only acted on after
                // OnHurtAnimEnd returns the boss to the moving state.
                case BossGolzaStats.受伤:
                    UpdateMove(HurtDistance);
                    break;
                case BossGolzaStats.死亡:
                    break;
            }
        }
    }

    /// <summary>
    /// Accumulates frame time and shakes the camera once per shakeCamInterval; for example, with
    /// the default 2 s, a shake fires on the first frame after 2 s and the timer restarts at zero.
    /// </summary>
    void UpdateShakeCamera()
    {
        shakeCamTimer += Time.deltaTime;
        if (shakeCamTimer > shakeCamInterval)
        {
            shakeCamTimer = 0;
            CameraFollow.Instance.ShakeCamera(shakeCamLength, shakeCamIntensity);
        }
    }

    //检测角色是否靠近进行展示
    void CheckShow()
    {
        if (playerTrans == null)
        {
            playerTrans = PlayerControl.Instance.transform;
        }
        else
        {
            // Compares squared lengths to avoid a square root; with showDis 50 the boss appears
            // once the player is closer than 50 units (squared distance under 2500).
            if ((self.position - playerTrans.position).sqrMagnitude < showDis * showDis)
            {
                stats = BossGolzaStats.出场;
                bossModel.gameObject.SetActive(true);
                health = Health;
                // The boss's full health is only set here, so any damage applied before the boss
                // appears is overwritten.
                GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(3));
                MusicManager.instance.Play(showAudio);
            }
        }
    }

    //靠近玩家
    void MoveToPlayer()
    {
        // Approach ends when the real distance is within 2 units of NormalDistance, for example
        // between 18 and 22 for the default 20.
        if (Mathf.Abs(NormalDistance - AxesDistance(playerTrans, self)) < 2)
        {
            stats = BossGolzaStats.移动;
            if (!PlayerControl.Instance.character.isRunBack)
            {
                PlayerControl.Instance.RunBackAndFreeShoot();
            }
        }
    }


    //控制攻击点
    IEnumerator ShowAttackPointCross()
    {
        // The boss's own collider is turned off while the crosses are up, so the player can only
        // damage the weak points.
        GetComponent<SphereCollider>().enabled = false;

        if (isShowTutorial == true)
        {
            // The tutorial uses a fixed cross set picked by a 1-based ID; any other run looks the
            // set up by the current AttackID.
            attackPointData = attackPointCtrl.AttackPointTRs[tutorialAPCorssID - 1];
            LTUIInterface.instance.ShowBossGuidUI();
        }
        else
        {
            attackPointData = attackPointCtrl.GetAttackPointDataByAttackID(AttackID);

        }
        attckPoints = attackPointData.trans;
        attckPointHealths = attackPointData.healths;

        destroyPointNum = 0;
        attackPointNum = attckPoints.Length;
        attackCrossObjs = new GameObject[attckPoints.Length];

        for (int i = 0; i < attckPoints.Length; i++)
        {
            GameObject attackCross = Instantiate(APCrossPrefab) as GameObject;
            attackCross.transform.parent = attckPoints[i];
            attackCross.transform.localPosition = Vector3.zero;
            attackCross.transform.localRotation = Quaternion.identity;
            attackCross.GetComponent<LookAtTarget>().target = Camera.main.transform;
            // An empty health list gives every cross 2 health; otherwise healths is indexed by
            // point, so it must be at least as long as trans.
            if (attckPointHealths.Length == 0)
                attackCross.GetComponent<AttackPointCtrl>().Init(new AttackPointCtrl.OnAttackPointDestroy(OnAttackPointDestroy), 2f);
            else
                attackCross.GetComponent<AttackPointCtrl>().Init(new AttackPointCtrl.OnAttackPointDestroy(OnAttackPointDestroy), attckPointHealths[i]);

            attackCrossObjs[i] = attackCross;
            // The crosses appear one at a time, and because the attack timer is only started after
            // the loop, the attack's duration counts from the last cross. With 3 points and a 0.5
            // s gap, that is about 1.5 s later.
            yield return new WaitForSeconds(attackPointCtrl.attackPointShowGapTime);
        }
        castSkillTime = 0;
        CastSkillTime = attackPointData.duration;
        isCastSkill = true;//讲解相关
    }

    /// <summary>
    /// 单个攻击点破坏
    /// </summary>
    public void OnAttackPointDestroy()
    {
        // Called by each cross's AttackPointCtrl when it is destroyed; the hurt reaction fires
        // once, when the count reaches the number of crosses spawned.
        destroyPointNum++;

        if (destroyPointNum == attackPointNum)
        {
            GetHurtAfterAttackPointDestroyed();
        }
    }

    //可能是放技能被中断了
    public void HideAttackPointCross()
    {
        // The null check makes this safe to call twice, for example from both UpdateSkillCastTime
        // and OnAttackAnimEnd.
        for (int i = 0; attackCrossObjs != null && i < attackCrossObjs.Length; i++)
        {
            Destroy(attackCrossObjs[i], 0.1f);
        }
        attackCrossObjs = null;

        //攻击点的十字架出现删除
        GetComponent<SphereCollider>().enabled = true;

        if (isShowTutorial == true)
        {
            LTUIInterface.instance.CloseBossGuidUI();
        }
    }

    //展示状态
    void UpdateShowAnim()
    {
        // Waits until the animator leaves states tagged "Start" and the player's weapon is
        // enabled, then snaps the move controller to NormalDistance (isInit) so the approach
        // starts from that distance.
        if (!bossAnim.GetCurrentAnimatorStateInfo(0).IsTag("Start"))
        {
            if (PlayerControl.Instance.attackCtrl.isEnableWeapon == true)
            {
                stats = BossGolzaStats.靠近;
                moveCtrl.enabled = true;
                moveCtrl.SetDistance(NormalDistance, true);
            }
        }
    }

    //攻击动画开始时
    public void OnAttackAnimStart(int attackId = 1)
    {
        // Stones and monsters start only when the event ID matches the chosen AttackID. Every
        // other case, including a mismatch, spawns attack-point crosses, which read AttackID
        // rather than the event ID.
        if (AttackID == attackId && attackId == 3)
        {
            ThrowStones();
        }

        else if (AttackID == attackId && attackId == 4)
        {
            ThrowMonsters();
        }
        else
        {
            if (attackId == 1)
                CreateCastSkillEffect();

            // StartCoroutine runs ShowAttackPointCross up to its first yield at once, so
            // attackPointData is already assigned when SlowTime reads its duration just below.
            StartCoroutine("ShowAttackPointCross");

            if (attackId == 2)
                SlowTime();
        }
    }

    //攻击动画结束时
    public void OnAttackAnimEnd()
    {
        // Shared ending for all attacks: it stops the timer and returns to moving. Only the close
        // attack (ID 2) clears its crosses and restores animation speed here; other attacks do
        // that through UpdateSkillCastTime or GetHurtAfterAttackPointDestroyed.
        isCastSkill = false;
        castSkillTime = 0;

        stats = BossGolzaStats.移动;

        if (AttackID == 2)
        {
            HideAttackPointCross();
            RecoverTime();
        }

    }

    //创建手上的魔法才特效
    void CreateCastSkillEffect()
    {
        // The effect is parented to the hand point with a reset local transform so it follows the
        // animation; CreateLaser and GetHurtAfterAttackPointDestroyed remove it.
        castSkillEffectObj = Instantiate(castSkillEffect, castSkillEffectTR.position, castSkillEffectTR.rotation) as GameObject;
        castSkillEffectObj.transform.parent = castSkillEffectTR;
        castSkillEffectObj.transform.localPosition = Vector3.zero;
        castSkillEffectObj.transform.localRotation = Quaternion.identity;
        castSkillEffectObj.transform.localScale = Vector3.one;
    }

    //施放技能持续时间
    void UpdateSkillCastTime()
    {
        // Once the attack runs past CastSkillTime with crosses still alive, the crosses are
        // removed and CastSkillTrigger plays the skill's release animation.
        if (isCastSkill)
        {
            castSkillTime += Time.deltaTime;
            if (castSkillTime > CastSkillTime)
            {
                HideAttackPointCross();
                bossAnim.SetTrigger("CastSkillTrigger");
                isCastSkill = false;
                castSkillTime = 0;
            }
        }
    }

    /// <summary>
    /// Runs when every cross of an attack is destroyed: it cancels the attack timer, plays the hurt
    /// animation, applies the attack's damage and re-enables the body collider.
    /// </summary>
    void GetHurtAfterAttackPointDestroyed()
    {
        isCastSkill = false;
        castSkillTime = 0;
        if (castSkillEffectObj != null)
            Destroy(castSkillEffectObj);

        bossAnim.SetTrigger("HurtTrigger");
        stats = BossGolzaStats.受伤;

        //受伤
        if (health - attackPointData.damage < deadHealth) { health = deadHealth; }
        else { health -= attackPointData.damage; }

        if (LTUIInterface.instance != null)
            LTUIInterface.instance.ShowBulletDamage((int)attackPointData.damage, transform.position, true, null);

        MusicManager.instance.Play(hurtAudio);

        if (LTUIInterface.instance != null)
            LTUIInterface.instance.UpdateBossBlood(health, Health);

        GetComponent<SphereCollider>().enabled = true;

        // Undoes any slowdown from SlowTime.
        RecoverTime();//怪物快速表演后继续生成时间

        if (isShowTutorial == true)
        {
            LTUIInterface.instance.CloseBossGuidUI();
            isShowTutorial = false;
        }
    }

    //受伤结束，必须由boss自己主动发出才能正确执行属性逻辑
    public void OnHurtAnimEnd()
    {
        stats = BossGolzaStats.移动;
    }

    /// <summary>
    /// Sets only the target, without snapping, so BossGolzaMoveCtrl eases toward the new distance
    /// over several frames.
    /// </summary>
    void UpdateMove(float distance, float multi = 1f)
    {
        moveCtrl.SetDistance(distance, false);
        UpdateShakeCamera();
    }

    float AxesDistance(Transform player, Transform self)
    {
        Vector3 playerPos = player.position;
        Vector3 selfPos = self.position;

        return (playerPos - selfPos).magnitude;
    }

    void CheckAttackPrepare()
    {
        attackTimer += Time.deltaTime;
        if (attackTimer > attackPrepareTime)
        {
            // Integer Random.Range excludes the upper bound, so rd is 1 to 4: a roar one time in
            // four, otherwise an attack.
            int rd = Random.Range(1, 5);
            if (rd == 1)
            {
                PlayRoar();
            }
            else
            {
                StartAttackPrepare();
            }
            attackTimer = 0;
        }
    }

    void CheckAttack()
    {
        // Attacks once the real distance is within 1 unit of the chosen attack distance; for
        // example, with MoveDistance 10, anything between 9 and 11 triggers it.
        curDistance = Mathf.Abs(MoveDistance - AxesDistance(playerTrans, self));
        if (curDistance < 1)
        {
            // Sets the trigger and the AttackID parameter in the same frame, so the Animator can
            // pick the attack branch. An AttackID outside 1 to 4 fires the trigger but leaves the
            // state unchanged.
            bossAnim.SetTrigger("AttackTrigger");
            bossAnim.SetInteger("AttackID", AttackID);
            switch (AttackID)
            {
                case 1:
                    {
                        stats = BossGolzaStats.释放技能;
                        Debug.Log("释放技能");
                    }
                    break;
                case 2:
                    {
                        stats = BossGolzaStats.近身攻击;
                        Debug.Log("近身攻击");
                    }
                    break;
                case 3:
                    {
                        stats = BossGolzaStats.投掷石块;
                        Debug.Log("投掷石块");
                    }
                    break;
                case 4:
                    {
                        stats = BossGolzaStats.释放小怪;
                        Debug.Log("释放小怪");
                    }
                    break;
            }
        }
    }


    //激光
    public void CreateLaser()
    {
        // Called by the laser animation. If the boss was hurt during a non-cast attack, no laser
        // appears; a hurt cast attack still shows the laser but skips the damage event below.
        if (stats == BossGolzaStats.受伤 && AttackID != 1)
            return;

        laser = Instantiate(laserPrefab, laserTR.transform.position, laserTR.transform.rotation) as GameObject;
        laser.transform.parent = laserTR;
        laser.transform.localPosition = Vector3.zero;
        laser.transform.localRotation = Quaternion.identity;
        laser.transform.localScale = Vector3.one;

        Destroy(castSkillEffectObj);

        if (stats != BossGolzaStats.受伤)
        {
            // The laser's damage to the player is sent as an event with value 1, not as a hit
            // test.
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(1, true));
        }
    }


    //投掷石块技能
    BossGolzaStoneCtrl[] stoneCtrls;
    private float stoneNum;
    private float destroyStoneNum;

    public float stoneMinHeight = 4;
    public float stoneMaxHeight = 6;
    /// <summary>
    /// Spawns three stones at the boss and sends them to slots beside the player at x = -2, 0 and
    /// 2, with a random height and 5 units forward. It then starts the timer for the attack
    /// duration from the attack-point data.
    /// </summary>
    void ThrowStones()
    {
        attackPointData = attackPointCtrl.GetAttackPointDataByAttackID(AttackID);

        destroyStoneNum = 0;
        stoneCtrls = new BossGolzaStoneCtrl[3];
        stoneNum = stoneCtrls.Length;

        for (int i = 0; i < 3; i++)
        {
            GameObject stone = Instantiate(StonePrefab, self.position, self.rotation) as GameObject;
            BossGolzaStoneCtrl stoneCtrl = stone.GetComponent<BossGolzaStoneCtrl>();
            stoneCtrl.Init(new Vector3((i - 1) * 2, Random.Range(stoneMinHeight, stoneMaxHeight), 5), new BossGolzaStoneCtrl.OnDestroy(OnStoneDestroy));
            stoneCtrls[i] = stoneCtrl;
        }
        isCastSkill = true;
        castSkillTime = 0;
        CastSkillTime = attackPointData.duration;
    }

    public GameObject StonePrefab;

    //召唤怪物
    float destroyMonsterNum;
    public GameObject monsterPrefab;
    public BossGolzaMonsterCtrl[] monsterCtrls;
    private float monsterNum;
    public float monsterHeight = 0;

    /// <summary>
    /// Summons two monsters into slots at x = (i - 0.5) × 4, that is -2 and 2, at monsterHeight and
    /// 5 units in front of the player, then starts the same attack timer as the stones.
    /// </summary>
    void ThrowMonsters()
    {
        attackPointData = attackPointCtrl.GetAttackPointDataByAttackID(AttackID);

        destroyMonsterNum = 0;
        monsterCtrls = new BossGolzaMonsterCtrl[2];
        monsterNum = monsterCtrls.Length;

        for (int i = 0; i < monsterNum; i++)
        {
            GameObject monster = Instantiate(monsterPrefab, self.position, self.rotation) as GameObject;
            BossGolzaMonsterCtrl monsterCtrl = monster.GetComponent<BossGolzaMonsterCtrl>();
            monsterCtrl.Init(new Vector3((i - 0.5f) * 4, monsterHeight, 5), new BossGolzaMonsterCtrl.OnDestroy(OnMonsterDestroy));
            monsterCtrls[i] = monsterCtrl;
        }
        isCastSkill = true;
        castSkillTime = 0;
        CastSkillTime = attackPointData.duration;
    }

    /// <summary>
    /// If the player destroys all three stones before the timer runs out, the attack ends early
    /// with no damage.
    /// </summary>
    void OnStoneDestroy()
    {
        destroyStoneNum++;
        if (destroyStoneNum == stoneNum)
        {
            stoneCtrls = null;
            OnAttackAnimEnd();
        }
    }

    void OnMonsterDestroy()
    {
        destroyMonsterNum++;
        if (destroyMonsterNum == monsterNum)
        {
            monsterCtrls = null;
            OnAttackAnimEnd();
        }
    }

    /// <summary>
    /// When time runs out, every stone still present is launched at the player with multiplier 1.
    /// Destroyed stones compare equal to null under Unity's object equality and are skipped.
    /// </summary>
    void UpdateStones()
    {
        if (isCastSkill)
        {
            castSkillTime += Time.deltaTime;
            if (castSkillTime > CastSkillTime)
            {
                for (int i = 0; i < stoneCtrls.Length; i++)
                {
                    if (stoneCtrls[i] != null)
                        stoneCtrls[i].AttackPlayer(1);
                }
                stoneCtrls = null;
                OnAttackAnimEnd();
            }
        }
    }

    /// <summary>
    /// Same timeout as UpdateStones, applied to the summoned monsters.
    /// </summary>
    void UpdateMonster()
    {
        if (isCastSkill)
        {
            castSkillTime += Time.deltaTime;
            if (castSkillTime > CastSkillTime)
            {
                for (int i = 0; i < monsterCtrls.Length; i++)
                {
                    if (monsterCtrls[i] != null)
                        monsterCtrls[i].AttackPlayer(1);
                }
                monsterCtrls = null;
                OnAttackAnimEnd();
            }
        }
    }

    void OnBossDead()
    {
        // Pauses the game before the victory CG, then plays the CG prefab for the current role
        // index; OnVictoryCGEnd resumes the game.
        Master.GameState = GameState.Pause;
        CameraFollow.Instance.SetCompleteAnimID(completeCameraAnimID);
        int roleid = GameDataManager.getCurrentRoleIndex();
        if (FinishedCGPrefab != null && roleid < FinishedCGPrefab.Length)
        {
            GameObject finishedCG = Instantiate(FinishedCGPrefab[roleid]) as GameObject;
            LevelCGCtrl levelcgCtrl = finishedCG.GetComponent<BossGolzaCGCtrl>();
            levelcgCtrl.Play(new LevelCGCtrl.OnLevelCGEnd(OnVictoryCGEnd));
        }
        else
        {
            Debug.LogError("生成结束CG动画出错！ FinishedCGPrefab : " + FinishedCGPrefab + " RoleID : " + roleid);
        }
    }

    /// <summary>
    /// Only level mode resumes play, records the kill and the CHEST_GUARDER counter, clears
    /// leftover stones and destroys the boss.
    /// </summary>
    void OnVictoryCGEnd()
    {
        if (GameControl.Instance.isLevelMode)
        {
            Master.GameState = GameState.Running;
            LevelModelManager.Instance.showFinishCGAnim = false;
            GameDataManager.addVal(G_DataType.CHEST_GUARDER, 1);
            LevelModelManager.Instance.CompareTarget(LevelType.KillBoss);
            //清理掉石头
            if (stoneCtrls != null)
            {
                for (int i = 0; i < stoneCtrls.Length; i++)
                {
                    if (stoneCtrls[i] != null && stoneCtrls[i].gameObject != null)
                        Destroy(stoneCtrls[i].gameObject);
                }
            }
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Called every frame in the active phases. It refreshes the blood bar and, at or below
    /// deadHealth, starts the death sequence once, because the death state no longer calls it.
    /// </summary>
    void UpdateHealth()
    {
        if (LTUIInterface.instance != null)
            LTUIInterface.instance.UpdateBossBlood(health, Health);
        if (health <= deadHealth)
        {
            health = deadHealth;
            OnBossDead();
            stats = BossGolzaStats.死亡;
        }

    }


    /// <summary>
    /// Bullet damage entry point, ignored after death. It clamps at 0 rather than deadHealth;
    /// UpdateHealth handles the threshold.
    /// </summary>
    public void OnHurt(float damage)
    {
        if (stats != BossGolzaStats.死亡)
        {
            health -= damage;
            if (health <= 0)
            {
                health = 0;
            }
        }
    }

    //准备攻击技能
    void PlayRoar()
    {
        bossAnim.SetTrigger("RoarTrigger");
    }

    /// <summary>
    /// Chooses the next attack and its approach distance. AttackID 4 has no case here, so it keeps
    /// MoveDistance from the previous attack.
    /// </summary>
    void StartAttackPrepare()
    {
        AttackID = GetAttackIDByHealthPercent();
        stats = BossGolzaStats.攻击准备;
        switch (AttackID)
        {
            case 1:
                MoveDistance = CastSkillDistance;
                break;
            case 2:
                MoveDistance = AttackDistance;
                break;
            case 3:
                MoveDistance = ThrowStoneDistance;
                break;
        }
    }

    int GetAttackIDByHealthPercent()
    {
        if (isShowTutorial == true)
        {
            return tutorialAttackID;
        }
        else
        {
            // Example: HealthPercent {70, 30, 0} with health 50 of 100 gives 50 %. That does not
            // exceed 70 but exceeds 30, so index 1 is used; if no entry is exceeded, index 0 is
            // used.
            float healthPerc = health / Health * 100;
            int index = 0;
            for (int i = 0; i < HealthPercent.Length; i++)
            {
                if (healthPerc > HealthPercent[i])
                {
                    index = i;
                    break;
                }
            }

            string[] attackids = AttackConfigs[index].Split(',');
            // Integer Random.Range excludes the upper bound, so any listed ID can be chosen;
            // int.Parse throws on an entry that is not a number.
            int attackResult = int.Parse(attackids[Random.Range(0, attackids.Length)]);
            return attackResult;
        }
    }

    public void OnCharacterDie(object obj, GameEvent gameEvent)
    {

        // Closes the boss tutorial UI only when the player character dies.
        if (obj as CharacterControl == PlayerControl.Instance)
        {
            if (isShowTutorial == true)
            {
                LTUIInterface.instance.CloseBossGuidUI();
            }
        }
    }

    //技能表演时调整播放速率
    public void SlowTime()
    {
        // Stretches the attack animation over the attack's duration; with a duration of 4, the
        // Animator runs at 0.25 speed.
        bossAnim.speed = 1 / attackPointData.duration;
    }

    //技能表演结束后恢复播放速率
    public void RecoverTime()
    {
        bossAnim.speed = 1f;
    }
}
