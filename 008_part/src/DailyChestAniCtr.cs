/*
 * Drives the daily chest animator through boolean parameters and tells the daily reward panel to
 * open the chest when the gift animation step is reached.
 */
using UnityEngine;

public class DailyChestAniCtr : MonoBehaviour
{
    public Animator ChestAni;

    /// <summary>
    /// 已经打开的宝箱
    /// </summary>
    public void SetOpenedState()
    {
        ChestAni.SetBool("HasOpen", true);
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void PlayOpen()
    {
        ChestAni.SetBool("OpenFlag", true);
    }

    /// <summary>
    /// 通知弹出物品奖励
    /// </summary>
    public void PlayWeaponGiftAni()
    {
        UIDailyRewardPanel.instance.OpenChest();
    }
}
