/*
 * Holds static button label strings with defaults; when the SDK's IsCU() returns true, Init
 * overwrites them with alternative labels, so Init must run before the labels are read.
 */
using UnityEngine;

public class ButtonText {
    //体验服一键升级文本
    public static string OneKeyUpgradeRole = "一键满级";
    public static string OneKeyUpgradeEquipMent = "一键满级";
    public static string OneKeyUpgradeWeapon = "一键进化";
    public static string PushUpgrade = "升级";

    public static void Init()
    {
        if (AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            OneKeyUpgradeRole = "一键满级";
            OneKeyUpgradeEquipMent = "购买一键满级";
            OneKeyUpgradeWeapon = "购买一键进化";
            PushUpgrade = "购买升级";
        }
    }
}
