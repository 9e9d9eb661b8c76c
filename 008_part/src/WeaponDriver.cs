/*
 * Shows a weapon on the driver model by setting the animator's "WeaponId" and fires the "Upgrade"
 * trigger. OnGunUpgradeHalf reapplies the stored weapon id, so the model shows that weapon. Every
 * call does nothing if no child Animator was found.
 */
using UnityEngine;

/// <summary>
/// 炮台界面上车的模型: 展示某个炮台, 播放升级动画, 动画到一半时换上新炮台
/// </summary>
public class WeaponDriver : MonoBehaviour
{
    public static WeaponDriver instance;

    public Animator animator;

    private int weaponId;

    void Awake()
    {
        instance = this;
        animator = GetComponentInChildren<Animator>();
    }

    public void PlayAni(int weaponId)
    {
        this.weaponId = weaponId;
        if (animator != null)
        {
            animator.SetInteger("WeaponId", weaponId);
        }
    }

    public void PlayUpgeade()
    {
        if (animator != null)
        {
            animator.SetTrigger("Upgrade");
        }
    }

    public void OnGunUpgradeHalf()
    {
        PlayAni(weaponId);
    }
}
