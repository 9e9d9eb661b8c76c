/*
 * Enters each mode the way a player does, by messages sent to named UI panels and by simulated
 * frames, swipes and taps, then checks HUD labels, monster counts, item counts and the game state.
 * EnterFromTheHub and EnterTheMelee start from the menu past the CG and leave the player running;
 * DieUnrevived ends a run at the game-over panel. The waits in seconds give the scenes time to
 * act, so shortening one can make a later assertion read stale state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The other modes from the role hub: the endless pet boss, the tower endless, the monster melee.
public class ModeTests : GameTest
{
    /// <summary>
    /// The result of GetPanel is used unchecked, so the panel must already be loaded.
    /// </summary>
    static void Send(string panel, string method)
    {
        UIManager.instance.GetPanel(panel).SendMessage(method);
    }

    // A first run past the CG, the tutorial done; the hub's button for the mode, the difficulty, the loading;
    // the player keeps to the left lane, clear of the rocks.
    void EnterFromTheHub(string method)
    {
        StartAndSkipTheCG();
        PlayerPrefs.SetInt("IsTutorial", 0);
        Send("RolesPanel", method);
        // Closes the difficulty prompt the mode's button brings up; the three seconds after it let
        // the game scene load, after which the hub must be hidden.
        Send("DifficultyChoicePanel", "Close");
        Engine.RunSeconds(3);
        Assert.False(UIManager.instance.GetPanel("RolesPanel").activeSelf);
        Input.Swipe(-150, 0);
    }

    [Fact]
    public void AnEndlessRunsPetBossComesAheadChargesAtItsIceKillItAndItsChestGrantsTheKillsReward()
    {
        EnterFromTheHub("EnterEndless");
        UIEndlessGamePanel hud = UIEndlessGamePanel.instance;
        // The HUD names the first boss with index 1; after the kill it moves to 2, as checked
        // further down.
        Assert.Equal("Boss名称--1", hud.BossName.text);
        Engine.RunSeconds(16);
        PetBossCtrl boss = PetBossCtrl.Instance;
        // Sixteen seconds into the run the boss must be more than 10 units ahead of the player
        // along z and at full health.
        Assert.True(boss.transform.position.z > PlayerControl.Instance.trans.position.z + 10);
        Assert.Equal("1000 / 1000", hud.BossHealthLbl.text);
        // GameObject.Find matches active objects only, so this steps frames until the boss's ice
        // is shown.
        while (GameObject.Find("PetBossIce") == null)
            Engine.Frame();
        Input.Swipe(150, 0);
        Engine.RunSeconds(2);
        // The charge into the ice takes 450 off the boss: 1000 - 450 = 550.
        Assert.Equal("550 / 1000", hud.BossHealthLbl.text);
        // The health bar hides once the boss is dead; the swipe after it returns the player to the
        // left lane.
        while (hud.BossHealthObj.activeSelf)
            Engine.Frame();
        Input.Swipe(-150, 0);
        Engine.RunSeconds(1);
        Assert.Equal("Boss名称--2", hud.BossName.text);
        Assert.True(hud.IsRewardPosVisible());

        int fragments = ItemManager.instance.GetItem(1040).Count;
        Send("UIEndlessGamePanel", "OnClickPetIcon");
        Engine.RunSeconds(1);
        // Opening the pet icon pauses the game until the reward panel is closed.
        Assert.Equal(GameState.Pause, Master.GameState);
        // Sends the chest's open-animation end straight to it, so the reward is granted without
        // waiting on the animation.
        hud.ChestPos.transform.GetChild(0).SendMessage("PlayChestOpenEnd");
        Assert.Equal(fragments + 1, ItemManager.instance.GetItem(1040).Count);
        // The kill count is stored under a key carrying the boss index, here 1.
        Assert.Equal(1, PlayerUtils.GetInt("KillBossCount__1", 0));
        Send("UIEndlessRewardPanel", "OnClose");
        Assert.Equal(GameState.Running, Master.GameState);
    }
    /// <summary>
    /// FindObjectsOfType returns active objects only, so pooled monsters that are hidden are not
    /// counted.
    /// </summary>
    static int Monsters()
    {
        return Object.FindObjectsOfType<MonsterControl>().Length;
    }

    [Fact]
    public void ATowerRunsWaveBitesTheTowerAndTheSuperBombClearsItForTheLastWave()
    {
        EnterFromTheHub("EnterTowerEndless");
        GameRunUI hud = GameRunUI.instance;
        // Bounded at 300 frames, so an alert that never shows fails the text assertion instead of
        // hanging the test.
        for (int i = 0; i < 300 && !hud.towerAlertObj.activeSelf; i++)
            Engine.Frame();
        Assert.Equal("第1波敌人即将来临", hud.towerAlertLabel.text);
        // the call hint, 2 s after the wave's alert: a click on it asks for the helper, which this player doesn't own
        Assert.False(hud.useCallBtnObj.activeSelf || hud.useLeftCallBtnObj.activeSelf);
        Engine.RunSeconds(2.1f);
        // The hint may appear on either side, so whichever one is shown is clicked.
        GameObject hint = hud.useCallBtnObj.activeSelf ? hud.useCallBtnObj : hud.useLeftCallBtnObj;
        Assert.True(hint.activeSelf);
        hint.SendMessage("OnClick");
        // The player owns no helper, so the click opens the locked-role view instead of calling
        // one.
        Assert.True(UIManager.instance.GetPanel(LockRoleViewUI.Name).activeSelf);
        Send(LockRoleViewUI.Name, "OnClose");
        Engine.RunSeconds(1);
        Assert.True(GameRunUI.instance.towerSkill.activeSelf);
        Assert.Equal(2, Monsters());
        ItemManager.instance.AddItem(ItemID.Bomb, 1);
        Send("GameRunPanel", "UseSuperBomp");
        // The single bomb granted is spent on use, leaving the count at 0.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Bomb).Count);
        Engine.RunSeconds(1);
        Assert.Equal(0, Monsters());
        Assert.Equal("最后一波敌人即将来临", GameRunUI.instance.towerAlertLabel.text);
        // With the first wave cleared, the label reads 1/2 and the alert announces the last wave.
        Assert.Equal("1/2", GameRunUI.instance.waveLabel.text);
        DefenseTowerCtrl tower = GameObject.Find("TowerEndless/Tower").GetComponent<DefenseTowerCtrl>();
        Engine.RunSeconds(10);
        // Ten seconds of the last wave leave the tower below 10 health while the player stays no
        // more than 10 units past it.
        Assert.True(tower.health < 10);
        Assert.True(PlayerControl.Instance.trans.position.z < tower.transform.position.z + 10);    // the player holds the line
        // left alone, the last wave brings the tower down, then its bite costs the player
        for (int i = 0; i < 900 && !(UIManager.instance.GetPanel("ResurrectPanel")?.activeSelf ?? false); i++)
            Engine.Frame();
        // The wait before this is bounded at 900 frames, and its ?. with ?? false treats a
        // ResurrectPanel not yet created as not shown.
        Assert.False(tower.IsActive);
        Assert.True(UIManager.instance.GetPanel("ResurrectPanel").activeSelf);
    }

    [Fact]
    public void AHelperCalledAtATowerWaveShootsItsMonsters()
    {
        EnterFromTheHub("EnterTowerEndless");
        for (int i = 0; i < 300 && !GameRunUI.instance.towerAlertObj.activeSelf; i++)
            Engine.Frame();
        Engine.RunSeconds(3);
        Assert.Equal(2, Monsters());
        ItemManager.instance.AddItem(ItemID.宠物1, 1);
        GameRunUI.instance.SendMessage("ShowLeftChoseUltraUI");
        // Sends ChooseRoleId with 31, the id PetDrawTests names Pet1, to the cloned choose panel
        // through the program's command line; TextWriter.Null drops the command's output.
        Program.Run("send UIRoot/UltramanChoosePanel(Clone) ChooseRoleId 31", System.IO.TextWriter.Null);
        Engine.RunSeconds(3);
        // Fewer than two monsters means the helper's shots killed at least one within three
        // seconds.
        Assert.True(Monsters() < 2);
    }

    [Fact]
    public void AMissileOnTheWaveAtTheLineKillsItsMonstersSparingThePlayerAndTheSuperShieldSparesTheTower()
    {
        EnterFromTheHub("EnterTowerEndless");
        ItemManager.instance.AddItem(ItemID.Missile, 1);
        ItemManager.instance.AddItem(ItemID.Shield, 1);
        Engine.RunSeconds(9);     // the wave at the line
        Assert.Equal(2, Monsters());
        Send("GameRunPanel", "UseMissileClick");
        // The tap at screen point (640, 460) aims the missile between its press and its release,
        // 0.1 s apart.
        Input.Tap(640, 460);
        Engine.RunSeconds(0.1f);
        Send("GameRunPanel", "UseMissileRelease");
        Engine.RunSeconds(1);
        Assert.Equal(0, Monsters());
        Assert.Equal(1, PlayerControl.Instance.character.healthy.HealthyValue);    // one heart at role level 1
        DefenseTowerCtrl tower = GameObject.Find("TowerEndless/Tower").GetComponent<DefenseTowerCtrl>();
        // The health is recorded before the shield goes up, so any loss over the next nine seconds
        // shows in the final comparison.
        float health = tower.health;
        Send("GameRunPanel", "UseSuperShield");
        Engine.RunSeconds(9);
        // Monsters are still on the field, so the unchanged health is due to the shield and not to
        // an empty field.
        Assert.True(Monsters() > 0);
        Assert.Equal(health, tower.health);
    }

    void EnterTheMelee()
    {
        StartAndSkipTheCG();
        PlayerPrefs.SetInt("IsTutorial", 0);
        UIActivityManager.Instance.HasUpdateUserInfo = true;
        Send("RolesPanel", "EnterActivity");
        Send("DifficultyChoicePanel", "Close");
        // OnActivity2 picks the melee from the activity list and EnterMonsterModelPanel starts it;
        // the sixteen seconds cover the load and the first wave's arrival.
        Send("ActivityListPanel", "OnActivity2");
        Send("MonsterModelShowPane", "EnterMonsterModelPanel");
        Engine.RunSeconds(16);
        Assert.False(UIManager.instance.GetPanel("RolesPanel").activeSelf);
    }

    [Fact]
    public void AMonsterMeleeFromTheActivityListRunsItsWavesAndShowsItsResultWhenLeftUntouched()
    {
        EnterTheMelee();
        Assert.Equal("第1波敌人即将来临", GameRunUI.instance.towerAlertLabel.text);
        Assert.Equal(2, Monsters());
        ItemManager.instance.AddItem(ItemID.Bomb, 1);
        Send("GameRunPanel", "UseSuperBomp");
        // One bomb clears the two monsters of the first wave, and three seconds later the second
        // wave is announced.
        Engine.RunSeconds(3);
        Assert.Equal("第2波敌人即将来临", GameRunUI.instance.towerAlertLabel.text);
        // Left alone for 45 seconds, the remaining waves run out and the result panel shows.
        Engine.RunSeconds(45);
        Assert.True(UIManager.instance.GetPanel("MonsterModelResultPanel").activeSelf);
    }

    [Fact]
    public void AMeleeKillOfTheSecondRoundDropsItsDiamond()
    {
        EnterTheMelee();
        int diamonds = ItemManager.instance.GetItem(ItemID.Diamond).Count;
        // One bomb per wave, five seconds apart, over three waves; the kills together are expected
        // to add exactly 2 diamonds.
        ItemManager.instance.AddItem(ItemID.Bomb, 3);
        for (int wave = 0; wave < 3; wave++)
        {
            Send("GameRunPanel", "UseSuperBomp");
            Engine.RunSeconds(5);
        }
        Assert.Equal(diamonds + 2, ItemManager.instance.GetItem(ItemID.Diamond).Count);
    }

    [Fact]
    public void TheGameOversToyCardAndExchangeOpenTheToyExchange()
    {
        EnterFromTheHub("EnterEndless");
        ItemManager.instance.AddItem(ItemID.TOY_1, 2);
        DieUnrevived();
        GameObject over = UIManager.instance.GetPanel("GameOverPanel");
        // OnItemClick takes the clicked slot object as its argument, here the Items/2 child of the
        // game-over panel.
        over.SendMessage("OnItemClick", over.transform.Find("Items/2").gameObject);
        Transform toys = UIManager.instance.GetPanel("ToyExchangePanel").transform;
        Assert.True(toys.gameObject.activeSelf);
        Assert.Equal("2张", toys.Find("toyCard2Num").GetComponent<UILabel>().text);     // each toy card counted
        Assert.Equal("0张", toys.Find("toyCard1Num").GetComponent<UILabel>().text);
        Send("ToyExchangePanel", "OnClose");
        // Once the exchange is closed, the game-over panel's showExchange opens the same panel
        // again.
        Send("GameOverPanel", "showExchange");
        Assert.True(UIManager.instance.GetPanel("ToyExchangePanel").activeSelf);
    }
    [Fact]
    public void AtTheTowersDefenseLineTheDriverButtonPutsThePlayerOnTheTurretWhoseEmitterIsTheWeapon()
    {
        EnterFromTheHub("EnterTowerEndless");
        Engine.RunSeconds(4);
        // Four seconds in, the run reaches the defense line, where the driver button appears.
        Assert.True(GameRunUI.instance.DriverButton.activeSelf);
        Send("GameRunPanel", "OnDriverClick");
        Engine.RunSeconds(2);
        PlayerControl player = PlayerControl.Instance;
        // On the turret the player's weapon is the turret's cloned emitter, the character is
        // riding, and the button hides.
        Assert.Equal("Driver_1(Clone)", player.attackCtrl.weapon.name);
        Assert.True(player.character.isRide);
        Assert.False(GameRunUI.instance.DriverButton.activeSelf);
    }

    [Fact]
    public void AnEndlessRunPastTheDaysThirtyKillsOpensThatChestOnTheDaysRewardsAndGivesItsCoins()
    {
        EnterFromTheHub("EnterEndless");
        EndlessManager.instance.KillEnemyCount = 29;                // the day's kills before this run
        ItemManager.instance.AddItem(ItemID.Bomb, 1);
        Send("GameRunPanel", "UseSuperBomp");                      // the monsters on screen
        Engine.RunSeconds(1);
        // A NEW_MONSTER_COUNT above 0 confirms that the bomb killed, taking the day's kills from
        // 29 to at least 30.
        Assert.True(GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false) > 0);
        DieUnrevived();
        Send("GameOverPanel", "OnRestart");
        // Coins are read after the restart message, so only what the daily rewards panel grants is
        // measured: 500 for the thirty-kills chest.
        int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
        Engine.RunSeconds(6);                                       // the panel's tweens count to 30 and open the chest
        Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }
    // The run's end as the game gives it: the middle lane's rock, the free revive, then the paid one, refused.
    static void DieUnrevived()
    {
        Input.Swipe(150, 0);
        // The lifted ! on a null activeSelf stays null and ?? true keeps looping, so a panel not
        // yet created counts as not shown; this loop has no frame bound.
        while (!UIManager.instance.GetPanel("ResurrectPanel")?.activeSelf ?? true)
            Engine.Frame();
        Send("ResurrectPanel", "OnResurrection");
        Engine.RunSeconds(1);
        // The panel exists after the first revive, so no null check is needed while waiting for
        // the second death.
        while (!UIManager.instance.GetPanel("ResurrectPanel").activeSelf)
            Engine.Frame();
        Send("ResurrectPanel", "OnResurrection");
        // The paid revive goes to billing, which answers unpaid, so the run ends at the game-over
        // panel.
        Send("PayConfirmDialog", "OnConfirm");
    }

    [Fact]
    public void AnEndlessRunsEndLeadsThroughTheDailyRewardsToTheHomelandWhoseCollectRunGrantsTheMaterials()
    {
        EnterFromTheHub("EnterEndless");
        DieUnrevived();
        Send("GameOverPanel", "OnRestart");
        // OnRestart leads through the daily rewards panel, which must be closed before the
        // homeland panel takes messages.
        Assert.True(UIManager.instance.GetPanel("UIDailyRewardPanel").activeSelf);
        Send("UIDailyRewardPanel", "OnClose");
        Engine.RunSeconds(3);
        Send("UIHomelandPanel", "OnRebuildClick");
        // With no materials owned yet, the rebuild goes to the shortage panel.
        Assert.True(UIManager.instance.GetPanel("UILackOfMaterialPanel").activeSelf);

        // The collect button starts a run; three seconds load it before the player moves to the
        // left lane.
        Send("UIHomelandPanel", "OnCollectClick");
        Engine.RunSeconds(3);
        Assert.False(UIManager.instance.GetPanel("RolesPanel").activeSelf);
        Input.Swipe(-150, 0);
        Engine.RunSeconds(5);
        UIEndlessGamePanel hud = UIEndlessGamePanel.instance;
        Assert.False(hud.LeftSlider.activeSelf);
        // Five seconds into the collect run the left slider is hidden and each of the three
        // material counters reads ×1.
        Assert.Equal(new[] { "×1", "×1", "×1" }, new[] { hud.MatCountA.text, hud.MatCountB.text, hud.MatCountC.text });
        DieUnrevived();
        // Dying keeps the collected materials: one each of 1600, 1601 and 1602.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 1600, 1601, 1602 }.Select(id => ItemManager.instance.GetItem(id).Count));
    }
}
