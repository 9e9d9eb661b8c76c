/*
 * Runs the role hub's panels by message after skipping the CG. Hub seeds coins and diamonds and
 * subscribes to billing results; Send waits one simulated second after each message; ConfirmUnpaid
 * confirms the game's dialog when it shows and checks the running count of billing answers. Each
 * test reads the outcome back from item counts and levels, and the tests that restart through
 * ForgetInventory and Scenes.Start check what was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The role hub's jobs, as a new player reaches them: each purchase takes its price and grants its item;
// a money price, or too few coins or diamonds, reaches billing, which answers unpaid and grants nothing.
public class RolesWeaponsTests : GameTest
{
    const int Diamond = 1, Coin = 2, XPStone = 950;
    /// <summary>
    /// Result codes of every billing answer in the test; xUnit builds a new class instance per
    /// test, so the list starts empty each time.
    /// </summary>
    readonly List<int> billed = new List<int>();

    GameObject Hub(int coins, int diamonds)
    {
        StartAndSkipTheCG();
        ItemManager.instance.AddItem(Coin, coins);
        ItemManager.instance.AddItem(Diamond, diamonds);
        // Subscribed once per Hub call; a second call in one test would record each answer twice.
        PaymentManager.instance.onPayResult += (request, code, charge, message) => billed.Add(code);
        return UIManager.instance.GetPanel("RolesPanel");
    }

    static GameObject Send(string panel, string method)
    {
        GameObject go = UIManager.instance.GetPanel(panel);
        go.SendMessage(method);
        // Every message is followed by one simulated second, so tweens and deferred panel work
        // finish before the next check.
        Engine.RunSeconds(1);
        return go;
    }

    static int Count(int itemId) { return ItemManager.instance.GetItem(itemId).Count; }

    static int Level(int itemId) { return ItemManager.instance.GetItem(itemId).Level; }

    // Billing asks first on the game's confirm dialog; confirmed, the charge is reported unpaid.
    void ConfirmUnpaid(int charges = 1)
    {
        GameObject dialog = UIManager.instance.GetPanel("PayConfirmDialog");
        // The dialog is confirmed only when it exists and is shown; otherwise the billing answers
        // are checked as they stand.
        if (dialog != null && dialog.activeSelf)
        {
            Send("PayConfirmDialog", "OnConfirm");
        }
        // charges is the running total for the test, so later calls pass 2, 3 and so on; no answer
        // may carry code 1.
        Assert.Equal(charges, billed.Count);
        Assert.DoesNotContain(1, billed);
    }

    [Fact]
    public void TheDifficultyIsAskedOnceAndKeptForTheNextStart()
    {
        Hub(0, 0);
        Send("RolesPanel", "StartGame");
        Send("DifficultyChoicePanel", "SetEasy");
        // The save is reloaded from disk, and the difficulty must come back as chosen, stored as
        // 2.
        ForgetInventory();
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.True(LTUIInterface.instance.HasChooseDifficult);
        Assert.Equal(2, LTUIInterface.instance.UIGameDifficulty);
    }

    [Fact]
    public void ALockedRoleIsBoughtWithDiamondsAndAMoneyRoleStaysLocked()
    {
        Hub(0, 100);
        Send("RolesPanel", "NextBtnClick");
        // Role 101 has a money price, so it is not granted and billing is asked.
        Send("RolesPanel", "OnBuy");
        Assert.Equal(0, Count(101));
        ConfirmUnpaid();
        Engine.RunSeconds(0.5f);
        Send("RolesPanel", "NextBtnClick");
        Send("RolesPanel", "OnBuy");
        // Role 102 costs 60 diamonds: 100 - 60 = 40.
        Assert.Equal(1, Count(102));
        Assert.Equal(40, Count(Diamond));
    }

    // The hub's start on role 102, which is locked, and its view's buy (60 diamonds, or billing short of them).
    void StartOnTheLockedRoleAndBuyIt(int diamonds)
    {
        GameObject hub = Hub(0, diamonds);
        LTUIInterface.instance.HasChooseDifficult = true;
        Send("RolesPanel", "NextBtnClick");
        Send("RolesPanel", "NextBtnClick");
        // OnStartGameClick gets the StartGame_1 button as its argument; on the locked role it
        // opens the lock view, whose button buys.
        hub.SendMessage("OnStartGameClick", hub.transform.Find("StartGame_1").gameObject);
        Send("LockRoleAlertView", "OnButtonClick");
    }

    [Fact]
    public void ALockedRoleViewClosedUnpaidStartsTheRunWithTheOwnedRole()
    {
        // Ten diamonds fall short of 60, so the buy goes to billing, answered unpaid, and closing
        // the view starts the run with role 100.
        StartOnTheLockedRoleAndBuyIt(10);
        ConfirmUnpaid();
        Send("LockRoleAlertView", "OnClose");
        Engine.RunSeconds(3);
        Assert.Equal(100, GameDataManager.getCurrentRoleId());
        Assert.Equal(100, LTUIInterface.instance.GetSelectedRoleId());
        Assert.NotNull(GameObject.Find("GameRunPanel(Clone)"));
    }

    [Fact]
    public void ALockedRoleBoughtWithDiamondsInItsViewStartsTheRunAsItself()
    {
        // Sixty diamonds cover the price, so the role is bought and the run starts as 102.
        StartOnTheLockedRoleAndBuyIt(60);
        Engine.RunSeconds(3);
        Assert.Equal(1, Count(102));
        Assert.Equal(102, GameDataManager.getCurrentRoleId());
        Assert.NotNull(GameObject.Find("GameRunPanel(Clone)"));
    }

    [Fact]
    public void ARoleLevelUpTakesItsCoinsAndOneKeyMaxIsUnpaid()
    {
        Hub(3000, 0);
        ItemManager.instance.UpgradeItemTo(100, 3);
        Send("RolesPanel", "OnUpgrade");
        Send("UpgradePanel", "OnUpgrade");
        // With 3000 coins the step up from level 3 is refused and reaches billing, the one answer
        // ConfirmUnpaid expects.
        Assert.Equal(3, Level(100));
        ConfirmUnpaid();
        ItemManager.instance.AddItem(Coin, 9000);
        Send("UpgradePanel", "OnUpgrade");
        Assert.Equal(4, Level(100));
        // 3000 + 9000 = 12000 coins, less the 5000 the step to level 4 costs, leaves 7000.
        Assert.Equal(7000, Count(Coin));
        Send("UpgradePanel", "OnMaxUpgrade");
        // The one-key max leaves the level at 4.
        Assert.Equal(4, Level(100));
    }

    [Fact]
    public void XPStonesAreBoughtAndUsedWhileTheRolePropertiesAreOpenAndTheirXPSurvivesARestart()
    {
        Hub(2500, 0);
        Send("RolesPanel", "OpenRolePropertyUI");
        Assert.Equal(5, RolePropertyUI.instance.proItems.Count);
        Send("RolePropertyPanel", "OnKeyUpgrade");
        GameObject buy = UIManager.instance.GetPanel("XPStoneBuyPanel");
        // With no stones, the key upgrade opens the stone shop; one stone is bought for 2000 of
        // the 2500 coins.
        buy.SendMessage("SetNum1");
        buy.SendMessage("BuyXPStone");
        Assert.Equal(500, Count(Coin));
        Assert.Equal(1, Count(XPStone));
        Send("RolePropertyPanel", "OnKeyUpgrade");
        Send("XPStonePanel", "OnUseXPStone");
        Assert.Equal(0, Count(XPStone));
        // Using the stone spends it and gives 400 experience, which is read back after the save is
        // reloaded.
        Assert.Equal(400, RolePropertyManager.instance.GetExperence());
        ForgetInventory();
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.Equal(400, RolePropertyManager.instance.GetExperence());
    }

    [Fact]
    public void ThePetViewMovesTheCameraToThePetAndBack()
    {
        Hub(0, 0);
        StartSceneCtrl start = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
        Send("RolesPanel", "LookOnPet");
        Assert.Equal(new Vector3(2, 1.5f, -4), start.sceneCamera.transform.localPosition);
        // LookOnPet puts the camera at the pet's view; LookXiaoxinFromPet brings it back within
        // one second.
        start.SendMessage("LookXiaoxinFromPet");
        Engine.RunSeconds(1);
        Assert.Equal(new Vector3(0, 2, -6), start.sceneCamera.transform.localPosition);
    }

    [Fact]
    public void TasksAreClaimedOnceAndOnlyWhenTheirLevelIsUnlockedAndTheHubShowsTheNext()
    {
        Hub(0, 0);
        GameObject hub = UIManager.instance.GetPanel("RolesPanel");
        hub.transform.Find("task").SendMessage("OnBuyClick");
        Send("TaskGiftPanel", "OnBuyClick");
        Send("TaskGiftPanel", "OnBuyClick");
        // The second claim grants nothing, so two clicks yield 1000 coins.
        Assert.Equal(1000, Count(Coin));
        Assert.Equal("解锁第2关", hub.transform.Find("task").GetComponent<UI_TaskItem>().desMessage.text);
        // Task 2's level is still locked, so buying it grants no XP stone.
        UITaskManager.instance.BuyTask(2);
        Assert.Equal(0, Count(XPStone));
    }

    [Fact]
    public void TheTaskPanelsFirstShowTellsTheHubOfTheCurrentTaskWithoutAnException()
    {
        GameObject hub = Hub(0, 0);
        bool thrown = false;
        // Any exception logged during the panel's first show sets the flag.
        Application.RegisterLogCallback((text, stack, type) => thrown |= type == LogType.Exception);
        hub.transform.Find("task").SendMessage("OnBuyClick");
        Engine.RunSeconds(1);
        Assert.False(thrown);
        Assert.Equal("恭喜解锁第1关，领取金币礼包", TaskGiftUI.instance.desLabel.text);
    }

    [Fact]
    public void ATurretUpgradesForCoinsUpToItsStageCapThenEvolvesForDiamonds()
    {
        Hub(5000, 100);
        Send("RolesPanel", "OpenWeaponUI");
        for (int i = 0; i < 3; i++)
        {
            Send("WeaponPanel", "OnUpgradeEquip");
        }
        // Three taps raise the turret only to level 2 and spend 1000 coins, since the stage cap
        // stops the later two.
        Assert.Equal(2, Level(1100));
        Assert.Equal(4000, Count(Coin));
        Send("WeaponPanel", "OnEvoWeapon");
        Assert.Equal(1, UIWeaponManager.instance.GetEvoLevel(1100));
        // Evolving past the cap spends 60 of the 100 diamonds.
        Assert.Equal(40, Count(Diamond));
        Send("WeaponPanel", "OnKeyEvoWeapon");
        ConfirmUnpaid();
        // Send returns the panel, so its state after OnClose can be checked.
        Assert.False(Send("WeaponPanel", "OnClose").activeSelf);
    }

    [Fact]
    public void ARoleWeaponIsBoughtAndUpgradedAndItsOneKeyEvolveIsUnpaid()
    {
        Hub(1000, 60);
        Send("RolesPanel", "OpenRoleWeaponPanel");
        Send("UIRoleWeaponPanel", "OnBuyClick");
        Assert.Equal(1, Count(300));
        Assert.Equal(0, Count(Diamond));
        Send("UIRoleWeaponPanel", "OnUpgradeClick");
        Assert.Equal(2, Level(300));
        // The weapon cost the 60 diamonds and its upgrade the 1000 coins.
        Assert.Equal(0, Count(Coin));
        Send("UIRoleWeaponPanel", "OnOneKeyEvo");
        // The one-key evolve with nothing left goes to billing, unpaid, and the level stays 2.
        Assert.Equal(2, Level(300));
        ConfirmUnpaid();
    }

    [Fact]
    public void TheElectricDrawSpendsTheComponentsAndChipsAndGrantsAPrize()
    {
        Hub(0, 60);
        ItemManager.instance.AddItem(1400, 1);
        UIManager.instance.ShowPanel("ElectricityLotteryPanel");
        Send("ElectricityLotteryPanel", "OnGetRewardClick");
        GameObject chips = UIManager.instance.GetPanel("ElectricChipBuyPanel");
        // With no chips, the draw opens the chip shop; ChooseChipOne then buys 60 chips for the 60
        // diamonds.
        chips.SendMessage("ChooseChipOne");
        chips.SendMessage("OnBuyClick");
        Assert.Equal(60, Count(1404));
        Assert.Equal(0, Count(Diamond));
        Send("ElectricityLotteryPanel", "OnGetRewardClick");
        Assert.Equal(0, Count(1400));
        // The draw spends the single 1400 component and 15 chips, 60 - 15 = 45, and grants one
        // 1508.
        Assert.Equal(45, Count(1404));
        Assert.Equal(1, Count(1508));
    }

    [Fact]
    public void EquipmentIsBoughtAndUpgradedAndItsOneKeyMaxIsUnpaid()
    {
        Hub(2000, 60);
        Send("RolesPanel", "OpenEquipmentUI");
        Send("EquipmentPanel", "OnBuyEquipment");
        Assert.Equal(1, Count(850));
        Send("EquipmentPanel", "OnUpgradeEquip");
        Assert.Equal(2, Level(850));
        // The buy and the upgrade together use all 2000 coins and 60 diamonds.
        Assert.Equal(0, Count(Coin) + Count(Diamond));
        Send("EquipmentPanel", "OnUpgradeMax");
        Assert.Equal(2, Level(850));
        ConfirmUnpaid();
    }

    [Fact]
    public void TheGiftPacksOfTheHubAreMoneyAndGrantNothingUnpaid()
    {
        Hub(0, 0);
        Send("RolesPanel", "ShowEquipgif");
        Send("EquipGiftPanel", "OnBuyFightGift");
        // Each pack's buy adds one billing answer, so the expected total grows 1, 2, 3.
        ConfirmUnpaid(1);
        Send("RolesPanel", "ShowAutomFamily");
        Send("AutomanFamilyGiftPanel", "OnBuyAutomanFamilyGift");
        ConfirmUnpaid(2);
        Send("AutomanFamilyGiftPanel", "OnClose");
        // Waits past the close for the panel to hide.
        Engine.RunSeconds(1.2f);
        Assert.False(UIManager.instance.GetPanel("AutomanFamilyGiftPanel").activeSelf);
        Send("RolesPanel", "ShowWeaponGif");
        Send("UIWeaponGiftPanel", "OnBuyWeaponGift");
        ConfirmUnpaid(3);
        // None of the packs granted its items.
        Assert.Equal(0, Count(851) + Count(101) + Count(300));
    }
}
