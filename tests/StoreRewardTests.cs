/*
 * Checks store, VIP, sign-in, active value and red paper rewards against a booted game. The
 * constructor starts the scenes on the test's save and waits 3 s, so each test opens on the loaded
 * menu. Open shows a panel and waits three frames for it to build. Billed collects the result code
 * of every payment result from the moment it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Store, gift packs, sign-in, VIP, active value, kill-beast and red paper, each from the booted game.
public class StoreRewardTests : GameTest
{
    public StoreRewardTests()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
    }

    static GameObject Open(string panel)
    {
        UIManager.instance.ShowPanel(panel, 0);
        // Three frames let the panel lay out its items before the test reads them.
        Engine.RunFrames(3);
        return UIManager.instance.GetPanel(panel);
    }

    static List<int> Billed()
    {
        List<int> billed = new List<int>();
        // The handler stays attached for the whole test, so later purchases add to the same list.
        PaymentManager.instance.onPayResult += (req, code, charge, msg) => billed.Add(code);
        return billed;
    }

    [Fact]
    public void TheStoreListsItsGoodsPagesThemAndBuyingOneIsUnpaid()
    {
        StoreUI store = Open("StorePanel").GetComponent<StoreUI>();
        // Eight goods are listed, and one next press moves the drag panel's spring target to x =
        // -660.
        Assert.Equal(8, store.parentTransform.childCount);
        Assert.Equal("60元", store.parentTransform.Find("good4/LabPrice").GetComponent<UILabel>().text);
        store.NextBtnClick();
        Assert.Equal(-660f, store.DragPanel.GetComponent<SpringPanel>().target.x);

        List<int> billed = Billed();
        store.parentTransform.Find("good2").GetComponent<StoreUIItem>().OnClickBuyGood();
        UIManager.instance.GetPanel("PayConfirmDialog").SendMessage("OnConfirm");
        // One payment result is recorded, yet no diamonds are granted.
        Assert.Single(billed);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);

        ServerData.Dynamicparams["SpecialControl"] = "1";   // the package list's special user: the game's own dialog, unpaid too
        store.parentTransform.Find("good2").GetComponent<StoreUIItem>().OnClickBuyGood();
        // The special user's dialog is answered with its buy button. It records a second result,
        // still without diamonds.
        UIManager.instance.GetPanel("PayConfirmDialogSpecial").SendMessage("OnClickBuyBtn");
        Assert.Equal(2, billed.Count);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);
    }

    [Fact]
    public void AVipGetsTheDailyRewardOfItsLevelOnceADay()
    {
        VipManager.instance.VipLevelUpToLevel(2);
        UI_VIPShowPanel.Show();
        UI_VIPShowPanel panel = UI_VIPShowPanel.instance;
        Assert.Equal("领取", panel.btnLabel.text);
        panel.OnGetRewardButton();
        Engine.RunSeconds(1);
        // Claiming again after the panel's claim leaves the totals at one day's reward: 2000 coins
        // and 20 diamonds.
        panel.getTodayVIPReward();
        Assert.Equal("已领取", panel.btnLabel.text);
        Assert.Equal(2000, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(20, ItemManager.instance.GetItem(ItemID.Diamond).Count);
    }

    [Fact]
    public void SigningInTwiceADayGrantsOnce()
    {
        UISignInPanel.Show(false, true);
        Engine.RunFrames(3);
        UISignInPanel panel = UIManager.instance.GetPanel("UISignInPanel").GetComponent<UISignInPanel>();
        Assert.Equal(7, panel.Positions.Length);
        // Seven day positions are laid out, and the last holds a reward item.
        Assert.NotNull(panel.Positions[6].GetComponentInChildren<SignInRewardItem>());
        panel.BtnSignIn.SendMessage("OnClick");
        // Reopening and pressing again the same day adds nothing: one day signed, one coin.
        UISignInPanel.Show(false, true);
        Engine.RunFrames(3);
        panel.BtnSignIn.SendMessage("OnClick");
        Assert.Equal("已签到", panel.BtnName.text);
        Assert.Equal(1, SignInManager.instance.GetSignDays());
        Assert.Equal(1, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }

    [Fact]
    public void ActiveValueOpensItsChestAtItsThreshold()
    {
        ActiveValueManager active = ActiveValueManager.instance;
        // Six uses of the source bring the active value to 96, still below chest 1.
        for (int i = 0; i < 6; i++)
        {
            active.AddActivityValue(ActiveValueSrcID.使用钻石);
        }
        UIActiveValuePanel.Show();
        UIActiveValuePanel panel = UIManager.instance.GetPanel("UIActiveValuePanel").GetComponent<UIActiveValuePanel>();
        Assert.Equal("96", panel.ActiveValueLab.text);
        panel.OnClickChest(1);
        UIManager.instance.GetPanel("UIBeastRewardPanel").SendMessage("OnConfirm");
        // Below the threshold, the confirm grants nothing and the chest stays unclaimed.
        Assert.False(active.HasGotChest(1));
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);

        // One more use reaches chest 1, which then gives 10 diamonds and 100 coins.
        active.AddActivityValue(ActiveValueSrcID.使用钻石);
        panel.OnClickChest(1);
        UIManager.instance.GetPanel("UIBeastRewardPanel").SendMessage("OnConfirm");
        Assert.True(active.HasGotChest(1));
        Assert.Equal(10, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.Equal(100, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }

    [Fact]
    public void TheRedPaperRefusesPlaysPastTheDailyLimit()
    {
        // Uses up the day's plays, so the label shows zero left.
        for (int i = 0; i < UIRedPaperManager.MAX_START_TIMES; i++)
        {
            UIRedPaperManager.Instance.AddTodayPlayTimes();
        }
        ItemManager.instance.AddItem(ItemID.Coin, 20000);
        UIRedPaperPanel.Show();
        GameObject panel = UIManager.instance.GetPanel("UIRedPaperPanel");
        Assert.Equal("今天剩余次数:0", panel.GetComponent<UIRedPaperPanel>().labCanStartTimes.text);
        // Starting anyway neither counts a play nor takes coins, and the menu stays up.
        panel.SendMessage("OnClickStart");
        Engine.RunSeconds(5);
        Assert.Equal(UIRedPaperManager.MAX_START_TIMES, UIRedPaperManager.Instance.GetTodayPlayTimes());
        Assert.Equal(20000, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.True(panel.GetComponent<UIRedPaperPanel>().rlMenu.activeSelf);
    }
}
