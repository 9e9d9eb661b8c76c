/*
 * Moves a projectile each frame as either a straight shot or a homing missile, chosen by type, and
 * applies damage to whatever it reaches. Awake captures the base speeds and the layer mask to hit,
 * OnEnable resets per-shot state so pooled objects can be reused, and Init sets the travel
 * direction. LineMove raycasts ahead and sends OnHurt upward from the hit transform. FollowTarget
 * idles, then steers toward target. Spent bullets go back to SpawnManager's pool when one exists
 * and are destroyed otherwise.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	[HideInInspector]
	public Transform self;

    public BulletType type;

    /// <summary>
    /// Bit mask for the raycast, set in Awake from owner; with any other owner it stays zero and
    /// the raycast matches no layer.
    /// </summary>
    private  int enemyLayer;

    public BulletOwner owner;
    public Transform target;

    /// <summary>
    /// Direction captured in Init; LineMove always travels along it, even if the object's rotation
    /// changes afterwards.
    /// </summary>
    private Vector3 moveDirect;

    
	
	public float speed=50f;
	public float damage=1f;
    public GameObject exploreEffect;
	public float range=30f;

    [UniName("加速度")]
    public float acceleration = 0;

    [UniName("触发距离")]
    public float hurtDistance = 1;

    [UniName("速度随机范围")]
    public float speedRandom = 0;

    [UniName("转向速度随机范围")]
    public float turnSpeedRandom = 0;

    /// <summary>
    /// 导弹待机时间
    /// </summary>
    [UniName("导弹待机时间")]
    public float idleTime = 0;

    /// <summary>
    /// 导弹待机时的速度
    /// </summary>
    [UniName("导弹待机速度")]
    public float idleSpeed = 0;

    [UniName("导弹伤害类型")]
    public BulletDemageType demageType=BulletDemageType.爆炸;

    //炸弹拐弯偏移
    public float _skewing = 0;

    /// <summary>
    /// 基础转向速度
    /// </summary>
    public float turnSpeed=1;

    /// <summary>
    /// 追踪导弹 转向加速度
    /// </summary>
    public float turnacceleration=30;

    public float lifeTime = 0;

    public GameObject[] bulletModels;

    Vector3 startPos;

    /// <summary>
    /// Inspector speeds saved in Awake so OnEnable can re-randomize from them instead of
    /// compounding earlier random or accelerated values.
    /// </summary>
    float baseSpeed;
    float baseTurnSpeed;
    /// <summary>
    /// Last transform damaged, so a bullet that passes through does not hit the same object on
    /// every frame.
    /// </summary>
    Transform lastHitTarget;




	RaycastHit hitInfo;



    [HideInInspector]
    public BulletFrom bFrom = BulletFrom.Hero;

    public float ignoreDis = 5;

    public float rayDis = 2;

    /// <summary>
    /// Bullets on the UI layer are destroyed when disabled instead of being kept for reuse.
    /// </summary>
    void OnDisable()
    {
        if (gameObject.layer == LayerMask.NameToLayer("UI"))
        {
            Destroy(gameObject);
        }
    }

    void Awake()
    {

        self = transform;
        baseSpeed = speed;
        baseTurnSpeed = turnSpeed;

        switch (owner)
        {
            case BulletOwner.玩家:
                enemyLayer = 1 << LayerMask.NameToLayer("Obstacle");
                break;
            case BulletOwner.怪物:
                enemyLayer = 1 << LayerMask.NameToLayer("Player");
                break;
            default:
                break;
        }


    }

    float moveDis;
    [HideInInspector]
    public Vector3 targetPos;

    /// <summary>
    /// The yaw offset is added before moveDirect is read, so an offset of 10 sends a straight shot
    /// 10 degrees to the right of the current facing.
    /// </summary>
    public void Init(Vector3 targetPos,float offset=0)
    {
        moveDis = 0;

        this.targetPos = targetPos;
        startPos = self.position;

        self.localEulerAngles = new Vector3(self.localEulerAngles.x, self.localEulerAngles.y + offset, self.localEulerAngles.z);

        moveDirect = self.forward;
    }

    /// <summary>
    /// Example: speed 50 and speedRandom 10 give a speed from 50 to 60 for this shot.
    /// </summary>
    void OnEnable()
    {

        moveDis = 0;

        lifeTime = 0;
        lastHitTarget = null;

        speed = baseSpeed + Random.Range(0, speedRandom);
        turnSpeed = baseTurnSpeed + Random.Range(0, turnSpeedRandom);
    }

    public void Update()
    {
        // Types other than these two do not move.
        switch (type)
        {
            case BulletType.直线:
                LineMove();
                break;
            case BulletType.跟踪导弹:
                FollowTarget();
                break;
        }
    }

    bool isCrit;

    private void LineMove()
    {
        //根据自身的距离
        moveDis += speed * Time.deltaTime;

        // Distance is accumulated from speed, so with speed 50 and range 30 the bullet is recycled
        // after about 0.6 seconds.
        if (moveDis > range)
        {
            if (SpawnManager.Instance == null)
            {
                Destroy(gameObject);
            }
            else
            SpawnManager.Instance.AddObjectToPool(gameObject);
        }
        else
        {
            self.Translate(moveDirect * speed * Time.deltaTime, Space.World);
            // The ray starts 2 units behind the bullet and is rayDis + 2 long, so it covers from 2
            // behind to rayDis ahead and catches targets that a fast frame step would skip past.
            if (Physics.Raycast(self.position - self.forward * 2, self.forward, out hitInfo, rayDis + 2f, enemyLayer) && hitInfo.transform != lastHitTarget)
            {
                lastHitTarget = hitInfo.transform;
                // With attributes on, non-NPC shots take damage and isCrit from the player;
                // otherwise the inspector damage and the previous isCrit are kept.
                if (PlayerControl.Instance.isUseAttribute)
                {
                    if (bFrom != BulletFrom.NPC)
                        damage = PlayerControl.Instance.playerAttribute.GetAttackDamage(ref isCrit);
                }

                // DontRequireReceiver means a hit object with no OnHurt handler raises no error.
                hitInfo.transform.SendMessageUpwards("OnHurt", damage, SendMessageOptions.DontRequireReceiver);

                if (LTUIInterface.instance != null)
                {
                    if (bFrom != BulletFrom.NPC)
                        LTUIInterface.instance.ShowBulletDamage((int)damage, hitInfo.point, isCrit, null);
                }
                
                //生成爆炸特效
                GameObject g = GameObject.Instantiate(exploreEffect, hitInfo.point, hitInfo.transform.rotation) as GameObject;
                Destroy(g, 0.6f);
                // Only the 爆炸 damage type ends on the first hit; other types keep flying and can
                // hit further objects until range runs out.
                if (demageType == BulletDemageType.爆炸)
                {
                    if (SpawnManager.Instance == null)
                        Destroy(gameObject);
                    else
                        SpawnManager.Instance.AddObjectToPool(gameObject);
                }
            }
        }
    }

    public void SetTarget(Transform trans)
    {
        target = trans;
    }


    private void FollowTarget()
    {
        lifeTime += Time.deltaTime;


        // For the first idleTime seconds the missile drifts forward at idleSpeed without steering.
        if (lifeTime <= idleTime)
        {
            self.Translate(self.forward * idleSpeed * Time.deltaTime, Space.World);
        }
        else
        {
            if (target != null)
            {
                  
                    // Turn rate and speed both keep growing for as long as a target exists, so a
                    // late missile turns tighter and flies faster.
                    turnSpeed += Time.deltaTime * turnacceleration;
                    //速度随着时间渐渐增加
                    speed += Time.deltaTime * acceleration;

                    Quaternion enemyTargetRotation = Quaternion.LookRotation(new Vector3(target.position.x + _skewing, target.position.y, target.position.z) - self.position);
                    // Only the yaw toward the target is used, so the missile stays level; _skewing
                    // shifts the aim point along world X.
                    self.rotation = Quaternion.Slerp(self.rotation, Quaternion.Euler(0, enemyTargetRotation.eulerAngles.y, 0), Time.deltaTime * turnSpeed);

                    self.position += self.forward * Time.deltaTime * speed;

                    // Squared distance is compared directly, so a hurtDistance of 4 triggers
                    // within 2 units.
                    if ((target.position - self.position).sqrMagnitude < hurtDistance)
                    {
                        target.SendMessageUpwards("OnHurt", damage, SendMessageOptions.DontRequireReceiver);
                        GameObject.Instantiate(exploreEffect, target.position, target.rotation);
                        // Homing hits are destroyed outright rather than returned to the pool.
                        Destroy(gameObject);
                    }
               
            }
            else
            {

                // Without a target it flies straight along the direction set in Init, with range
                // counted from the first such frame.
                LineMove();
            }
        }

      
    }
}
