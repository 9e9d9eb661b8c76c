/*
 * Tower with health that deactivates its object once damage brings health to zero or below.
 */
using UnityEngine;

/// <summary>
/// 防御塔：激活时替玩家承受怪物的攻击，血量耗尽后失效
/// </summary>
public class DefenseTowerCtrl : MonoBehaviour
{
    public float health = 10f;
    public float Health
    {
        get { return health; }
        set { health = value; }
    }
    public bool IsActive
    {
        // A tower that is inactive in the hierarchy, or out of health, both count as not active.
        get { return gameObject.activeInHierarchy && health > 0f; }
    }

    public void OnHurt(float damage)
    {
        health -= damage;
        // Deactivation hides the tower, so IsActive turns false.
        if (health <= 0f)
            gameObject.SetActive(false);
    }
}
