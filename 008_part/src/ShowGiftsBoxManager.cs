/*
 * Lazily created singleton that parses a server-supplied string into pop-up rules keyed by gift
 * type and page. When a page calls TryShow, it rolls a percent chance and opens at most one gift
 * panel, and it caps how often each type and page pair appears. Parsing happens on first use.
 * CanPushGift filters out gifts the player no longer needs, and the red packet panel also uses it
 * after reading its own rule through GetRedPaperPageConfig.
 */
using System.Collections.Generic;
using UnityEngine;

//国外服弹窗配置
//format giftType_pageId_showRate_showTimes
public class ShowGiftsBoxManager
{
    /// <summary>
    /// Parsed rules keyed "giftType_pageId"; a later entry with the same pair replaces an earlier
    /// one.
    /// </summary>
    private Dictionary<string, ShowGiftItem> configs = new Dictionary<string, ShowGiftItem>();
    public static string serverData = "";
    private static ShowGiftsBoxManager _instance = null;


    private ShowGiftsBoxManager()
    {
        alreadyShowTimes = new Dictionary<string, int>();
    }

    public static ShowGiftsBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShowGiftsBoxManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Number of times each "giftType_pageId" pair has been shown, held only in memory, so it
    /// starts over with a new process.
    /// </summary>
    Dictionary<string, int> alreadyShowTimes;
    private void TryReadServerConfig()
    {
        // Parsing only runs while no rule is stored, so an empty server value is fetched again on
        // every call.
        if (configs != null && configs.Count > 0)
            return;
        // With general control at 0, no rules load, and TryShow and both page lookups find
        // nothing.
        if(DataController.instance.IsGeneralControl() == 0)
        {
            return;
        }
        serverData = ServerData.GetStringParam("ShowGiftsbox");
        if (string.IsNullOrEmpty(serverData))
            return;
        // Example: "3_7_50_2,5_8_100_1" yields two rules; the first has giftType 3, pageId 7,
        // showRate 50, showTimes 2 and key "3_7".
        string[] strConfigs = serverData.Split(',');
        foreach (string sCnf in strConfigs)
        {
            string[] keyValue = sCnf.Split('_');
            ShowGiftItem giftItem = new ShowGiftItem();
            // Each entry needs four underscore fields or the indexing throws; a field that fails
            // to parse stays 0.
            int.TryParse(keyValue[0], out giftItem.giftType);
            int.TryParse(keyValue[1], out giftItem.pageId);
            int.TryParse(keyValue[2], out giftItem.showRate);
            int.TryParse(keyValue[3], out giftItem.showTimes);
            configs[giftItem.giftType + "_" + giftItem.pageId] = giftItem;
        }
    }


    public void TryShow(ShowGiftsPushPageId pageId)
    {
        if (DataController.IsIos) return;
        int pId = (int)pageId;
        TryReadServerConfig();
        foreach (var keyValue in configs)
        {
            var setting = keyValue.Value;
            // Only the first rule for this page, in dictionary order, is considered: if it has
            // reached its cap or fails its roll, the method returns without trying other rules.
            if (keyValue.Key.Split('_')[1] == pId.ToString())
            {
                if (!alreadyShowTimes.ContainsKey(setting.giftType + "_" + pId))
                {
                    alreadyShowTimes.Add(setting.giftType + "_" + pId, 0);
                }
                if (alreadyShowTimes[setting.giftType + "_" + pId] >= setting.showTimes)
                    return;
                // Random.Range on ints gives 0 to 99, so a showRate of 30 shows about 30 percent
                // of the time, 100 or more always shows, and 0 or less never does.
                int val = UnityEngine.Random.Range(0, 100);
                if (val >= setting.showRate)
                    return;
                OpenGiftUIByType((ShowGiftsPushGiftType)setting.giftType);
                // The count rises even when CanPushGift stops OpenGiftUIByType from showing
                // anything.
                alreadyShowTimes[setting.giftType + "_" + pId]++;
                break;
            }
        }
    }


