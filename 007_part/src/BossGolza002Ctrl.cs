/*
 * Runs a boss as a per-frame state machine, and only while Master.GameState is Running. The boss
 * waits until the player is within showDis, plays its entry animation, then matches the player's
 * speed to hold a set gap along the player's forward axis. In 移动, every four seconds it either
 * roars or picks an attack for its health band, closes to that attack's distance and sets Animator
 * triggers. The public hooks OnAttackAnimStart, OnAttackAnimEnd, OnHurtAnimEnd and CreateLaser
 * move an attack on. Attack points or stones report their destruction through callbacks, and
 * breaking every point before the duration runs out sends the boss to 受伤 with damage applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossGolza002Ctrl : MonoBehaviour
{
    /// <summary>
    /// States switched on by Update; 停止 has no case there, so in that state Update does nothing.
    /// </summary>
    public enum BossGolza002Stats
    {
        初始,
        出场,
        靠近,
        移动,
        攻击准备,
        释放技能,
        近身攻击,
        投掷石块,
        受伤,
        死亡,
        停止,
    }


    public Transform bossModel;

    private Transform playerTrans;
    public float showDis = 50;
    private Animator bossAnim;

    /// <summary>
    /// Target gap used in 攻击准备 and checked by CheckAttack; StartAttackPrepare overwrites it with
    /// the chosen attack's distance, e.g. AttackID 2 copies AttackDistance.
    /// </summary>
    private float MoveDistance = 15;
    public float normalSpeed = 20;
    /// <summary>
    /// Gain applied to the gap error in UpdateMove; larger values correct the speed harder.
    /// </summary>
    public float adjustSpeed = 0.1f;

    public float NormalDistance = 20;
    public float CastSkillDistance = 20;
    public float HurtDistance = 30;
    public float AttackDistance = 10;
    public float ThrowStoneDistance = 10;

    /// <summary>
    /// Full health: CheckShow copies it into health, and GetAttackIDByHealthPercent divides by it
    /// to get the current percent.
    /// </summary>
    public float Health;
    public float deadHealth;
    /// <summary>
    /// Length of the current attack window, replaced by attackPointData.duration when points or
    /// stones are set up; the lowercase castSkillTime below is the elapsed time compared against
    /// it.
    /// </summary>
    private float CastSkillTime = 3;

    public GameObject FinishedCGPrefab;
    public GameObject APCrossPrefab;
    public GameObject StonePrefab;
    private BossGolzaAttackPointCtrl bossGolzaAttackPointCtrl;
    private CharacterControl characterCtrl;

    private BossGolza002Stats stats;

    private bool isMove = true;

    private Transform self;

    private Transform[] attckPoints;
    private GameObject[] attackCrossObjs;
    private AttackPointData attackPointData;

    public GameObject castSkillEffect;
    public Transform castSkillEffectTR;
    private GameObject castSkillEffectObj;
    private float castSkillTime;

    private int attackPointNum;
    private int destroyPointNum;
    /// <summary>
    /// Gates the timers in UpdateSkillCast and UpdateStones; it becomes true only after the last
    /// point is shown or the stones are thrown.
    /// </summary>
    private bool isCastSkill;

    private float speed;

    private float attackTimer = 0;

    //光线预制体
    public Transform laserTR;
    public GameObject laserPrefab;
    private BossGolzaStoneCtrl[] stoneCtrls;

    public float stoneMinHeight = 4;
    public float stoneMaxHeight = 6;

    private float stoneNum;

    private float destroyStoneNum;

    private float health;

    public int AttackID;            //当前攻击状态    1:释放技能,2:近身攻击,3:投掷石块

    /// <summary>
    /// Scanned in order: the first threshold the current percent exceeds picks the AttackConfigs
    /// entry at the same index, so listing them from high to low gives one band per entry.
    /// </summary>
    public int[] HealthPercent; //Boss血量边界    200,100,10
    public string[] AttackConfigs; //2,3|2,3|3

    /// <summary>
    /// Every enable puts the boss back to 初始 with its model hidden, so it must be found again by
    /// CheckShow.
    /// </summary>
    public void OnEnable()
    {
        self = transform;
        stats = BossGolza002Stats.初始;
        characterCtrl = GetComponent<CharacterControl>();
        bossAnim = bossModel.GetComponent<Animator>();
        bossGolzaAttackPointCtrl = GetComponent<BossGolzaAttackPointCtrl>();
        bossModel.gameObject.SetActive(false);
    }

    private void DoMyWindow(int windowID)
    {
    }

    public void Update()
    {
        // Pausing in OnBossDead freezes this whole state machine until OnVictoryCGEnd sets Running
        // again.
        if (Master.GameState == GameState.Running)
        {
            switch (stats)
            {
                case BossGolza002Stats.初始:
                    CheckShow();
                    break;
                case BossGolza002Stats.出场:
                    UpdateShowAnim();
                    break;
                //移动状态
                case BossGolza002Stats.靠近:
                    characterCtrl.currentSpeed = normalSpeed;
                    characterCtrl.characterState.Move();
                    // Leaves 靠近 once the gap is within 2 units of NormalDistance, e.g. between 18
                    // and 22 with the default of 20.
                    if (Mathf.Abs(NormalDistance - AxesDistance(playerTrans, self)) < 2.0f)
                    {
                        stats = BossGolza002Stats.移动;
                    }
                    break;
                case BossGolza002Stats.移动:
                    UpdateMove(NormalDistance);
                    CheckAttackPrepare();
                    break;
                case BossGolza002Stats.攻击准备:
                    UpdateMove(MoveDistance);
                    CheckAttack();
                    break;
                // The three attack states keep pace, advance their own window timer and are the
                // only states that check for death.
                case BossGolza002Stats.近身攻击:
                    UpdateMove(AttackDistance);
                    UpdateSkillCast();

                    UpdateHealth();
                    break;
                case BossGolza002Stats.释放技能:
                    UpdateMove(CastSkillDistance);
                    UpdateSkillCast();

                    UpdateHealth();
                    break;
                case BossGolza002Stats.投掷石块:
                    UpdateMove(ThrowStoneDistance);
                    UpdateStones();

                    UpdateHealth();
                    break;
                // Only keeps pace; OnHurtAnimEnd returns the boss to 移动.
                case BossGolza002Stats.受伤:
                    UpdateMove(HurtDistance);
                    break;
                case BossGolza002Stats.死亡:
                    break;
            }
        }
    }

    //检测出场
    private void CheckShow()
    {
        // The player is only fetched on the first frame; the distance check starts on the next
        // one.
        if (playerTrans == null)
        {
            playerTrans = PlayerControl.Instance.transform;
        }
        else
        {
            // Squared distances avoid a square root: with showDis 50 the player must be within
            // 2500 squared units.
            if ((self.position - playerTrans.position).sqrMagnitude < showDis * showDis)
            {
                stats = BossGolza002Stats.出场;
                bossModel.gameObject.SetActive(true);
                health = Health;
            }
        }
    }

    /// <summary>
    /// 显示攻击点
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowAttackPointCross()
    {
        // The SphereCollider stays off while points are up; HideAttackPointCross or GetHurt turn
        // it back on.
        GetComponent<SphereCollider>().enabled = false;
        attackPointData = bossGolzaAttackPointCtrl.GetAttackPointDataByAttackID(AttackID);
        attckPoints = attackPointData.trans;
        destroyPointNum = 0;
        attackPointNum = attckPoints.Length;
        attackCrossObjs = new GameObject[attckPoints.Length];
        for (int i = 0; i < attckPoints.Length; i++)
        {
            GameObject attackCross = GameObject.Instantiate(APCrossPrefab) as GameObject;
            // Parenting first and then zeroing the local pose puts each cross exactly on its
            // attack point.
            attackCross.transform.parent = attckPoints[i];
            attackCross.transform.localPosition = Vector3.zero;
            attackCross.transform.localRotation = Quaternion.identity;
            attackCross.GetComponent<LookAtTarget>().target = Camera.main.transform;
            attackCross.GetComponent<AttackPointCtrl>().Init(OnAttackPointDestroy, 2);
            attackCrossObjs[i] = attackCross;
            // A wait follows every cross, the last included, so 4 points at 0.5 s take 2 s before
            // the window timer starts.
            yield return new WaitForSeconds(bossGolzaAttackPointCtrl.attackPointShowGapTime);
        }

        castSkillTime = 0;
        CastSkillTime = attackPointData.duration;
        isCastSkill = true;
    }

    /// <summary>
    /// 攻击点破坏接口
    /// </summary>
    public void OnAttackPointDestroy()
    {
        // The boss is hurt only when the count equals the number of points, so every cross must be
        // broken.
        destroyPointNum++;
        if (destroyPointNum == attackPointNum)
        {
            GetHurt();
        }
    }

    public void HideAttackPointCross()
    {
        for (int i = 0; i < attackCrossObjs.Length; i++)
            Destroy(attackCrossObjs[i], 0.1f);
        attackCrossObjs = null;
        GetComponent<SphereCollider>().enabled = true;

    }

    /// <summary>
    /// 出场动作更新
    /// </summary>
    private void UpdateShowAnim()
    {
        // 出场 ends as soon as the base layer's current state no longer carries the "Start" tag.
        if (!bossAnim.GetCurrentAnimatorStateInfo(0).IsTag("Start"))
        {
            stats = BossGolza002Stats.移动;
        }
    }

    //攻击动作开始时
    public void OnAttackAnimStart(int attackId = 1)
    {
        Debug.Log("OnAttackAnimStart:" + attackId);
        // Stones are thrown only when both the current AttackID and the passed id are 3; any other
        // id shows attack points, and id 1 also spawns the cast effect first.
        if (AttackID == attackId && attackId == 3)
        {
            ThrowStones();
        }
        else
        {
            if(attackId == 1)
                CreateCastSkillEffect();
            StartCoroutine("ShowAttackPointCross");
        }
    }

    //攻击动作结束时
    public void OnAttackAnimEnd()
    {
        // Also reached from the stone callbacks, so every attack returns to 移动 through here.
        isCastSkill = false;
        castSkillTime = 0;
        //恢复动画播放速度
        bossAnim.speed = 1f;
        stats = BossGolza002Stats.移动;
    }

    private void CreateCastSkillEffect()
    {
        // The effect is parented to castSkillEffectTR with an identity local pose; GetHurt or
        // CreateLaser destroy it.
        castSkillEffectObj = GameObject.Instantiate(castSkillEffect, castSkillEffectTR.position, castSkillEffectTR.rotation) as GameObject;
        castSkillEffectObj.transform.parent = castSkillEffectTR;
        castSkillEffectObj.transform.localPosition = Vector3.zero;
        castSkillEffectObj.transform.localRotation = Quaternion.identity;
        castSkillEffectObj.transform.localScale = Vector3.one;
    }

    private void UpdateSkillCast()
    {
        if (isCastSkill)
        {
            castSkillTime += Time.deltaTime;
            // When the window runs out before all points break, the crosses are removed and
            // CastSkillTrigger fires; the state is left to OnAttackAnimEnd.
            if (castSkillTime > CastSkillTime)
            {
                Debug.Log("castSkillTime:" + castSkillTime);
                HideAttackPointCross();
                bossAnim.SetTrigger("CastSkillTrigger");
                isCastSkill = false;
                castSkillTime = 0;
            }
        }
    }

    private void GetHurt()
    {
        // Clearing the flag stops UpdateSkillCast from also firing CastSkillTrigger in the same
        // window.
        isCastSkill = false;
        castSkillTime = 0;

        if (castSkillEffectObj != null)
            Destroy(castSkillEffectObj);
        bossAnim.SetTrigger("HurtTrigger");
        stats = BossGolza002Stats.受伤;
        //计算血量
        health -= attackPointData.damage;

        GetComponent<SphereCollider>().enabled = true;
    }

    public void OnHurtAnimEnd()
    {
        stats = BossGolza002Stats.移动;
    }

    private void UpdateMove(float distance, float multi = 1)
    {
        // Skipped while the character has no state, leaving the speed unchanged.
        if (characterCtrl.characterState != null)
        {
            //速率调整
            float t = -(distance - AxesDistance(playerTrans, characterCtrl.trans)) * adjustSpeed * multi;
            characterCtrl.currentSpeed = PlayerControl.Instance.currentSpeed - t;
            characterCtrl.characterState.speed = characterCtrl.currentSpeed;
            characterCtrl.characterState.Move();
        }
    }

    /// <summary>
    /// 计算角色在人物视线上的轴向距离
    /// </summary>
    /// <param name="player"></param>
    /// <param name="self"></param>
    /// <returns></returns>
    private float AxesDistance(Transform player, Transform self)
    {
        // Projects the offset onto the player's forward direction, so the result is positive when
        // self is ahead of the player and negative when it is behind.
        return Vector3.Dot(self.position - player.position, player.forward.normalized);
    }

    //检测技能
    private void CheckAttackPrepare()
    {
        attackTimer += Time.deltaTime;
        if (attackTimer > 4f)
        {
            // The integer range gives 1 to 4, so one check in four is a roar that stays in 移动, and
            // the others start an attack.
            int random = Random.Range(1, 5);
            if (random == 1)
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

    /// <summary>
    /// 攻击判定
    /// </summary>
    private void CheckAttack()
    {
        // Attacks only within 1 unit of the stop distance; IDs 1 and 3 then wait for their hooks,
        // while 2 shows its points at once.
        if (Mathf.Abs(MoveDistance - AxesDistance(playerTrans, self)) < 1f)
        {
            bossAnim.SetTrigger("AttackTrigger");
            bossAnim.SetInteger("AttackID", AttackID);
            switch (AttackID)
            {
                case 1:
                    stats = BossGolza002Stats.释放技能;
                    Debug.Log("释放技能");
                    break;
                case 2:
                    stats = BossGolza002Stats.近身攻击;
                    Debug.Log("近身攻击");
                    OnAttackAnimStart(2);
                    break;
                case 3:
                    stats = BossGolza002Stats.投掷石块;
                    Debug.Log("投掷石块");
                    break;
            }
        }
    }

    //创建激光
    public void CreateLaser()
    {
        // The laser sits under laserTR with an identity local pose, and the cast effect is removed
        // before the hurt event is sent.
        GameObject go = GameObject.Instantiate(laserPrefab, laserTR.transform.position, laserTR.transform.rotation) as GameObject;

        go.transform.parent = laserTR;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        Destroy(castSkillEffectObj);
        GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(1, true));
    }

    //投射
    private void ThrowStones()
    {
        attackPointData = bossGolzaAttackPointCtrl.GetAttackPointDataByAttackID(AttackID);
        destroyStoneNum = 0;
        stoneCtrls = new BossGolzaStoneCtrl[3];
        stoneNum = stoneCtrls.Length;
        // Stones start at the boss and get offsets with x of -2, 0 and 2, a random height between
        // stoneMinHeight and stoneMaxHeight, and z of 5.
        for (int i = 0; i < 3; i++)
        {
            GameObject stone = GameObject.Instantiate(StonePrefab, self.position, self.rotation) as GameObject;
            BossGolzaStoneCtrl stoneCtrl = stone.GetComponent<BossGolzaStoneCtrl>();
            stoneCtrl.Init(new Vector3(((float)i - 1) * 2f, Random.Range(stoneMinHeight, stoneMaxHeight), 5), OnStoneDestroy);
            stoneCtrls[i] = stoneCtrl;
        }
        isCastSkill = true;
        castSkillTime = 0;
        CastSkillTime = attackPointData.duration;
    }

    private void OnStoneDestroy()
    {
        destroyStoneNum++;
        // Once all three stones report, the attack ends early without waiting for the timer.
        if (destroyStoneNum == stoneNum)
        {
            stoneCtrls = null;
            OnAttackAnimEnd();
        }
    }

    private void UpdateStones()
    {
        if (isCastSkill)
        {
            castSkillTime += Time.deltaTime;
            if (castSkillTime > CastSkillTime)
            {
                // On timeout each remaining stone is sent at the player before the attack ends.
                for (int i = 0; i < stoneCtrls.Length; i++)
                {
                    if (stoneCtrls[i] != null)
                        stoneCtrls[i].AttackPlayer(1f);
                }
                stoneCtrls = null;
                OnAttackAnimEnd();
            }
        }
    }

    private void OnBossDead()
    {
        // Pausing stops Update, so no further state changes happen while the CG plays.
        Master.GameState = GameState.Pause;
        LevelCGCtrl cgCtrl = (Instantiate(FinishedCGPrefab) as GameObject).GetComponent<BossGolzaCGCtrl>();
        cgCtrl.Play(OnVictoryCGEnd);
    }

    private void OnVictoryCGEnd()
    {
        // Only in level mode does the game resume, the counter increase by 1 and the boss be
        // destroyed; otherwise the game stays paused.
        if (GameControl.Instance.isLevelMode)
        {
            Master.GameState = GameState.Running;
            GameDataManager.addVal(G_DataType.JIUXIAOTI, 1);
            GameObject.Destroy(gameObject);
        }

    }

    private void UpdateHealth()
    {
        if(health <=deadHealth)
        {
            OnBossDead();
            // Moving to 死亡 means UpdateHealth is not reached again, so OnBossDead runs once.
            stats = BossGolza002Stats.死亡;
        }
    }

    public void OnHurt(float damage)
    {
        // Damage is ignored after death and health never drops below 0.
        if (stats != BossGolza002Stats.死亡)
        {
            health -= damage;
            if (health <= 0)
            {
                health = 0;
            }
        }
    }

    private void PlayRoar()
    {
        // Only the animation plays; the state stays 移动 and the timer has already been reset.
        bossAnim.SetTrigger("RoarTrigger");
    }

    private void StartAttackPrepare()
    {
        AttackID = GetAttackIDByHealthPercent();
        // The stop distance matches the chosen attack, so CheckAttack fires at that range.
        stats = BossGolza002Stats.攻击准备;
        //设置停止位置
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

    private int GetAttackIDByHealthPercent()
    {
        // With HealthPercent {50, 20}, a percent of 60 picks index 0 and 30 picks index 1; at 10
        // no threshold is exceeded and index 0 is used.
        float percent = health / Health * 100;
        int percentId = 0;
        for (int i = 0; i < HealthPercent.Length; i++)
        {
            if (percent > HealthPercent[i])
            {
                percentId = i;
                break;
            }
        }
        string[] temp = AttackConfigs[percentId].Split(',');
        // Each comma-separated ID in the band's entry has the same chance of being picked.
        int r = int.Parse( temp[Random.Range(0, temp.Length)]);
        return r;
    }
}
