/*
 * Controls a monster summoned by the boss. It flies from the boss to a slot defined by offset
 * along the player's right, up and forward axes, then rides along with the player while showing
 * its attack-point cross. AttackPlayer sends it toward the player, and on arrival it dispatches a
 * hurt event and destroys itself; if the player shoots it down first, it reports through the Init
 * callback. Init is called right after Instantiate, after OnEnable has run, so offset and the
 * callback are set before the first Update.
 */
using UnityEngine;


public class BossGolzaMonsterCtrl : MonoBehaviour
{
    public float speed;
    public float Health = 5f;
    public float damage = 1f;

    public Transform monsterTrans;
    public Transform apCross;
    public GameObject exploreEffect;

    public Vector3 offset;

    public Animation modelAni;
    public AnimationClip moveAni;
    public AnimationClip attackAni;

    public GMonsterCtrl stats;

    [HideInInspector]
    public Transform playerTrans;

    /// <summary>
    /// Callback type used to tell the boss this monster was destroyed by damage.
    /// </summary>
    public delegate void OnDestroy();
    OnDestroy callBack;

    float flyTime;

    Transform self;
    Vector3 target;

    private Vector3 moveDir;
    private bool isPlayAni = false;
    /// <summary>
    /// Damage carried to the player, fixed when AttackPlayer is called.
    /// </summary>
    private float totalDamage;//总共伤害

    public enum GMonsterCtrl
    {
        接近玩家,
        相对玩家静止,
        攻击,
    }
    public void OnEnable()
    {
        playerTrans = PlayerControl.Instance.transform;
        self = transform;
        stats = GMonsterCtrl.接近玩家;
        apCross.gameObject.SetActive(false);
        isPlayAni = false;
        modelAni.Play(moveAni.name);
    }

    public void Init(Vector3 offset, OnDestroy callback)
    {
        this.offset = offset;
        callBack = callback;
    }

    private void Update()
    {
        switch (stats)
        {
            case GMonsterCtrl.接近玩家:
                MoveToNearPos();
                break;
            case GMonsterCtrl.相对玩家静止:
                KeepNearPosition();
                break;
            case GMonsterCtrl.攻击:
                MoveToPlayer();
                break;
        }
    }

    void MoveToNearPos()
    {
        // The target moves with the player, so it is recomputed every frame.
        target = playerTrans.position + playerTrans.right * offset.x + playerTrans.forward * offset.z + playerTrans.up * offset.y;
        moveDir = ((target - self.position).normalized * speed) * Time.deltaTime;

        // If this frame's step would overshoot, it is cut to the remaining distance, the monster
        // switches to following the player, and its cross appears so it can be shot.
        if (moveDir.sqrMagnitude > (target - self.position).sqrMagnitude)
        {
            stats = GMonsterCtrl.相对玩家静止;
            flyTime = 0;
            moveDir = (target - self.position);
            apCross.gameObject.SetActive(true);
        }

        self.Translate(moveDir, Space.Self);
    }

    //攻击
    void MoveToPlayer()
    {
        // Aims 2 units above the player's position.
        target = playerTrans.position + playerTrans.up * 2;
        moveDir = ((target - self.position).normalized * speed) * Time.deltaTime;

        if (moveDir.sqrMagnitude > (target - self.position).sqrMagnitude)
        {
            // Reaching the player deals the damage and destroys the monster without calling the
            // callback; by then the boss has already ended the attack.
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(totalDamage, true));
            Destroy(gameObject);
        }
        else
        {
            self.Translate(moveDir, Space.Self);
        }
    }

    public void AttackPlayer(float num)
    {
        // num scales the base damage; the boss passes 1, so totalDamage equals damage.
        totalDamage = num * damage;
        stats = GMonsterCtrl.攻击;
        apCross.gameObject.SetActive(false);
        modelAni.Play(attackAni.name);
    }


    void KeepNearPosition()
    {
        self.position = playerTrans.position + playerTrans.right * offset.x + playerTrans.forward * offset.z + playerTrans.up * offset.y;
    }

    //被攻击
    private void OnHurt(float damage)
    {
        // The Health > 0 guard makes the callback and explosion fire once, even if more hits
        // arrive before the object is destroyed.
        if (Health > 0)
        {
            Health -= damage;
            if (Health <= 0)
            {
                if (callBack != null)
                    callBack();
                //产生爆炸效果
                if (exploreEffect != null)
                    Instantiate(exploreEffect, self.position, self.rotation);

                Destroy(gameObject);
            }
        }
    }

}