    /// <summary>
    /// Opens the panel for the type if CanPushGift allows it. Most panels go 500 or 1500 above the
    /// current top panel, the equipment one sits at a fixed depth of 1500, and a type not listed
    /// opens nothing.
    /// </summary>
    void OpenGiftUIByType(ShowGiftsPushGiftType type,bool isNeedShowAlertTip = false)
    {
        if (!CanPushGift(type)) return;
        switch (type)
        {
            case ShowGiftsPushGiftType.奥特家族大礼包:
                FightGiftUI.Show(EnterGifType.family);
                break;
            case ShowGiftsPushGiftType.宠物大礼包:
                PetGifPanel.Show(UIManager.instance.GetTopPanelZ() + 1500);
                break;
            case ShowGiftsPushGiftType.双礼包:
                PushXPanel.Show();
                break;
            case ShowGiftsPushGiftType.武器大礼包:
                UIWeaponGiftPanel.Show(UIManager.instance.GetTopPanelZ() + 1500);
                break;
            case ShowGiftsPushGiftType.新手礼包:
                UIManager.instance.ShowPanel("PropGiftPanel", UIManager.instance.GetTopPanelZ() + 1500);
                break;
            case ShowGiftsPushGiftType.装备大礼包:
                UIManager.instance.ShowPanel("EquipGiftPanel", 1500);
                break;
            case ShowGiftsPushGiftType.特惠礼包:
                int topPanelZ = UIManager.instance.GetTopPanelZ() + 500;
                UIManager.instance.ShowPanel("PreferenceGiftPanel", topPanelZ);
                break;
            case ShowGiftsPushGiftType.iOS视频礼包:
                IosVideoGiftUI.Show(IosVideoType.视频礼包);
                break;
        }
    }

    /// <summary>
    /// Returns false when the gift has nothing left to offer or was already bought. The double gift
    /// and any type not listed pass, and the iOS video gift passes only on iOS.
    /// </summary>
    public bool CanPushGift(ShowGiftsPushGiftType type)
    {
        switch (type)
        {
            case ShowGiftsPushGiftType.奥特家族大礼包:
                if (RoleManager.instance.IsAllRoleUnlock() || RoleManager.instance.IsRoleGiftHasBuy())
                {
                    return false;
                }
                break;
            case ShowGiftsPushGiftType.宠物大礼包:
                if (PetManager.SharedPetManager().IsAllPetGot())
                {
                    return false;
                }
                break;
            case ShowGiftsPushGiftType.双礼包:
                break;
            case ShowGiftsPushGiftType.武器大礼包:
                if (RoleWeaponManager.instance.IsAllWeaponGot() || RoleWeaponManager.instance.IsAllWeaponGot())
                {
                    return false;
                }
                break;
            case ShowGiftsPushGiftType.新手礼包:
                if (GameDataManager.getCurrentChannel() == GameChannel.IOS_OverSea)
                {
                    return false;
                }
                if (LTUIInterface.instance.IsGetNewPlayerGift())
                {
                    return false;
                }
                break;
            case ShowGiftsPushGiftType.装备大礼包:
                if (EquipmentManager.instance.IsGetAllEquip() || EquipmentManager.instance.IsEquipGiftHasBuy())
                {
                    return false;
                }
                break;
            case ShowGiftsPushGiftType.iOS视频礼包:
                if (DataController.IsIos)
                    return true;
                else
                    return false;
            case ShowGiftsPushGiftType.特惠礼包:
                if (DataController.instance.IsPreferenceGiftBuy())
                {
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Returns the first rule with pageId 7 in dictionary order, or null if there is none.
    /// </summary>
    internal ShowGiftItem GetUIKillBeastPageConfig()
    {
        TryReadServerConfig();
        foreach (var keyValue in configs)
        {
            if (keyValue.Value.pageId == 7)
            {
                return keyValue.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first rule with pageId 8, or null; UIRedPaperPanel reads it when deciding what
    /// follows an opened box.
    /// </summary>
    internal ShowGiftItem GetRedPaperPageConfig()
    {
        TryReadServerConfig();
        foreach (var keyValue in configs)
        {
            if (keyValue.Value.pageId == 8)
            {
                return keyValue.Value;
            }
        }
        return null;
    }
}
/// <summary>
/// One parsed rule: showRate is a percent chance per TryShow call, and showTimes caps how many
/// times the pair is shown per process.
/// </summary>
public class ShowGiftItem
{
    public int giftType;
    public int pageId;
    public int showRate;
    public int showTimes;
}
