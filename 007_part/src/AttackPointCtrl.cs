/*
 * Attack point with health: OnHurt subtracts damage, and the hit that takes health to zero or
 * below calls the destroy callback and destroys the object.
 */
using UnityEngine;

/// <summary>
/// Boss身上的攻击点：被玩家打掉血量后破坏并通知Boss
/// </summary>
public class AttackPointCtrl : MonoBehaviour
{
    public delegate void OnAttackPointDestroy();

    private OnAttackPointDestroy onDestroy;
    public float health;

    public void Init(OnAttackPointDestroy onDestroy, float health)
    {
        this.onDestroy = onDestroy;
        this.health = health;
    }

    public void OnHurt(float damage)
    {
        // Hits after health has run out are ignored, so the callback fires once even though
        // Destroy only takes effect later.
        if (health <= 0)
            return;
        health -= damage;
        if (health <= 0)
        {
            if (onDestroy != null)
                onDestroy();
            Destroy(gameObject);
        }
    }
}
