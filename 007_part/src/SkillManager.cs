using UnityEngine;

/// <summary>
/// 本局技能：玩家、宠物、武器技能是否在释放，道具效果交给玩家身上的SkillControl
/// </summary>
public class SkillManager : MonoBehaviour
{
    private static SkillManager instance;
    public static SkillManager Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.FindObjectOfType<SkillManager>();
            return instance;
        }
    }

    [HideInInspector]
    public bool canUseSkill = true;
    [HideInInspector]
    public bool isPetSkilling;
    [HideInInspector]
    public bool isPlayerSkilling;
    [HideInInspector]
    public bool isWeaponSkilling;
    [HideInInspector]
    public SkillControl skillControl;
    [HideInInspector]
    public PlayerModelController playerModelCtrl;

    public void Initialize()
    {
        canUseSkill = true;
        isPetSkilling = isPlayerSkilling = isWeaponSkilling = false;
        if (PlayerControl.Instance != null)
            skillControl = PlayerControl.Instance.GetComponent<SkillControl>();
    }

    public bool PlayerIsRunning()
    {
        return Master.IsGameRun;
    }

    public void SetPlayerModelCtrl(PlayerModelController playerModelCtrl)
    {
        this.playerModelCtrl = playerModelCtrl;
    }

    public bool IsSkilling()
    {
        return isPetSkilling || isPlayerSkilling || isWeaponSkilling;
    }

    /// <summary>
    /// 使用道具：磁铁、护盾作用在玩家身上
    /// </summary>
    public bool UseProp(PropType type, float duration)
    {
        if (!canUseSkill || skillControl == null || !Master.IsGameRun)
            return false;
        if (type == PropType.Magnet)
            skillControl.UseMagnet(duration);
        else if (type == PropType.Shield)
            skillControl.UseShield(duration);
        else
            return false;
        return true;
    }
}
