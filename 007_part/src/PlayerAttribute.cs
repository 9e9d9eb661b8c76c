using UnityEngine;

/// <summary>
/// 玩家本局属性：按所选角色的等级决定血量和速度
/// </summary>
public class PlayerAttribute : MonoBehaviour
{
    public float speedPerLevel = 0.5f;      //每级增加的速度
    public float attackDamage = 1f;         //每级的攻击力
    public float critRate = 0.1f;           //暴击率
    public float critMultiple = 2f;         //暴击倍数

    public void Init()
    {
        PlayerControl player = PlayerControl.Instance;
        int level = LTUIInterface.instance != null ? LTUIInterface.instance.GetRoleLevel(GameDataManager.getCurrentRoleId()) : 1;
        player.currentSpeed = player.startSpeed + Mathf.Max(0, level - 1) * speedPerLevel;
        if (player.character.healthy != null)
            player.character.healthy.Init();
    }

    /// <summary>
    /// 一次攻击的伤害：角色等级乘攻击力，可能暴击
    /// </summary>
    public float GetAttackDamage(ref bool isCrit)
    {
        int level = LTUIInterface.instance != null ? LTUIInterface.instance.GetRoleLevel(GameDataManager.getCurrentRoleId()) : 1;
        float damage = Mathf.Max(1, level) * attackDamage;
        isCrit = Random.value < critRate;
        return isCrit ? damage * critMultiple : damage;
    }
}
