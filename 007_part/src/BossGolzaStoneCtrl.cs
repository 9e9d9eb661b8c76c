/*
 * Controls a stone thrown by the boss. It flies to a slot beside the player, defined by offset
 * along the player's right, up and forward axes, then holds that slot as the player moves while
 * showing its attack-point cross. AttackPlayer launches it at a point 2 units above the player,
 * where it dispatches a hurt event and destroys itself. If its health runs out first, it calls
 * back the boss and spawns an explosion. The model spins every frame in every state.
 */
using UnityEngine;


public class BossGolzaStoneCtrl : MonoBehaviour
{
    public float speed;
    public float Health = 5f;
    public float rotSpeed = 1f;
    public float InAirTime = 3f;
    public float damage = 1f;

    public Transform stoneTrans;
    public Transform apCross;
    public GameObject exploreEffect;

    public Vector3 offset;

    [HideInInspector]
    public Transform playerTrans;

    public delegate void OnDestroy();
    OnDestroy callBack;

    StoneStats stats;

    float flyTime;

    Transform self;
    Vector3 target;

    private Vector3 moveDir;
    private float totalDamage;//总共伤害

    private enum StoneStats
    {
        移动到屏幕,
        相对玩家静止,
        攻击玩家,
    }
    public void OnEnable()
    {
        playerTrans = PlayerControl.Instance.transform;
        self = transform;
        stats = StoneStats.移动到屏幕;
        apCross.gameObject.SetActive(false);
    }

    public void Init(Vector3 offset, OnDestroy callback)
    {
        this.offset = offset;
        callBack = callback;
    }

    public void Update()
    {
        switch (stats)
        {
            case StoneStats.移动到屏幕:
                MoveToScreen();
                break;
            case StoneStats.相对玩家静止:
                UpdatePositionByPlayerTrans();
                break;
            case StoneStats.攻击玩家:
                MoveToPlayer();
                break;
        }

        // The spin is applied to the child model, so it does not affect the movement of the root
        // transform.
        stoneTrans.RotateAround(Vector3.right, rotSpeed * Time.deltaTime);
    }

    //前往屏幕
    void MoveToScreen()
    {
        target = playerTrans.position + playerTrans.right * offset.x + playerTrans.forward * offset.z + playerTrans.up * offset.y;
        moveDir = ((target - self.position).normalized * speed) * Time.deltaTime;

        // When this frame's step would pass the slot, the step is shortened to land exactly on it,
        // and the stone becomes shootable by showing its cross.
        if (moveDir.sqrMagnitude > (target - self.position).sqrMagnitude)
        {
            stats = StoneStats.相对玩家静止;
            flyTime = 0;

            moveDir = (target - self.position);
            apCross.gameObject.SetActive(true);
        }
        self.Translate(moveDir, Space.Self);
    }

    //相对于玩家静止（在玩家上方）
    void UpdatePositionByPlayerTrans()
    {
        // Places the stone directly on the slot each frame, so it keeps its place relative to the
        // player.
        self.position = playerTrans.position + playerTrans.right * offset.x + playerTrans.forward * offset.z + playerTrans.up * offset.y;
    }

    //攻击角色
    void MoveToPlayer()
    {
        target = playerTrans.position + playerTrans.up * 2;
        moveDir = ((target - self.position).normalized * speed) * Time.deltaTime;

        // On arrival the damage event is sent and the stone is destroyed without the callback,
        // because the boss has already ended the throw.
        if (moveDir.sqrMagnitude > (target - self.position).sqrMagnitude)
        {
            GameEventDispatcher.dispatcherEvent(this, new CharacterGetHurtEvent(totalDamage, true));
            Destroy(gameObject);
        }
        else
        {
            self.Translate(moveDir, Space.Self);
        }
    }

    //被攻击
    private void OnHurt(float damage)
    {
        // Guarded so that only the first hit that brings health to zero or below notifies the boss
        // and explodes.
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

    public void AttackPlayer(float num)
    {
        // Hides the cross so the stone can no longer be shot once it is launched.
        totalDamage = num * damage;
        stats = StoneStats.攻击玩家;
        apCross.gameObject.SetActive(false);
    }
}
