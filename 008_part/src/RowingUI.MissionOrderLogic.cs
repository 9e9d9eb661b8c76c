/*
 * Grants purchase rewards from a JSON object whose keys are billing-point ids and whose values are
 * integer amounts. Each pair is handled on its own and routed to item, VIP, role or UI calls.
 * m_ItemIdList, m_Count and m_Item are scratch values reused between pairs and mean nothing
 * outside the loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 补单逻辑(提交OrderID)
/// </summary>
public class MissionOrderLogic : MonoBehaviour
{
	List<int> m_ItemIdList = new List<int>();
	int m_Count = 0;
	RoleAttr m_RoleAttr;
	PetAttribute m_PetAttr;
	Item m_Item;
	//补单的逻辑
	private void MissionOrders(string data)
	{
        // Anything that does not deserialize to a JSON object gives null here, and the whole
        // payload is then ignored.
        Dictionary<string,object> result = MiniJSON.Json.Deserialize(data) as Dictionary<string,object>;

        if(null == result)
		{
			return;
		}

        foreach (string key in result.Keys)
		{
            // Both numbers and numeric strings stringify to parseable text; a pair with a
            // non-integer key or value, such as 2.5, is skipped without affecting the others.
            string value = result[key].ToString();
			int itemId = 0;
            int temp = 0;
            if (int.TryParse(key, out itemId) == false)
            {
				continue;
            }
            if (int.TryParse(value, out temp) == false)
            {
				continue;
            }
			m_ItemIdList = new List<int> ();
			// temp multiplies the amount for currency points, is the lookup argument for points
			// 10, 22 and 23, and is ignored elsewhere; for example {"3":2} adds 70 * 2 = 140 gems.
			switch (itemId) {
			case 1:
				m_Item = ItemManager.instance.GetItem (105);
				// Adding 1 minus the current count sets item 105 to exactly one: a count of 3 adds
				// -2, a count of 0 adds 1.
				ItemManager.instance.AddItem (105, 1 - m_Item.Count);
				break;
			case 2:
				ItemManager.instance.AddItem ((int)ItemID.Gem, 20 * temp);
				break;
			case 3:
				ItemManager.instance.AddItem ((int)ItemID.Gem, 70 * temp);
				break;
			case 4:
				ItemManager.instance.AddItem ((int)ItemID.Gem, 180 * temp);
				break;
			case 5:
				ItemManager.instance.AddItem ((int)ItemID.Gem, 600 * temp);
				break;
			case 6:
				ItemManager.instance.AddItem ((int)ItemID.Gold, 10000 * temp);
				break;
			case 7:
				ItemManager.instance.AddItem ((int)ItemID.Gold, 30000 * temp);
				break;
			case 8:
				ItemManager.instance.AddItem ((int)ItemID.Gold, 60000 * temp);
				break;
			case 9:
				ItemManager.instance.AddItem ((int)ItemID.Gold, 150000 * temp);
				break;
			case 10:
				// Fetches the item ids tied to this upgrade point; a null or empty list grants
				// nothing. Each id is raised to the role or equipment maximum level according to
				// its tag.
				m_ItemIdList = DataController.instance.GetUpgradeItemId ("QUICKUPGRADE", temp, 0);
				if (m_ItemIdList != null && m_ItemIdList.Count > 0)
				{
					m_Count = m_ItemIdList.Count;
					int tempItemId = 0;
					for (int i = 0; i < m_Count; i++) {
						tempItemId = m_ItemIdList [i];
						Item tempItem = ItemManager.instance.GetItem (tempItemId);
						switch (tempItem.tag) {
						case "role":
							UnityEngine.Debug.LogError(" 补单人物");
							ItemManager.instance.UpgradeItemTo (tempItemId, RoleManager.instance.GetRoleMaxLevel());
							break;
						case "equip":
							ItemManager.instance.UpgradeItemTo (tempItemId, EquipmentManager.instance.EquipMaxLeve);
							break;

						default:
							UnityEngine.Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑");
							break;
						}
					}

				}
				break;
			case 14:
				// The new-player pack grants fixed amounts regardless of temp, then refreshes the
				// store and resurrect screens only if they currently exist.
				ItemManager.instance.AddItem (ItemID.Gem, 20);
				ItemManager.instance.AddItem (ItemID.Gold, 5000);
				ItemManager.instance.AddItem (ItemID.Crystal, 2);
                ItemManager.instance.AddItem(1300, 2);
                ItemManager.instance.AddItem(1301, 2);
                UIManager.instance.showAlertTip("恭喜你获得新手礼包");
				LTUIInterface.instance.SetNewPlayerGift ();
				if (StoreUI.instance != null) {
					StoreUI.instance.RefreshNewPlayerGif ();
				}
				if (ResurrectUI.instance != null) {
					ResurrectUI.instance.RefreshPush ();
				}
				break;
			case 15:
				ItemManager.instance.AddItem ((int)ItemID.Gold, 500 * temp);
				// Besides the gold, the preference gift is recorded as bought.
				DataController.instance.SetPreferenceGiftIsBuy (true);
				UIManager.instance.showAlertTip("恭喜你获得特惠礼包");
				break;
			case 16://奥特家族大礼包

				// The loop starts at 1, so role ids 101 through 100 + count - 1 are unlocked and
				// id 100 is left as is.
				for (int i = 1; i < RoleManager.instance.GetRoleCount (); i++) {
					LTUIInterface.instance.UnlockRole (100 + i, false);
				}
				UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
				break;
			case 17://装备大礼包
				for (int i = 0; i < EquipmentManager.instance.EquipCount; i++) {
					// Equipment item ids run contiguously from 850; only pieces with no count are
					// added, so owned pieces are not duplicated.
					int equipItemId = 850 + i;
					Item tempItem = ItemManager.instance.GetItem (equipItemId);
					if (tempItem.Count <= 0) {
						ItemManager.instance.AddItem (equipItemId, 1);
					}
				}
				UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
				break;
			case 18://宠物大礼包
				for (int i = 0; i < PetManager.SharedPetManager ().GetPetCount (); i++) {
					// Pet item ids run from 31 up to 31 + pet count - 1; pets already owned are
					// left alone.
					if (ItemManager.instance.GetItem (i + 31).Count == 0) {
						ItemManager.instance.AddItem (i + 31, 1);
					}
				}
				UIManager.instance.showAlertTip("恭喜你获得宠物大礼包");
				break;
			case 19://武器大礼包
				// Role weapon item ids run from 300 up to 300 + weapon count - 1.
				for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++) {
					if (ItemManager.instance.GetItem (i).Count == 0) {
						ItemManager.instance.AddItem (i, 1);
					}
				}
				UIManager.instance.showAlertTip("恭喜你获得武器大礼包");
				break;
			case 20://复活丹
				m_Item = ItemManager.instance.GetItem (106);
				// Same set-to-one step as point 1, applied to item 106.
				ItemManager.instance.AddItem (106, 1 - m_Item.Count);
				break;
            case 21://雪球
				m_Item = ItemManager.instance.GetItem (31);
				// Same set-to-one step as point 1, applied to item 31.
				ItemManager.instance.AddItem (31, 1 - m_Item.Count);
				break;
			case 22://一键进阶
				// Uses the same lookup key as point 10, but evolves pets, weapons and roleWeapons
				// one stage instead of maxing them; role and equip tags only reach the error log
				// here.
				m_ItemIdList = DataController.instance.GetUpgradeItemId ("QUICKUPGRADE", temp, 0);
				if (m_ItemIdList != null && m_ItemIdList.Count > 0)
				{
					m_Count = m_ItemIdList.Count;
					int tempItemId = 0;
					for (int i = 0; i < m_Count; i++) {
						tempItemId = m_ItemIdList [i];
						Item tempItem = ItemManager.instance.GetItem (tempItemId);
						switch (tempItem.tag) {
						case "pet":
							PetAttribute attr = PetManager.SharedPetManager().GetPetAttribute (tempItemId);
							int evoLevel = attr.m_EvoLevel;
							int petLevel = attr.GetEvoTargetLevel (evoLevel);
							ItemManager.instance.UpgradeItemTo (tempItemId, petLevel);
							attr.OneKeyUpgradeResult (true);
							break;
						case "weapon":
							int level = UIWeaponManager.instance.GetWeaponLevel (tempItemId);
							ItemManager.instance.UpgradeItemTo (tempItemId, level);
							UIWeaponManager.instance.AddEvoLevel (tempItemId);
							break;
						case "roleWeapon":
							int roleWeaponLevel = RoleWeaponManager.instance.GetEvoTargetLevel (tempItemId);
							ItemManager.instance.UpgradeItemTo (tempItemId, roleWeaponLevel);
							break;
						default:
							UnityEngine.Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑");
							break;
						}
					}

				}
				break;
			case 23:
				// Tops each listed item's imbue level up to 5 by adding the difference; a level
				// already at 5 or higher is left unchanged.
				m_ItemIdList = DataController.instance.GetUpgradeItemId ("QUICKENCHANT", temp, 0);
				if (m_ItemIdList != null && m_ItemIdList.Count > 0)
				{
					m_Count = m_ItemIdList.Count;
					int tempItemId = 0;
					for (int i = 0; i < m_Count; i++) {
						tempItemId = m_ItemIdList [i];
						Item tempItem = ItemManager.instance.GetItem (tempItemId);
						int imbueLevel = RoleWeaponManager.instance.GetImbueLevel (tempItemId);
						if (imbueLevel < 5) {
							RoleWeaponManager.instance.AddImbueLevel (tempItemId, 5 - imbueLevel);
						}
					}
				}
				break;
			case 24:
				// Points 24 and 99 to 101 grant nothing here but are listed so they do not reach
				// the default error log.
				break;
			case 25:
				// VIP points 25, 26 and 27 restore VIP levels 1, 2 and 3 respectively.
				VipManager.instance.VipLevelUpToLevel (1);
				UIManager.instance.showAlertTip("黄金特权已恢复");
				break;
			case 26:
				VipManager.instance.VipLevelUpToLevel (2);
				UIManager.instance.showAlertTip("白金特权已恢复");
				break;
			case 27:
				VipManager.instance.VipLevelUpToLevel (3);
				UIManager.instance.showAlertTip("钻石特权已恢复");
				break;
			case 99:
			case 100:
			case 101:
				break;
			default:
				UnityEngine.Debug.LogError("补单不在计费点上");
				break;
			}
		}
	}
}
