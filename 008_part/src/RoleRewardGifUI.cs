/*
 * Closing the panel grants a fixed bundle of five item stacks through ItemManager on every call,
 * then hides the panel.
 */
using UnityEngine;

//新春福利面板
public class RoleRewardGifUI : MonoBehaviour {
    public const string Name = "RoleRewardGifPanel";

    public void OnClose() {
        ItemManager.instance.AddItem(ItemID.collection, 1);
        ItemManager.instance.AddItem(1300, 2);
        ItemManager.instance.AddItem(1301, 1);
        ItemManager.instance.AddItem(2, 1680);
        ItemManager.instance.AddItem(ItemID.勇士勋章, 2);
        UIManager.instance.HidePanel(Name, false);
    }
}
