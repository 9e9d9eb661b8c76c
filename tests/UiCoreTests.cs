/*
 * Tests that a panel shown by name is parented to the UI root, keeps its object across hide and
 * reshow, and is gone after a destroying hide, and that a coin purchase with too few coins reaches
 * billing once and changes no item counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiCoreTests : GameTest
{
    const string Name = "UIGetCoinPanel";

    [Fact]
    public void APanelShownByNameIsKeptHiddenAndShownAgain()
    {
        new GameObject("UIRoot").AddComponent<UIManager>();
        UIGetCoinPanel.Show("+100", null, 300);
        GameObject panel = UIManager.instance.GetPanel(Name);
        Assert.True(panel.activeSelf);
        Assert.Equal("+100", panel.GetComponent<UIGetCoinPanel>().LabTIps.text);
        Assert.Same(UIManager.instance.UIRoot, panel.transform.parent);
        // The top panel Z tracks the third argument to Show while the panel is visible, and falls
        // to 0 once it is hidden.
        Assert.Equal(300, UIManager.instance.GetTopPanelZ());

        UIManager.instance.HidePanel(Name);
        Assert.False(panel.activeSelf);
        Assert.Equal(0, UIManager.instance.GetTopPanelZ());
        UIManager.instance.ShowPanel(Name);
        Assert.Same(panel, UIManager.instance.GetPanel(Name));
        Assert.True(panel.activeSelf);

        UIManager.instance.HidePanel(Name, true);
        // The destroying hide is checked only after a frame has run.
        Engine.Frame();
        Assert.Null(UIManager.instance.GetPanel(Name));
    }
}

public class PurchaseTests : GameTest
{
    const int XPStone = 950;
    const int XPStoneForCoins = 29;

    public PurchaseTests()
    {
        PayConfigManager.Initialize();
    }

    [Fact]
    public void BuyingShortOfCoinsGoesToBillingWhichGrantsNothing()
    {
        ItemManager.instance.AddItem(ItemID.Coin, 100);
        List<int> billed = new List<int>();
        // Each billing result code is recorded, so the test can require exactly one code and that
        // it is not 1.
        PaymentManager.instance.onPayResult += (req, code, charge, msg) => billed.Add(code);
        bool? result = null;
        PayTools.BuyItem(XPStone, XPStoneForCoins, 1, PayPos.Store, ok => result = ok);
        Assert.False(result);
        Assert.Single(billed);
        Assert.NotEqual(1, billed[0]);
        Assert.Equal(100, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(0, ItemManager.instance.GetItem(XPStone).Count);
    }
}
