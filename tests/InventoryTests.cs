/*
 * Drives the item store through its shared static instance: counts added and spent with change
 * events reaching a listener, counts and levels reloaded after an engine reset, and a cloned item
 * kept apart from the stored one and from the saved data string.
 */
using System.Collections.Generic;
using Xunit;

public class InventoryTests : GameTest
{
    [Fact]
    public void AddingAndUsingItemsChangesCountsAndTellsListeners()
    {
        List<ItemID> changed = new List<ItemID>();
        OnGameEvent listener = (sender, evt) => changed.Add(((ItemCountChangeEvent)evt).itemId);
        GameEventDispatcher.addListener(GameEventLibrary.ItemCountChangeEvent, listener);
        try
        {
            ItemManager.instance.AddItem(ItemID.Gold, 500);
            Assert.True(ItemManager.instance.UseItem(ItemID.COIN, 200));
            // After 200 of the 500 are spent, 300 remain, so a request for 301 is refused.
            Assert.False(ItemManager.instance.UseItem(2, 301));
        }
        finally
        {
            // Removed in finally so the listener, which closes over this test's list, cannot
            // outlive the test even when an assertion throws.
            GameEventDispatcher.removeListener(GameEventLibrary.ItemCountChangeEvent, listener);
        }
        Assert.Equal(300, ItemManager.instance.GetItem(ItemID.金币).Count);
        // Two events are expected, one from the add and one from the spend; the refused spend
        // fires none.
        Assert.Equal(new[] { ItemID.Coin, ItemID.Coin }, changed);
        Assert.Equal("金币", ItemManager.instance.GetItem(ItemID.Coin).name);
    }

    [Fact]
    public void CountsAndLevelsSurviveARestart()
    {
        ItemManager.instance.AddItem(ItemID.Diamond, 12);
        ItemManager.instance.UpgradeItemTo(ItemID.VIP, 3);
        UnityEngine.Engine.Reset();
        ForgetInventory();
        Assert.Equal(12, ItemManager.instance.GetItem(1).Count);
        Assert.Equal(3, ItemManager.instance.GetItem(803).Level);
    }

    [Fact]
    public void AClonedItemIsDetachedFromTheInventory()
    {
        ItemManager.instance.AddItem(ItemID.Coin, 10);
        Item price = ItemManager.instance.CloneItem(2, 10000, 2000);
        price.Count = 1;
        Assert.Equal(10, ItemManager.instance.GetItem(2).Count);
        Assert.Equal(2000, price.Level);
        Assert.Contains("2_10", ItemManager.instance.GetItemDataString().Split(','));
    }
}
