/*
 * Boots the menu scene from the save folder before each test, then checks two menu rewards by item
 * counts: a shake that grants one gift and a score point, and a rebuild that spends its three
 * materials, after which a second rebuild is short and goes to the shortage panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The shake gift and the homeland rebuild, on a booted game.
public class MenuRewardTests : GameTest
{
    public MenuRewardTests()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
    }

    static int Count(int itemId)
    {
        return ItemManager.instance.GetItem(itemId).Count;
    }

    [Fact]
    public void AShakeGrantsOneOfTheShakeGiftsAndAScorePoint()
    {
        // Counts of the three candidate gifts before the shake; exactly one of them must grow.
        Dictionary<int, int> before = new[] { 1, 2, 71 }.ToDictionary(id => id, Count);
        UIShakeGiftPanel.Show();
        UIManager.instance.GetPanel("UIShakeGiftPanel").SendMessage("OnStartClick");
        Engine.Shake();
        Assert.Single(before, gift => Count(gift.Key) > gift.Value);
        Assert.Equal(1, ShakeGiftManage.instance.ShakeScore);
        Assert.Equal(2, ShakeGiftManage.instance.AvailabelCount);
    }

    [Fact]
    public void ARebuildSpendsItsMaterialsAndAShortOneIsOfferedForSale()
    {
        foreach (int material in new[] { 1600, 1601, 1602 })
        {
            ItemManager.instance.AddItem(material, 1);
        }
        UIHomelandPanel.Show();
        GameObject panel = UIManager.instance.GetPanel("UIHomelandPanel");
        panel.SendMessage("OnRebuildClick");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Count(1600), Count(1601), Count(1602) });
        Assert.Equal(1, EndlessManager.instance.BuildCount);

        // All three materials are now at 0, so this rebuild is short and BuildCount stays at 1.
        panel.SendMessage("OnRebuildClick");
        Assert.True(UIManager.instance.GetPanel("UILackOfMaterialPanel").activeSelf);
        Assert.Equal(1, EndlessManager.instance.BuildCount);
    }
}
