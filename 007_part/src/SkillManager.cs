/*
 * Tracks which kind of skill is active in a run and ends it when one shared timer runs out. Pet
 * skills also start the player's magnet through the SkillControl that Initialize finds. Player and
 * weapon skills trigger the skill animation and clear nearby monsters. Initialize must run before
 * UsePetSkill or UseProp so that skillControl is set.
 */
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
            // Found in the scene on first access and cached afterwards.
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

    /// <summary>
    /// All three skill kinds share this timer, so starting any skill overwrites the time left on
    /// one already running.
    /// </summary>
    private float skillTime;

    /// <summary>
    /// 技能到时：结束释放，通知界面
    /// </summary>
    void Update()
    {
        // The countdown only moves while a skill is active and the game runs, because && stops
        // evaluating before the subtraction.
        if (IsSkilling() && Master.IsGameRun && (skillTime -= Time.deltaTime) <= 0f)
        {
            isPetSkilling = isPlayerSkilling = isWeaponSkilling = false;
            GameRunUI.instance.FinishSkill();
        }
    }

    /// <summary>
    /// 宠物技能：技能时长内收集场景中的金币
    /// </summary>
    public void UsePetSkill(PetSkill skill)
    {
        isPetSkilling = true;
        skillTime = skill.m_Duration;
        skillControl.UseMagnet(skill.m_Duration);
    }

    /// <summary>
    /// 角色（装备）或武器技能：角色施放技能，周围的怪物受到致命伤害，释放期间不受伤害
    /// </summary>
    public bool UseSkill(bool isWeapon, float duration)
    {
        if (!canUseSkill || !Master.IsGameRun)
            return false;
        // Sets exactly one of the player and weapon flags; the pet flag is left as it was.
        isWeaponSkilling = isWeapon;
        isPlayerSkilling = !isWeapon;
        skillTime = duration;
        GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Use_Skill, 0));
        PlayerControl.Instance.attackCtrl.ClearAroundMonster();
        return true;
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
        // Only Magnet and Shield are handled; any other type returns false with no effect.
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
