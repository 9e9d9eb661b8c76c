/*
 * Applies the chosen role's level bonuses at start and computes per-attack damage with a chance to
 * crit.
 */
using UnityEngine;

/// <summary>
/// 玩家本局属性：所选角色等级的金币、分数、道具加成，攻击力
/// </summary>
public class PlayerAttribute : MonoBehaviour
{
    public float attackDamage = 1f;         //每级的攻击力
    public float critRate = 0.1f;           //暴击率
    public float critMultiple = 2f;         //暴击倍数

    public void Init()
    {
        PlayerControl player = PlayerControl.Instance;
        player.currentSpeed = player.startSpeed;
        int roleId = GameDataManager.getCurrentRoleId();
        int level = RoleManager.instance.GetRoleLevel(roleId);
        // At level 0 the add rates are left as they are.
        if (level > 0)
        {
            RoleLevelAttr attr = RoleManager.instance.getRoleLevelAttr(roleId, level);
            GameDataManager.setVal(G_DataType.Coin_Add_Rate, attr.addCoinRate);
            GameDataManager.setVal(G_DataType.Score_Add_Rate, attr.addScoreRate);
            GameDataManager.setVal(G_DataType.Prop_Add_Rate, attr.addPropRate);
        }
    }

    /// <summary>
    /// 一次攻击的伤害：角色等级乘攻击力，可能暴击
    /// </summary>
    public float GetAttackDamage(ref bool isCrit)
    {
        int level = LTUIInterface.instance != null ? LTUIInterface.instance.GetRoleLevel(GameDataManager.getCurrentRoleId()) : 1;
        // Example: level 3 with attackDamage 1 gives 3, or 6 on a crit; a level below 1 counts as
        // 1.
        float damage = Mathf.Max(1, level) * attackDamage;
        // Random.value lies in [0,1], so a critRate of 0.1 crits about one attack in ten.
        isCrit = Random.value < critRate;
        return isCrit ? damage * critMultiple : damage;
    }
}
