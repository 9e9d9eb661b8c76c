/*
 * Drives an NPC or pet helper that plays an entrance animation and then shoots at the nearest
 * enemy. SetPos and SetFireInfo supply the position and fire settings that Start and the shooting
 * code read. Start shakes the left or right camera and begins the pet or role entrance animation.
 * Update waits until the current animator state has played through, then advances ChuChangAniStep
 * and resumes the game and camera if paused. From then on it retargets and attacks each frame
 * while not paused, firing pooled Bullet objects, with optional special bullets described by
 * PetFireInfo.
 */
using UnityEngine;
using System.Collections;

public class NPCAutomAttackController : MonoBehaviour {

    // 人的动画控制器
    private PlayerModelController playerModelCtrl;
    // 人的动画组件
    private AnimatorControl aniCtrl;

    private Transform target;

    /// <summary>
    /// 0 before Start, 1 during the entrance animation, 2 after it, 3 once the paused game has been
    /// resumed.
    /// </summary>
    private int ChuChangAniStep = 0;

    private const float STARTTURNSPEED = 3f;

    private NPCAutomPos pos;

    //宠物动画控制器
    private PetModelController petModelCtrl;

    void Awake()
    {
        playerModelCtrl = gameObject.GetComponent<PlayerModelController>();
        aniCtrl = gameObject.GetComponent<AnimatorControl>();

        ChuChangAniStep = 0;

        petModelCtrl = gameObject.GetComponent<PetModelController>();
    }

    public void SetPos(NPCAutomPos p,int petid =-1)
    {
        pos = p;
        petId = petid;
    }

    private PetFireInfo petFireInfo;

    public void SetFireInfo(PetFireInfo info)
    {
        petFireInfo = info;
    }

    void Start()
    {
        shoottime = 0;
        firepoint = new Vector3(0, 1, 0);
        ChuChangAniStep = 1;
        turnSpeed = 3;
        if (pos == NPCAutomPos.Pet)
        {
            Invoke("ShakeLeftCamera", 0.2f);
            StartCoroutine("ShowPetAni");
        }
        else
        {
            Invoke("ShakeRightCamera", 0.2f);
            aniCtrl.animator.SetTrigger("CGStartSelectRole_2");
        }
    }

    IEnumerator ShowPetAni()
    {
        aniCtrl.animator.SetInteger("PetID", petId);
        aniCtrl.animator.SetInteger("Run_Ani_Id", 2);
        // Waits one frame so PetID holds the pet id for a single frame before being set back to
        // -1.
        yield return 1;
        aniCtrl.animator.SetInteger("PetID", -1);
    }

    void ShakeLeftCamera()
    {
        iTween.ShakePosition(NPCAutomManager.instance.LeftCamera.gameObject, new Vector3(0.3f, 0.3f, 0f), 0.5f);
    }

    void ShakeRightCamera()
    {
        iTween.ShakePosition(NPCAutomManager.instance.RightCamera.gameObject, new Vector3(0.3f, 0.3f, 0f), 0.5f);
    }

    void Update()
    {
        // normalizedTime above 1 means the current state on layer 0 has played through at least
        // once; nothing happens before that.
        if (aniCtrl.animator.GetCurrentAnimatorStateInfo(0).normalizedTime >1)
        {
            if (ChuChangAniStep == 1)
            {
                if (pos == NPCAutomPos.Role)
                    aniCtrl.animator.SetTrigger("StandAttackTrigger");

                ChuChangAniStep = 2;
            }
            else
            {
                if(ChuChangAniStep == 2 && Master.GameState == GameState.Pause)
                {
                    // Runs only in step 2 while paused, and moving to step 3 keeps it from running
                    // again.
                    Master.SetState(Master.preGameState);
                    NPCAutomManager.instance.ResetCamera();
                    ChuChangAniStep = 3;
                }

                if (Master.GameState != GameState.Pause)
                {
                    SearchEnemy();
                    Attack();
                }
            }
        }
    }

    //射击CD
    float attackCD = 0.1f;
    // 计时器
    float shoottime = 0;
    //发射点位置
    Vector3 firepoint = new Vector3(0, 1, 0);

    float turnSpeed = 3;
    float turnAccSpeed = 2;

    int bullectIndex = 0;

    void Attack()
    {
        if (target == null)
            return;
        //旋转朝向目标
        TurnTo(target);
        //更新计时器
        shoottime += Time.deltaTime;
        // With attackCD 0.1 a shot fires on the first frame where the summed time exceeds 0.1 s,
        // then the timer restarts at zero.
        if (shoottime > attackCD)
        {
            shoottime = 0.0f;
            // 创建子弹
            CreateBullet();
        }
    }

    Quaternion tempQ;

