/*
 * A chest slot on the chest-opening panel. InitChest resets it to closed; OpenChest shows the
 * reward icon and count, and marks the bottom yellow for the picked chest.
 */
using UnityEngine;

public class UIOpenChestItem : MonoBehaviour
{
    public int ChestId;
    public GameObject OpenState;
    public GameObject CloseState;
    public UISprite RewardIcon;
    public UISprite Bottom;
    public UILabel RewardCount;

    public void InitChest()
    {
        OpenState.SetActive(false);
        CloseState.SetActive(true);
        Bottom.color = Color.white;
    }

    public void OpenChest(Item item,bool isSelected)
    {
        OpenState.SetActive(true);
        CloseState.SetActive(false);

        // Item 1 with a count above 5 uses a fixed sprite instead of the item's own.
        if (item.itemId == 1 && item.Count > 5)
        {
            RewardIcon.spriteName = "shop_cash2";
        }
        else
        {
            RewardIcon.spriteName = item.spriteName;
        }
        RewardCount.text = "×" + item.Count;

        // Chest 7 gets a larger icon cap, 80 instead of 60.
        int maxScale = (ChestId == 7) ? 80 : 60;
        UI_TransformExtension.SetMaxScale(RewardIcon, maxScale);

        if (isSelected)
            Bottom.color = Color.yellow;
    }
}
