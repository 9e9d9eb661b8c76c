/*
 * Turns a pet model into a boss that runs a timed attack cycle and takes damage until it reaches
 * deadHealth. OnEnable builds the model and fades and scales it in, and Init (which reads the
 * transform cached in OnEnable) starts the state machine in Update. That state machine moves from
 * the entrance to idle floating, then to a short attack preparation, then to one of three attacks
 * read from the current slot of curArrayConfig, and after the attack back to idling. Every damage
 * path (attack points, ball hits, role skills and the accelerated-hit event) ends in OnHurt.
 * OnHurt lowers curHealth, updates the UI, picks the attack configuration for the new health ratio
 * and, at deadHealth, schedules OnBossDead. PetBossObstacleManager supplies the configurations and
 * prefabs and counts which boss comes next.
 */
using UnityEngine;
using System.Collections;

public class PetBossCtrl : MonoBehaviour
{
    /// <summary>
    /// 宠物模型id,暂时默认先为1
    /// </summary>
    public int petIndex = 1;
    //boss模型
    public Transform petBossTr;
    //boss动画
    public Animator animator;
    //boss动画控制器
    public RuntimeAnimatorController aniController;
    //宠物模型挂载目标
    public Transform petModelPar;
    //boss模型大小
    public float modelScale = 10f;
    //出场时候的位置
    public Vector3 original;
    //位移目标点
    private Transform self;
    //攻击前移速度
    public float attackMoveSpeed = 5f;
    //boss运行曲线控制器
    public SplineController splineCtrl;
    //贝拉努斯状态
    private PetBossStatus stats;
    //boss血量
    public float health = 1000f;
    //基尔夫死亡血量
    public float deadHealth = 100f;
    //动态障碍物与boss朝向的距离
    public float obstacleDistance = 2f;
    //攻击点资源
    public GameObject APCrossPrefab;
    //攻击点
    public Transform[] attckPoints;
    //攻击点出现间隔时间
    public float hitParShowTime = -0.2f;
    //受伤显示时间
    public float showAnimTime = 3f;
    //受伤表现时间
    public float showParAnimTime = 3f;
    //boss普通y轴
    public float normalDistance;
    //boss技能场景物体
    public GameObject skillPrefab;
    //boss制造障碍物创建延迟时间
    public float CreateObstacleDelyTime = 0.5f;
    //boss死亡延迟时间
    public float BossDeadDelyTime = 0.5f;
    //boss技能创建延迟时间
    public float SkillDelyTime = 0.5f;
    //boss技能动画时间
    public float skillAnimTime = 4f;
    //受伤动画时间
    public float hurtAnimTime = 1f;
    //boss制造障碍状态动画时间
    public float createObstacleAnimTime = 1f;
    //boss主摄像机
    private Transform mainCamTrans;
    //拥有者解锁奖励预制体，可在inspector赋值指定奖励
    public GameObject deadRewardPre;
    //当前血量
    private float curHealth;
    //boss路线生成管理器
    private BossBelizalMoveCtrl moveCtrl;
    //boss攻击点控制器
    private BossGolzaAttackPointCtrl attackPointCtrl;
    //boss时缓时间
    public float slowTimeScale = 0.3f;
    //boss时缓持续时间
    public float slowTimeDuration = 1f;
    //boss时缓速度
    public float slowTimeSpeed = 1f;
    //boss每次受伤减少血量
    public float roleSkillDamage = 2000f;
    //boss受伤特效时间
    public float hurtParTime = 0.3f;
    //攻击id
    private int AttackID;
    /// <summary>
    /// Set in Awake. PetBossObstacleManager checks it against null to decide whether a boss already
    /// exists.
    /// </summary>
    public static PetBossCtrl Instance;
    //血条
    public BossHPBar hpBar;
    //当前攻击点标志位置
    private int curAttackIndex = 0;
    //出生粒子scale动画脚本
    public ParticleScaleAni parAni;
    //boss模型
    public SkinnedMeshRenderer petMesh;
    //普通材质
    public Material normalMat;
    //受伤材质
    public Material hurtMat;
    //当前玩家座位置
    private RoadPos petPos = RoadPos.中道;
    //技能击中的马路
    private RoadPos hurtPos;
    //是否已经选取技能释放位置
    private bool isChoicePos = false;
    //是否开始时缓
    public bool isPlaySlow= false;
    //生成随即技能，用于判断玩家是否被技能击中
    private int createSkillId = 1;
    //boss配置
    public PetObstacleOrderConfig[] orderConfig;
    //当前配置
    private PetObstacleArryConfig curArrayConfig;
    //当前状态持续时间
    private float statsTime;
    //攻击点数量
    private int attackPointNum;
    //攻击点标志物体
    private GameObject[] attackCrossObjs;
    //攻击点数据
    private AttackPointData attackPointData;
    //已摧毁的攻击点数量
    private int destroyPointNum;
    //待机时间
    private float attackPointCrossShowTime;
    //攻击点血量
    private float[] attckPointHealths;
    /// <summary>
    /// Update has a case for only some of these states. In any other state, such as 死亡, the switch
    /// does nothing, but the lateral drift and fade-in still run.
    /// </summary>
    public enum PetBossStatus
    {
        初始,
        出场,
        靠近,
        移动,
        待机漂浮,
        攻击准备,
        开始攻击,
        近身攻击,
        释放技能,
        制造障碍,
        受伤,
        死亡,
        停止,
    }
    //相机抖动强度和时间
    public float shakeInten = 0.3f;
    public float shakeLength = 0.8f;
    //模型淡入
    private bool isAlphaAdd = false;
    private float curAlpha = 0f;
    private float alphaTimer = 0f;
    //是否往角色追击
    private bool isForward = true;
    //是否已经造成boss伤害
    private bool isDispatchHurt = false;
    public float skillHurtTime = 1.5f;
    //命中后boss的reward
    public GameObject[] accHitReward;
    //上次血量change的配置
    private int lastConfigIndex = 0;
    /// <summary>
    /// The accelerated-hit event overwrites this before AccHurtBoss reads it.
    /// </summary>
    private float accHitDamage = 100000f;
    /// <summary>
    /// The listeners added here are removed again in OnDestroy, so they live as long as this
    /// object.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        GameEventDispatcher.addListener("CHARACTER_ACC_EVT", OnCharacterAcc);
        GameEventDispatcher.addListener("CHARACTER_HIT_ACC_EVT", OnCharacterHitAcc);
    }
    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("CHARACTER_ACC_EVT", OnCharacterAcc);
        GameEventDispatcher.removeListener("CHARACTER_HIT_ACC_EVT", OnCharacterHitAcc);
    }
    /// <summary>
    /// CreatePetModel must run first, because it assigns the petBossTr that is hidden a few lines
    /// later. The model is shown again by ShowBossModel after showParAnimTime, the same duration
    /// that is given to the spawn particle animation.
    /// </summary>
    void OnEnable()
    {
        CreatePetModel();
        self = transform;
        mainCamTrans = Camera.main.transform;
        moveCtrl = GetComponent<BossBelizalMoveCtrl>();
        moveCtrl.enabled = false;
        curHealth = health;
        attackPointCtrl = GetComponent<BossGolzaAttackPointCtrl>();
        // A ratio of exactly 1 only matches a band whose maxHealthPercent is at least 1, because
        // the upper bound is inclusive and the lower bound is exclusive.
        ChangeOrderConfig(1f);
        petBossTr.gameObject.SetActive(false);
        parAni.duration = showParAnimTime;
        Invoke("ShowBossModel",showParAnimTime);

        if (LTUIInterface.instance != null)
            LTUIInterface.instance.SetEndlessBossHealth( health, health);
    }

    /// <summary>
    /// 创建pet模型，先动画再出模型
    /// </summary>
    private void CreatePetModel() 
    {

        GameObject petPrefab;
        if ( PetModelManager.SharedPetModelManager() != null)
        {
            // petIndex is 1-based: the default 1 reads element 0 of m_PetGameModels.
            petPrefab = PetModelManager.SharedPetModelManager().m_PetGameModels[petIndex - 1];
        }
        else
        {
            // Used only when no PetModelManager exists, so the boss always gets a model from
            // Resources.
            petPrefab = Resources.Load("Pets/Model/Pet_Game_1", typeof(GameObject)) as GameObject;
        }
        
        if (petPrefab != null)
        {
            GameObject clone = Instantiate(petPrefab) as GameObject;
            clone.transform.parent = petModelPar;
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            clone.transform.localScale = Vector3.one * modelScale;
            petBossTr = clone.transform;
            animator = clone.GetComponent<Animator>();
            petMesh = clone.GetComponentInChildren<SkinnedMeshRenderer>();
            // The model starts with the hurt material in shader mode 2 at alpha 0. AddModelAlpha
            // later raises _Alpha and switches to mode 0 once the fade ends.
            petMesh.material = hurtMat;
            petMesh.material.SetInt("_ShaderType",2);
            curAlpha = 0f;
            isAlphaAdd = true;
            alphaTimer = 0f;
            animator.runtimeAnimatorController = aniController;
            // The model grows from zero to modelScale over 3 seconds. With the default of 10 it
            // ends at scale 10 on each axis.
            TweenScale tween = clone.AddComponent<TweenScale>();
            tween.from = Vector3.zero;
            tween.to = Vector3.one * modelScale;
            tween.duration = 3f;
            tween.PlayForward();
        }
    }
    /// <summary>
    /// 出现boss模型
    /// </summary>
    private void ShowBossModel()
    {
        petBossTr.gameObject.SetActive(true);
    }
    /// <summary>
    /// Called by PetBossObstacleManager right after it instantiates the boss. It remembers the
    /// spawn position, puts the model at the start of the spline, enters 出场 and switches the ground
    /// to boss mode.
    /// </summary>
    public void Init()
    {
        original = self.position;
        splineCtrl.Setup(true, true);
        petBossTr.localPosition = splineCtrl.getPointAtTime(0f);
        stats = PetBossStatus.出场;
        GroundManager.Instance.EnterPetBossModel(true);
    }
    public void Update()
    {
        // While the game is not Running, nothing moves forward: no state timer, no fade and no
        // lateral movement.
        if (Master.GameState != GameState.Running) return;
        switch (stats)
        {
            case PetBossStatus.出场:
                moveCtrl.enabled = true;
                moveCtrl.SetDistance(normalDistance, false);
                // The entrance lasts 2 + showParAnimTime seconds, which is 5 seconds with the
                // defaults. After that the boss idles and the camera event fires once.
                if (CheckStatsChange(2f+showParAnimTime,PetBossStatus.待机漂浮))
                {
                    GameEventDispatcher.dispatcherEvent(this,new ChangeCameraAttriEvent(8));//改变摄像机状态至出场动画
                    IdleMove();
                }
                break;

            case PetBossStatus.待机漂浮:
                IdleMove();//待机状态
                // After idleTime of the current configuration, the attack type of the current slot
                // is read into AttackID, which DoAttack uses two states later.
                if(CheckStatsChange(attackPointCrossShowTime,PetBossStatus.攻击准备)){
                    GetAttackID();
                }
                break;
            case PetBossStatus.攻击准备:
                // DoAttack runs on the first frame of 开始攻击, and each attack method moves stats
                // away from it. An AttackID outside 1–3 leaves the boss in 开始攻击 with nothing
                // happening.
                CheckStatsChange(0.1f,PetBossStatus.开始攻击);//计算boss攻击时间点，触发攻击动画
                break;
            case PetBossStatus.开始攻击:
                DoAttack();//开始执行攻击动作
                break;
            //攻击行为细节
            case PetBossStatus.释放技能:
                CheckStatsChange(skillAnimTime, PetBossStatus.待机漂浮);
                if (!isChoicePos)
                {
                    isChoicePos = true;
                }
                // The skill is spawned once per cast, because CastSkill clears isDispatchHurt.
                // CheckStatsChange runs first and sets statsTime back to 0 when the state ends, so
                // skillHurtTime must be less than skillAnimTime or the skill never spawns and the
                // slot never advances.
                if (statsTime > skillHurtTime && !isDispatchHurt)
                {
                    isDispatchHurt = true;
                    CreateSkillPrefab();
                    AddAttackIndex();
                }
                break;
            case PetBossStatus.制造障碍:
                CheckStatsChange(createObstacleAnimTime,PetBossStatus.待机漂浮);
                // The same timing rule as the skill applies here: CreateObstacleDelyTime (0.5) has
                // to be less than createObstacleAnimTime (1) for the obstacle to appear.
                if (statsTime > CreateObstacleDelyTime && !isDispatchHurt)
                {
                    isDispatchHurt = true;
                    CreateObstacle();
                    AddAttackIndex();
                }
                break;
            case PetBossStatus.近身攻击:
                if (isForward)
                {
                    // The approach ends once the model is within about 4.47 units of the player
                    // (squared distance under 20). The player is hurt a single time, because
                    // isForward then turns false.
                    if (LineMove(PlayerControl.Instance.trans.position))
                    {
                        animator.SetTrigger("ContactTrigger");
                        isForward = false;
                        GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(1f, true));
                    }
                }
                else
                {
                    // For the return leg, the spline start point is turned into world space and
                    // reached with the same LineMove; only then is the next slot chosen.
                    if(LineMove(self.TransformPoint(splineCtrl.getPointAtTime(0f))))
                    {
                        stats = PetBossStatus.待机漂浮;
                        AddAttackIndex();
                    }
                }
                break;
            case PetBossStatus.受伤:// boss受伤待机状态
                CheckStatsChange(hurtAnimTime,PetBossStatus.待机漂浮);
                break;
        }
        // Both calls run every running frame, whatever the current state.
        CheakPetPos();
        AddModelAlpha();
    }
    /// <summary>
    /// 增加boss淡入model
    /// </summary>
    private void AddModelAlpha()
    {
        if (isAlphaAdd)
        {
            // For 2 seconds the alpha stays at 0. After that it rises by a quarter per second
            // until 7 seconds, so 5 seconds × 0.25 reaches about 1.25 before shader mode 0 is
            // restored.
            alphaTimer += Time.deltaTime;
            if (alphaTimer >= 2f)
            {
                curAlpha += Time.deltaTime/4f;
                petMesh.material.SetFloat("_Alpha",curAlpha);
                if (alphaTimer >= 7f)
                {
                    isAlphaAdd = false;
                    petMesh.material.SetInt("_ShaderType", 0);
                }
            }
        }
    }
    /// <summary>
    /// 增加boss攻击指针到下个
    /// </summary>
    private void AddAttackIndex()
    {
        // Steps through the slots of the current configuration in a loop. With three slots the
        // index goes 0, 1, 2, 0.
        curAttackIndex++;
        if (curAttackIndex >= curArrayConfig.obstacleConfigs.Length)
        {
            curAttackIndex = 0;
        }
    }
    /// <summary>
    /// 生成技能障碍
    /// </summary>
    private void CreateObstacle()
    {
        int[] obstacleIds = curArrayConfig.obstacleConfigs[curAttackIndex].GetObstacleIds();
        if (obstacleIds == null)
        {
            Debug.LogError("障碍物Id不能为空");
            return;
        }

        animator.ResetTrigger("HurtTrigger");
        // Random.Range with int arguments leaves out the upper bound, so every id in the array can
        // be picked. GetObstacle treats the id as 1-based.
        int index = obstacleIds[Random.Range(0, obstacleIds.Length)];
        GameObject iceObj = Instantiate<GameObject>(PetBossObstacleManager.Instance.GetObstacle(index));
        // Copying the prefab name keeps Unity's "(Clone)" suffix off the instance.
        iceObj.name = PetBossObstacleManager.Instance.GetObstacle(index).name;
        // The obstacle is attached to the next ground segment, so it moves with the track, and it
        // is placed obstacleDistance ahead of the boss.
        iceObj.transform.parent = GroundManager.Instance.curGround.nextGround.transform;
        iceObj.transform.position = transform.position + transform.forward * obstacleDistance;
        iceObj.transform.rotation = Quaternion.Inverse(transform.rotation);
    }
    /// <summary>
    /// 选择释放技能的位置
    /// </summary>
    private void ChoiceSkillPos()
    {
        int[] obstacleIds = curArrayConfig.obstacleConfigs[curAttackIndex].GetObstacleIds();
        if (obstacleIds == null)
        {
            Debug.LogError("障碍物Id不能为空");
            return;
        }
        // Only skill ids 5 or below set hurtPos and move the boss to the player's current lane.
        // Higher ids leave both lanes as they were.
        createSkillId = obstacleIds[Random.Range(0, obstacleIds.Length)];
        if (createSkillId <= 5)//不是三条路伤害，则躲避无效,自动选取当前玩家位置为目标位置
        {
            hurtPos = PlayerControl.Instance.running.GetRoadPos();
            petPos = hurtPos;
        }
    }
    /// <summary>
    /// 创建技能预制体
    /// </summary>
    private void CreateSkillPrefab()
    {
        Debug.Log("showskill");
        animator.ResetTrigger("HurtTrigger");
        // Uses the createSkillId that CastSkill chose through ChoiceSkillPos, so that call must
        // come first.
        GameObject skillObj = Instantiate<GameObject>(PetBossObstacleManager.Instance.GetSkillPrefab(createSkillId));
        InitSkillPrefab(skillObj, createSkillId);
    }
    /// <summary>
    /// 初始化技能预制体
    /// </summary>
    /// <param name="skillObj"></param>
    public void InitSkillPrefab(GameObject skillObj, int skillID)
    {
        // Id 1 is the only branch that schedules the lane check CheckIsRoleHurt. It is attached to
        // the boss one unit to its right. Ids 16 and up start a CoinWaterFall at the model. Ids
        // 2–15 are set up as a BossCircleSkill and are not parented here.
        if (skillID == 1)
        {
            skillObj.transform.parent = gameObject.transform;
            skillObj.transform.position = petBossTr.position + transform.right;
            skillObj.transform.localRotation = Quaternion.Inverse(Quaternion.identity);
            Invoke("CheckIsRoleHurt", SkillDelyTime);
        }
        else if(skillID >= 16 )
        {
            skillObj.transform.parent = gameObject.transform;
            skillObj.transform.position = petBossTr.position ;
            skillObj.transform.localRotation = Quaternion.identity;
            CoinWaterFall waterFall = skillObj.GetComponent<CoinWaterFall>();
            waterFall.Init();
        }
        else
        {
            BossCircleSkill curSkill = skillObj.GetComponent<BossCircleSkill>();
            curSkill.Init(transform);
        }
    }
    /// <summary>
    /// 检查玩家是否在要击中的马路，才会受伤
    /// </summary>
    private void CheckIsRoleHurt()
    {
        //玩家的road其实需要提前到skill延迟时间之前，确保在所有情况下都触发伤害
        if (hurtPos == PlayerControl.Instance.running.GetRoadPos())
        {
            // The lane is compared after SkillDelyTime, so a player who changed lanes during that
            // delay is not hurt.
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(1f,true));
        }
        petPos = RoadPos.中道; //技能结束后，boss回到中间位置
    }
    /// <summary>
    /// 显示攻击点标志
    /// </summary>
    private void ShowAttackCross()
    {
        GetAttackID();
        petBossTr.GetComponent<SphereCollider>().enabled = false;
    }
    /// <summary>
    /// 判断AtatckId,执行对应的攻击游戏
    /// </summary>
    private void DoAttack()
    {
        // AttackID comes from the attackType of the current configuration slot: 1 casts a skill, 2
        // makes a melee charge, 3 creates an obstacle.
        switch (AttackID)
        {
            case 1://释放技能的位置选取
                CastSkill();
                break;
            case 2://近身攻击，准备位置选择
                MeleeAttack();
                break;
            case 3://制造动态障碍，首先隐藏boss
                ChangeObstacleState();
                break;
        }
    }
    /// <summary>
    /// boss线性移动到指定坐标,到达位置返回true
    /// </summary>
    /// <param name="pos"></param>
    private bool LineMove(Vector3 pos)
    {
        // Moves at attackMoveSpeed units per second in world space. The arrival threshold is far
        // larger than one step (5 units/s × 1/60 s ≈ 0.08), so the model stops short of the target
        // and does not overshoot.
        petBossTr.Translate((pos - petBossTr.position).normalized * attackMoveSpeed * Time.deltaTime, Space.World);
        if ((pos - petBossTr.position).sqrMagnitude < 20f)
            return true;
        return false;
    }
    /// <summary>
    /// 释放技能
    /// </summary>
    private void CastSkill()
    {
        // ChoiceSkillPos runs before ObstacleId is set, so the animator gets the skill id that was
        // just chosen.
        ChoiceSkillPos();
        animator.SetTrigger("AttackTrigger");
        animator.SetInteger("AttackID", 1);
        animator.SetInteger("ObstacleId", createSkillId);
        stats = PetBossStatus.释放技能;
        isDispatchHurt = false;
        isChoicePos = false;
    }
    /// <summary>
    /// 近身攻击
    /// </summary>
    private void MeleeAttack()
    {
        animator.SetTrigger("AttackTrigger");
        animator.SetInteger("AttackID", 2);
        stats = PetBossStatus.近身攻击;
        // A true isForward starts the approach leg of the 近身攻击 case.
        isForward = true;
    }
    /// <summary>
    /// 切换到制造障碍状态
    /// </summary>
    private void ChangeObstacleState()
    {
        animator.SetTrigger("AttackTrigger");
        animator.SetInteger("AttackID", 3);
        // Clears any CircleSkillOver left over from an earlier SkillAnimOver call.
        animator.ResetTrigger("CircleSkillOver");
        stats = PetBossStatus.制造障碍;
        isDispatchHurt = false;
    }

    /// <summary>
    /// 隐藏指定攻击点，显示游戏带给玩家对应的攻击场景
    /// </summary>
    public void HideAttackPointCross()
    {
        // The markers are destroyed 0.1 seconds later, and the model's sphere collider is turned
        // back on.
        for (int i = 0; i < attackCrossObjs.Length; i++)
            Destroy(attackCrossObjs[i], 0.1f);
        attackCrossObjs = null;
        petBossTr.GetComponent<SphereCollider>().enabled = true;
    }
    /// <summary>
    /// 显示伤害点
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowAttackPointCross()
    {
        // The model's collider stays off while the markers exist, and OnAttackPointDestroy turns
        // it back on. The marker positions and healths come from attackPointData, and the
        // destroyed count starts again at 0.
        petBossTr.GetComponent<SphereCollider>().enabled = false;
        attckPoints = attackPointData.trans;
        attckPointHealths = attackPointData.healths;
        destroyPointNum = 0;
        attackPointNum = attckPoints.Length;
        attackCrossObjs = new GameObject[attckPoints.Length];
        for (int i = 0; i < attckPoints.Length; i++)
        {

            GameObject attackCross = Instantiate<GameObject>(APCrossPrefab);
            attackCross.transform.parent = attckPoints[i];
            attackCross.transform.localPosition = Vector3.zero;
            attackCross.transform.localRotation = Quaternion.identity;
            attackCross.GetComponent<LookAtTarget>().target = Camera.main.transform;
            // With an empty health list every marker gets 2 health. Otherwise marker i gets
            // healths[i].
            if(attckPointHealths.Length==0)
                attackCross.GetComponent<AttackPointCtrl>().Init(OnAttackPointDestroy,2f);
            else
                attackCross.GetComponent<AttackPointCtrl>().Init(OnAttackPointDestroy,attckPointHealths[i]);
            attackCrossObjs[i] = attackCross;
            // The markers appear one at a time, attackPointShowGapTime apart.
            yield return new WaitForSeconds(attackPointCtrl.attackPointShowGapTime);
        }
    }
    /// <summary>
    /// 单个攻击点死亡回掉
    /// </summary>
    public void OnAttackPointDestroy()
    {
        destroyPointNum++;
        // Damage happens only on the call where the count reaches the number of markers. Further
        // calls do not trigger it again, because the test is equality.
        if (destroyPointNum == attackPointNum)
        {
            attackCrossObjs = null;
            OnHurt(attackPointData.damage);
            animator.SetTrigger("HurtTrigger");
            stats = PetBossStatus.受伤;
            statsTime = 0f;
            petBossTr.GetComponent<SphereCollider>().enabled = true;
        }
    }
    /// <summary>
    /// boss受到技能伤害
    /// </summary>
    /// <param name="damage"></param>
    public void OnHurt(float damage)
    {
        
        // Damage is ignored once the boss is at or below deadHealth or already dead.
        if (curHealth > deadHealth && stats != PetBossStatus.死亡)
        {
            curHealth -= damage;
            if (LTUIInterface.instance != null)
            {
                BossHurtInfo info = new BossHurtInfo();
                info.HurtNum = (int)damage;
                info.ShowWorldPos = transform.position + Vector3.up * 7f;
                LTUIInterface.instance.ShowBossHurtInfo(info);
            }
            // The ratio is taken before any clamping. With health 1000 and curHealth 600 it is
            // 0.6. A negative ratio matches no band whose minimum is 0 or more, and the
            // configuration stays as it was.
            ChangeOrderConfig(curHealth / (float)health);
            if (LTUIInterface.instance != null)
                LTUIInterface.instance.SetEndlessBossHealth(curHealth,
            health);
            if (curHealth <= deadHealth)
            {
                stats = PetBossStatus.死亡;
                // The value is clamped for display: 1000 − 2000 = −1000 is stored as deadHealth,
                // which is 100 by default.
                curHealth = deadHealth;
                animator.SetTrigger("DeadTrigger");
                if (MusicManager.instance != null)
                {
                    MusicManager.instance.PlayBossDieSound();
                }
                Invoke("OnBossDead", BossDeadDelyTime);
            }
            else
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                // The hurt animation plays only if the animator is in Run or Hurt. The red flash
                // (shader mode 1) always happens and ends after hurtParTime.
                if (stateInfo.IsName("Run") || stateInfo.IsName("Hurt"))
                {
                    animator.SetTrigger("HurtTrigger");
                    statsTime = 0f;
                }
                petMesh.material.SetInt("_ShaderType",1);
                Invoke("RecoverHurtMat",hurtParTime);
            }
        }
    }
    /// <summary>
    /// boss死亡前的时缓效果和慢镜头
    /// </summary>
    /// <returns></returns>
    IEnumerator SlowTime()
    {
        float Timer = 0f;
        // Timer and the decrease both use scaled deltaTime, so as timeScale falls the slow-motion
        // both deepens more slowly and lasts longer than slowTimeDuration in real seconds.
        while (Timer <= slowTimeDuration)
        {
            Timer += Time.deltaTime;
            if (Time.timeScale >= slowTimeScale)
            {
                Time.timeScale -= Time.deltaTime * slowTimeSpeed;
            }
            yield return new WaitForEndOfFrame();
        }
        // Normal speed, player input and the skill button all return only when the coroutine ends.
        Time.timeScale = 1f;
        PlayerControl.Instance.EnableInput = true;
        if (LTUIInterface.instance != null)
        {
            LTUIInterface.instance.SkillAvailable = true;
        }
    }
    /// <summary>
    /// 恢复boss皮肤材质
    /// </summary>
    private void RecoverHurtMat()
    {
        petMesh.material.SetInt("_ShaderType",0);
    }
    /// <summary>
    /// 切换boss释放技能的攻击配置
    /// </summary>
    /// <param name="curHealthPer">根据当前血量比例进行判断</param>
    private void ChangeOrderConfig(float curHealthPer)
    {
        foreach (PetObstacleOrderConfig conf in orderConfig)
        {
            // The first band with min < ratio ≤ max decides. If no band matches, the current
            // configuration and slot are kept.
            if (curHealthPer > conf.minHealthPercent && curHealthPer <= conf.maxHealthPercent)
            {
                // If the band has the same id, the slot index is kept. Checking curArrayConfig
                // makes the first call load a configuration even when the id equals the starting
                // value 0.
                if (lastConfigIndex == conf.arrayConfigId && curArrayConfig != null)
                {
                    break;
                }
                else
                {
                    lastConfigIndex = conf.arrayConfigId;
                    curAttackIndex = 0;
                    curArrayConfig = PetBossObstacleManager.Instance.GetArrayConfig(lastConfigIndex);
                    attackPointCrossShowTime = curArrayConfig.idleTime;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The manager's bossID is raised before GetNextBossID is called, so the kill event names the
    /// boss that comes after this one. The object is turned off at once and destroyed 3 seconds
    /// later.
    /// </summary>
    private void OnBossDead()
    {
        GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(1));//改变摄像机状态
        stats = PetBossStatus.死亡;
        moveCtrl.enabled = false;
        gameObject.GetComponent<CharacterController>().enabled = false;
        GameObject rewardGo = Instantiate(deadRewardPre);
        rewardGo.transform.position = transform.position;
        rewardGo.transform.rotation = transform.rotation;
        GroundManager.Instance.EnterPetBossModel(false);
        Debug.Log("send boss DeadEvent");
        PetBossObstacleManager.Instance.OnBossDead();
        GameEventDispatcher.dispatcherEvent(this,new KillELBossEvent(PetBossObstacleManager.Instance.GetNextBossID()));
        gameObject.SetActive(false);
        Destroy(gameObject, 3f);
    }
    /// <summary>
    /// Does something only in level mode: it resumes the game, adds one to the boss count and
    /// destroys the boss.
    /// </summary>
    private void OnVictoryCGEnd()
    {
        //伪章节：也要加进度
        if (GameControl.Instance.isLevelMode)
        {
            Master.GameState = GameState.Running;
            GameDataManager.addVal(G_DataType.BATTLE_SPIRE_BOSS_COUNT, 1);
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 获取当前状态的attack
    /// </summary>
    private void GetAttackID()
    {
        // Casts the enum attackType to the int that DoAttack switches on.
        AttackID = (int)curArrayConfig.obstacleConfigs[curAttackIndex].attackType;
    }
    /// <summary>
    /// 过一段时间检测是否切换状态
    /// </summary>
    /// <returns></returns>
    bool CheckStatsChange(float t,PetBossStatus  stats)
    {
        //特殊状态，boss无视时间改变状态
        if (this.stats == PetBossStatus.受伤)
            return false;
        if (this.stats == PetBossStatus.受伤)
            return false;
        statsTime += Time.deltaTime;
        if (statsTime > t)
        {
            this.stats = stats;
            statsTime = 0f;
            return true;
        }
        return false;
    }
    float time;
    Vector3 start;
    /// <summary>
    /// boss在walk状态下，沿曲线走
    /// </summary>
    void IdleMove()
    {

        // Keeps time in [0, Duration) by subtracting one period. With Duration 10, a time of 10.02
        // becomes 0.02. The model turns to face the main camera every frame.
        time += Time.deltaTime;
        if (time > splineCtrl.Duration)
            time -= splineCtrl.Duration;
        petBossTr.LookAt(mainCamTrans);
    }
    /// <summary>
    /// 监听角色用技能堵截状态事件
    /// </summary>
    /// <param name="evt"></param>
    private void OnCharacterAcc(object obj,GameEvent evt)
    {
    }
    /// <summary>
    /// 监听角色用技能堵截命中时间
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="evt"></param>
    private void OnCharacterHitAcc(object obj,GameEvent evt)
    {
        // Only events with isAcc set act here. The fatal check runs at once, and the damage itself
        // is applied after accTime + hitParShowTime: with accTime 1 and the default −0.2, that is
        // 0.8 seconds.
        if ((evt as CharacterAccHitEvent).isAcc)
        {
            accHitDamage = (evt as CharacterAccHitEvent).damage;
            if (LTUIInterface.instance != null)
            {
                LTUIInterface.instance.SkillAvailable = false;
            }
            TestPetDied(accHitDamage);
            Invoke("AccHurtBoss",(evt as CharacterAccHitEvent).accTime + hitParShowTime);
        }
    }
    /// <summary>
    /// 处理球形伤害
    /// </summary>
    /// <param name="damage"></param>
    public void OnBallHurt(float damage)
    {
        // A hit that would bring health to deadHealth or below starts the slow-motion instead of
        // playing the hurt sound.
        if (curHealth - damage <= deadHealth)
        {
            StartCoroutine("SlowTime");
        }
        else
        {
            if(MusicManager.instance != null)
            {
                MusicManager.instance.PlayBossHurtSound(true);
            }
        }
        OnHurt(damage);
    }

    /// <summary>
    /// 生成命中宠物奖励
    /// </summary>
    public void CreateAccHitReward()
    {
        // A random reward prefab is attached to the boss and sent to the player's model.
        GameObject accRewardGo = Instantiate(accHitReward[Random.Range(0,accHitReward.Length)],transform.position,transform.rotation);
        accRewardGo.transform.parent = transform;
        accRewardGo.GetComponent<PetBossAwardItem>().Init(PlayerControl.Instance.playerModelCtrl.transform);
    }
    public void OnSkillHurt()
    {
        OnHurt(roleSkillDamage);
    }
    /// <summary>
    /// 判断是否已经死亡准备进入时缓
    /// </summary>
    public void TestPetDied(float damage)
    {
        // isPlaySlow makes this run only once. Setting 受伤 stops every timed state change, and
        // input and skills stay off until SlowTime finishes.
        if (curHealth - damage <= deadHealth && !isPlaySlow)
        {
            isPlaySlow = true;
            stats = PetBossStatus.受伤;
            PlayerControl.Instance.EnableInput = false;
            if (LTUIInterface.instance != null)
            {
                LTUIInterface.instance.SkillAvailable = false;
            }
            SkillManager.Instance.skillControl.CleanObstacle();
            StartCoroutine("SlowTime");
            GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(6));
        }
    }
    /// <summary>
    /// accQuickTime击中动画播放完毕
    /// </summary>
    private void AccHurtBoss()
    {
        // The hurt sound plays only if this hit will not be fatal. The skill button comes back 1
        // second later.
        if(MusicManager.instance != null && curHealth - accHitDamage > deadHealth)
        {
            MusicManager.instance.PlayBossHurtSound(false);
        }
        Invoke("SetSkillValiable", 1f);
        CameraFollow.Instance.ShakeCamera(shakeInten, shakeLength);
        OnHurt(accHitDamage);
        CreateAccHitReward();
        GameEventDispatcher.dispatcherEvent(this, new CharacterHitPetBossEvent(PlayerAttackCtrl.Instance.playerControl));
        GameEventDispatcher.dispatcherEvent(this, new ChangeCameraAttriEvent(8));
    }
    /// <summary>
    /// 在时缓结束后激活技能按钮状态
    /// </summary>
    private void SetSkillValiable()
    {
        if (LTUIInterface.instance != null)
        {
            LTUIInterface.instance.SkillAvailable = true;
        }
    }
    /// <summary>
    /// 每帧判断切换位置时boss是否要自动跟新到当前水平位置
    /// </summary>
    private void CheakPetPos()
    {
        // The integer value v of the lane becomes x = (v−1)·3, so values 0, 1 and 2 give −3, 0 and
        // 3.
        int x = ((int)petPos-1)*3;
        Vector3 pos = petBossTr.localPosition;
        if (pos.x != x)
        {
            // Each frame the model covers deltaTime·5 of the remaining gap, which is about 8% at
            // 60 fps, so it eases toward the lane.
            petBossTr.localPosition = new Vector3(Mathf.Lerp(pos.x,x,Time.deltaTime*5f),pos.y,pos.z);
        }
    }
    /// <summary>
    /// 技能动画结束，给animator提供一个表示字段
    /// </summary>
    public void SkillAnimOver()
    {
        // Sets the trigger that ChangeObstacleState clears when an obstacle attack starts.
        Debug.Log("circle over");
        animator.SetTrigger("CircleSkillOver");
    }
}