    void TurnTo(Transform target)
    {
        tempQ = Quaternion.LookRotation(target.position - gameObject.transform.position);

        // The difference is signed, so any negative value also resets turnSpeed to 3; otherwise it
        // grows by turnAccSpeed each frame, reaching 13 after five frames, so long turns speed up.
        if (tempQ.eulerAngles.y - gameObject.transform.rotation.eulerAngles.y < 0.03f)
        {
            turnSpeed = 3;
        }
        else
        {
            turnSpeed += turnAccSpeed;
        }

        // Only the yaw of the look rotation is applied, so the NPC stays upright.
        gameObject.transform.rotation = Quaternion.Slerp(
                                        gameObject.transform.rotation,
                                        Quaternion.Euler(0.0f, tempQ.eulerAngles.y, 0.0f),
                                        Time.deltaTime * turnSpeed);
    }

    GameObject bulletObj;

    // 创建子弹的方法
    void CreateBullet()
    {
        bullectIndex++;

        if (petFireInfo != null)
        {
            // Every specialSnap-th shot is special.
            if (bullectIndex % petFireInfo.specialSnap == 0)
            {
                CreateSpecialBullect();
                if (petFireInfo.createBothBullect)
                {
                    CreateNormalBullect();
                }
            }
            else
            {
                // After a special shot the next specialkillNormal shots fire nothing: with
                // specialSnap 10 and specialkillNormal 2, shot 10 is special, 11 and 12 are
                // skipped and 13 to 19 are normal. With 0 every non-special shot is normal.
                if (bullectIndex % petFireInfo.specialSnap >petFireInfo.specialkillNormal)
                {
                    CreateNormalBullect();
                }
            }
        }
        else
        {
            CreateNormalBullect();
        }
    }

    void CreateNormalBullect()
    {
        // petId 2 fires PetFireInfo's prefab as its normal bullet; any other id uses
        // NPCAutomManager's petBullects.
        if(petId == 2)
        {
            bulletObj = SpawnManager.Instance.GetSpawnObjectByPrefab(petFireInfo.bullectPrefab);
        }else
        {
            bulletObj = SpawnManager.Instance.GetSpawnObjectByPrefab(NPCAutomManager.instance.petBullects);
        }
        bulletObj.SetActive(true);
        // Shares the NPC's parent and sits at firepoint in that parent's local space, then moves
        // one unit along its own forward direction.
        bulletObj.transform.parent = gameObject.transform.parent;
        bulletObj.transform.localPosition = firepoint;
        bulletObj.transform.rotation = gameObject.transform.rotation;
        bulletObj.transform.Translate(bulletObj.transform.forward, Space.World);

        NGUITools.SetLayer(bulletObj, 0);

        Bullet bscript = bulletObj.GetComponent<Bullet>();
        // 指定子弹出生点
        bscript.Init(target.transform.position, 0);
        // 指定目标
        bscript.SetTarget(target.transform);
        bscript.bFrom = BulletFrom.NPC;
        bscript.damage = 30;
    }

    void CreateSpecialBullect()
    {
        GameObject prefabObj = petFireInfo.bullectPrefab;
        // One bullet per configured point, at that point's world position and rotation, with
        // damage from PetFireInfo instead of the fixed 30.
        foreach (Transform pos in petFireInfo.points)
        {
            bulletObj = SpawnManager.Instance.GetSpawnObjectByPrefab(prefabObj);
            bulletObj.SetActive(true);
            bulletObj.transform.parent = gameObject.transform.parent;
            bulletObj.transform.position = pos.position;
            bulletObj.transform.rotation = pos.rotation;

            NGUITools.SetLayer(bulletObj, 0);

            Bullet bscript = bulletObj.GetComponent<Bullet>();
            // 指定子弹出生点
            bscript.Init(target.transform.position, 0);
            // 指定目标
            bscript.SetTarget(target.transform);
            bscript.bFrom = BulletFrom.NPC;
            bscript.damage = petFireInfo.demage;
        }
    }

    //获取目标的方法
    void SearchEnemy()
    {
        // The target is replaced every frame with the player's nearest enemy; when that is null,
        // Attack does nothing.
        target = null;
        //计算出距离角色最近的坦克
        Transform nearest = PlayerControl.Instance.GetNearestEnemyPositon();
        target = nearest;
    }

    /// <summary>
    /// Set by SetPos; -1 when no pet id is given.
    /// </summary>
    private int petId = -1;
}

/// <summary>
/// Inspector settings for a pet's special bullets, read by CreateBullet, CreateNormalBullect and
/// CreateSpecialBullect.
/// </summary>
[System.Serializable]
public class PetFireInfo
{
    [UniName("特殊子弹预制体")]
    public GameObject bullectPrefab;

    [UniName("是否让特殊子弹和普通子弹同时存在")]
    public bool createBothBullect;

    [UniName("宠物助战特殊子弹射击点")]
    public Transform[] points;

    [UniName("特殊子弹隔几发出现一次")]
    public int specialSnap =10;

    [UniName("特殊子弹伤害")]

    public int demage = 30;

    [UniName("特殊子弹出现时后面几个普通子弹不出现")]
    public int specialkillNormal = 0;
}
