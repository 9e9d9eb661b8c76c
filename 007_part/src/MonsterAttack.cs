/*
 * Runs a monster's attack on each UpdateAttack call, timed by shootTimer, which gains shootRate
 * per second and fires once it passes 1. Melee attacks play the attack clip and deal damage once
 * the clip passes attackFrame; ranged attacks spawn a bullet aimed at the player. A melee monster
 * whose target is out of range when the timer fires is reported dead and removed instead.
 */
using UnityEngine;

public class MonsterAttack : MonoBehaviour {
    public Animation monsterAnim;

    public AnimationClip attackAnim;
    public AnimationClip idleAnim;

    public float shootRate = 1;
    public float damage = 1;

    public float attackFrame = 0.3f;
    private float shootCD = 1;

    private bool startAttack = false;

    public GameObject bulletPrefab;
    public GameObject fireParticle;

    public MonsterAttakType attackType;

    public float fireDistance;

    private float shootTimer;

    private Transform playerTrans;

    private MonsterControl monsterCtrl;

    private Transform self;

    private void Awake() {
        self = transform;
    }

    private void OnEnable() {
        // Starting at 1 means that, with a positive shootRate, the first UpdateAttack after
        // enabling already passes the threshold, so the first attack comes at once.
        shootTimer = 1;
        monsterCtrl = GetComponent<MonsterControl>();
    }

    public void UpdateAttack() {
        switch (attackType) {
            case MonsterAttakType.近战:
                // shootRate 2 fills the timer in half a second; subtracting 1 rather than
                // resetting keeps the leftover for the next attack.
                shootTimer += Time.deltaTime * shootRate;
                if (shootTimer > 1) {
                    if (monsterCtrl.InAttackArea()) {
                        startAttack = true;
                        PlayAttackAnim();
                        shootTimer--;
                    }
                    else {
                        RecycleMonster();
                    }
                }
                // startAttack limits damage to one hit per swing, dealt when the clip is 30%
                // through with the default attackFrame.
                if (startAttack && monsterAnim[attackAnim.name].normalizedTime > attackFrame) {
                    startAttack = false;
                    if (damage > 0) {
                        DoAttack();
                    }
                }
                break;
            case MonsterAttakType.远程:
                shootTimer += Time.deltaTime * shootRate;
                if (shootTimer > 1) {
                    CreateBullet();
                    shootTimer--;
                }
                break;
        }
    }

    private void CreateBullet() {
        if (fireParticle != null) {
            GameObject fire = (GameObject)Instantiate(fireParticle, self.position, self.rotation);
            fire.transform.parent = transform;
            Destroy(fire, 0.3f);
        }
        if (playerTrans == null) playerTrans = PlayerControl.Instance.transform;

        Instantiate(bulletPrefab,self.position,Quaternion.LookRotation(playerTrans.position - self.position));
    }

    private void PlayAttackAnim() {
        monsterAnim.Play(attackAnim.name);
        // The idle clip is queued to start after the attack clip ends.
        monsterAnim.PlayQueued(idleAnim.name);
    }

    private void DoAttack() {
        // Against the player, a shield blocks the hit and an active defense tower takes it
        // instead; other targets receive OnHurt through SendMessage.
        if (monsterCtrl.targetTrans == PlayerControl.Instance.trans)
        {
            if(PlayerControl.Instance.attackCtrl.isShield)return;

            DefenseTowerCtrl tower = PlayerControl.Instance.attackCtrl.defenseTowerCtrl;
            if(tower != null && tower.IsActive){
                tower.OnHurt(damage);
            }else{
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(damage, true));
            }
        }else
		    monsterCtrl.targetTrans.SendMessage("OnHurt", damage, SendMessageOptions.DontRequireReceiver);
    }

    private void RecycleMonster() {
        GameEventDispatcher.dispatcherEvent(this, new MonsterDieEvent(monsterCtrl));
        MonsterManager.Instance.RemoveMonsterOutGround(self);
    }
}
