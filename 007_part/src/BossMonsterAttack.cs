/*
 * Drives a boss monster's attacks each time UpdateAttack is called. A timer grows by
 * Time.deltaTime times shootRate and acts once it passes 1, so shootRate is attacks per second. In
 * the 近战 case the animator trigger starts the attack, and damage lands later, partway into the
 * "Attack"-tagged state. In the 远程 case each tick spawns a bullet aimed at the player.
 */
using UnityEngine;

public class BossMonsterAttack : MonoBehaviour
{
    public float shootRate = 1f;			//出手频率
    public float damage = 1f;				//一击伤害
    public float attackFrame = 0.3f;		//一击出击的帧
    private float shootCD = 1f;				//公差
    public Animation monsterAnim;
    public Animator bossAnimator;
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public GameObject bulletPrefab;
    public GameObject fireParticle;
    public MonsterAttakType attackType;		//攻击类型
    public float fireDistance;
    private float shootTimer;				//公差
    private Transform playerTrans;			//角色Transform
    private BossMonsterControl monsterCtrl;	//控制组件
    private Transform self;			//monster变换
    /// <summary>
    /// Set when an attack is triggered and cleared when its damage is applied, so each triggered
    /// attack hits at most once.
    /// </summary>
    bool startAttack = false;
    void Awake()
    {
        self = transform;
    }
    void OnEnable()
    {
        // Starting at 1 lets the first frame after enabling push the timer past 1, so the first
        // attack comes almost at once.
        shootTimer = 1f;
        monsterCtrl = GetComponent<BossMonsterControl>();
    }

    /// <summary>
    /// 更新攻击
    /// </summary>
    public void UpdateAttack()
    {
        switch (attackType)
        {
            case (MonsterAttakType.近战):
                // With shootRate 2 and a 0.02-second frame, the timer grows by 0.04 per frame and
                // reaches 1 after about 25 frames.
                shootTimer = shootTimer + Time.deltaTime * shootRate;
                if (shootTimer > 1)
                {
                    if (monsterCtrl.InAttackArea())
                    {
                        startAttack = true;
                        PlayAttackAnim();
                        // Subtracting 1 keeps the overshoot, so 1.03 becomes 0.03, and the average
                        // rate does not drift with frame time.
                        shootTimer = shootTimer - 1;
                    }
                    else
                    {
                        // If the timer is ready but the target is out of the attack area, the
                        // monster is handed back to the manager.
                        RecycleMonster();
                    }
                }
                AnimatorStateInfo info = bossAnimator.GetCurrentAnimatorStateInfo(0);
                // attackFrame 0.3 applies the hit 30% of the way into the attack animation.
                if (startAttack && info.IsTag("Attack") && info.normalizedTime > attackFrame)
                {
                    startAttack = false;
                    if (damage > 0)
                    {
                        DoAttack();
                    }
                }
                break;
            case (MonsterAttakType.远程):
                shootTimer = shootTimer + Time.deltaTime * shootRate;
                if (shootTimer > 1)
                {
                    CreateBullet();
                    shootTimer = shootTimer - 1;
                }
                break;
        }
    }

    /// <summary>
    /// 创建子弹
    /// </summary>
    void CreateBullet()
    {
        if (fireParticle != null)
        {
            GameObject particle = (GameObject)Instantiate(fireParticle, self.position, self.rotation);
            particle.transform.parent = transform;
            Destroy(particle, 0.3f);
        }
        // The player's transform is looked up on the first shot and cached for later ones.
        if (playerTrans == null)
            playerTrans = PlayerControl.Instance.transform;
        Instantiate(bulletPrefab, self.position, Quaternion.LookRotation(playerTrans.position - self.position));
    }
    /// <summary>
    /// 播放攻击动画
    /// </summary>
    void PlayAttackAnim()
    {
        bossAnimator.SetTrigger("AttackAnimTrigger");
    }
    /// <summary>
    /// 执行攻击
    /// </summary>
    void DoAttack()
    {
        // Hits on the player go through the shield check and then the tower. Any other target gets
        // OnHurt by SendMessage, which is ignored if nothing handles it.
        if (monsterCtrl.targetTrans == PlayerControl.Instance.trans)
        {
            if (PlayerControl.Instance.attackCtrl.isShield)//如果人物能量盾激活,不受伤
            {
                return;
            }
            DefenseTowerCtrl tower = PlayerControl.Instance.attackCtrl.defenseTowerCtrl;
            if (tower != null && tower.IsActive)
            {
                tower.OnHurt(damage);
            }
            else
            {
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(damage, true));
            }
        }
        else
            monsterCtrl.targetTrans.SendMessage("OnHurt", damage, SendMessageOptions.DontRequireReceiver);//对靠近的GameObject发送伤害
    }

    /// <summary>
    /// 回收怪物
    /// </summary>
    void RecycleMonster()
    {
        MonsterManager.Instance.RemoveMonsterOutGround(self);
    }

   
}
