/*
 * Drives whole runs through the game's own panels and messages, then checks obstacles, pick-ups,
 * level mode and the tutorial against the laid track. Each test boots with StartAndSkipTheCG,
 * enters a run through StartRunFromTheHub, steers with Input.Swipe and moves time on with
 * Engine.RunSeconds or Engine.Frame. StartRunFromTheHub presses a hub button, closes the
 * difficulty choice and lets the engine run for the given seconds. Many assertions rest on where
 * the track places things, so the swipes and the seconds waited are tied to the distances noted
 * beside them. Shown turns an obstacle group into the ids of the obstacles it currently shows.
 */
using UnityEngine;
using Xunit;

// The run's obstacles, pick-ups, level mode and tutorial.
public class RunObstacleTests : GameTest
{
    [Fact]
    public void ALevelRunThatMeetsItsTargetWinsGetsItsRewardsAndUnlocksTheNextLevel()
    {
        StartAndSkipTheCG();
        // With seconds set to 0 the level select is still open, so StartLevel can be sent before
        // any time passes.
        StartRunFromTheHub(button: "StartGame_2", seconds: 0);  // level mode: the level select
        // The coin count is read here so that every later sum counts only what this level grants.
        int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
        UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name).SendMessage("StartLevel", "1");  // level 1: run 1000 m
        // Waits for the run to begin, so the following swipe is taken by a running player.
        Engine.RunSeconds(2.5f);
        Assert.True(GameControl.Instance.isLevelMode);
        Input.Swipe(-150, 0);                               // the left lane is clear
        Engine.RunSeconds(10);
        // Ten seconds in, the run is still going and no result panel exists yet, so the win is not
        // reported early.
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Null(UIManager.instance.GetPanel(LevelModelResultTipUI.Name));
        // Thirty-five seconds in all reach the 1000 m target, which the label shows as reached
        // over target.
        Engine.RunSeconds(25);
        Assert.Equal("1000/1000", UI_ModelLevelGamePanel.instance.progressLabel.text);
        Assert.True(UIManager.instance.GetPanel(LevelModelResultTipUI.Name).activeSelf);
        Assert.True(LevelModelResultTipUI.isSuccess);
        // The win alone adds 500 coins.
        Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(2, ModelLevelManager.instance.lastLevelIndex());
        UIManager.instance.GetPanel("UIOpenChestsPanel").SendMessage("OnClickChest", 3);   // the clearance chests, pushed on a win
        Engine.RunSeconds(2.5f);
        // Chest 3 adds 100 coins more, taking the gain to 600.
        Assert.Equal(coins + 600, ItemManager.instance.GetItem(ItemID.Coin).Count);
        int diamonds = ItemManager.instance.GetItem(ItemID.Diamond).Count;
        UIManager.instance.GetPanel("UIOpenChestsPanel").SendMessage("OnClickChest", 7);   // the VIP chest offers a non-VIP the chest gift
        UIChestGiftPanel gift = UIManager.instance.GetPanel("UIChestGiftPanel").GetComponent<UIChestGiftPanel>();
        Engine.RunSeconds(5.5f);                            // its tweens' chain ends by listing the gifts
        Assert.True(gift.Grid.gameObject.activeInHierarchy);
        // Two gifts are listed. Taking them free adds 10 diamonds and another 100 coins, so coins
        // end 700 above the start.
        Assert.Equal(2, gift.Grid.transform.childCount);
        gift.OnFreeGet();
        Assert.Equal(diamonds + 10, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.Equal(coins + 700, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }

    [Fact]
    public void ALostLevelRunOfARoleAboveLevelOneShowsTheFailResultWithItsPushAndGoesOnToTheDaysRewards()
    {
        StartAndSkipTheCG();
        // Item 100 is the role the hub starts on (see the default role in RunTests.StartRun). Here
        // it is raised to level 2, so the role that runs is above level one.
        ItemManager.instance.UpgradeItemTo(100, 2);
        StartRunFromTheHub(button: "StartGame_2", seconds: 0);
        UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name).SendMessage("StartLevel", "1");
        // The null-conditional makes a panel that was never created count as not yet shown, so the
        // loop keeps stepping frames.
        while (!UIManager.instance.GetPanel("ResurrectPanel")?.activeSelf ?? true)    // the middle lane's rock
            Engine.Frame();
        Engine.RunSeconds(1);
        // The revival offer is closed instead of taken, which ends the run and fills in the level
        // result panel.
        UIManager.instance.GetPanel("ResurrectPanel").SendMessage("OnClose");
        Assert.Equal("挑战失败", UI_ModelLevelResultPanel.instance.resultLabel.text);
        // The push line is checked only for being non-empty.
        Assert.NotEqual("", UI_ModelLevelResultPanel.instance.pushLabel.text);
        // Closing the result leads on to the daily rewards panel.
        UI_ModelLevelResultPanel.instance.transform.Find("BtnClose").SendMessage("OnClick");
        Assert.True(UIManager.instance.GetPanel("UIDailyRewardPanel").activeSelf);
    }

    [Fact]
    public void AFirstRunsTutorialPromptWaitsForItsSwipeAndTheTutorialEndsOnce()
    {
        StartAndSkipTheCG();
        // Passing false leaves the IsTutorial preference as the save has it, so this first run
        // plays the tutorial.
        StartRunFromTheHub(false);
        Assert.True(TutorialManager.Instance.IsTutorial);
        Engine.RunSeconds(0.6f);                            // the prompt, 30 m into the tutorial's segment
        GameObject leftPrompt = UIManager.instance.GetPanel("TutorialPanel").GetComponent<TutorialUI>().leftPanel;
        Assert.True(leftPrompt.activeSelf);
        // Time is slowed while the prompt waits for its swipe.
        Assert.True(Time.timeScale < 1f);
        // A right swipe is the wrong one: the prompt stays up and the player stays in lane 0.
        Input.Swipe(150, 0);
        Engine.RunSeconds(0.3f);
        Assert.True(leftPrompt.activeSelf);
        Assert.Equal(0, PlayerControl.Instance.character.trackId);
        // The left swipe the prompt asks for clears it, restores full time and moves the player to
        // lane -1.
        Input.Swipe(-150, 0);
        Engine.RunSeconds(0.3f);
        Assert.False(leftPrompt.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, PlayerControl.Instance.character.trackId);
        Engine.RunSeconds(2f);                              // past the tutorial's end
        Assert.False(TutorialManager.Instance.IsTutorial);
        // Initializing again must not bring the tutorial back once it has ended.
        TutorialManager.Instance.Initialize();
        Assert.False(TutorialManager.Instance.IsTutorial);
    }

    // The obstacle ids an obstacle group shows, in the order of the track.
    static int[] Shown(ObstacleGroup group)
    {
        // GetComponentsInChildren leaves out inactive children by default, so obstacles the group
        // hides drop out of the list.
        return System.Array.ConvertAll(group.GetComponentsInChildren<ObstacleComponent>(), obstacle => obstacle.obstacleID);
    }

    [Fact]
    public void AnObstacleGroupShowsItsObstaclesAheadHidesThemBehindTheRelayLaysItsSegmentAgainAndItsRockHurts()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        Input.Swipe(-150, 0);                               // the left lane is clear
        // The segment under the player at the start. The same object is checked again after the
        // relay lays it at the front.
        Ground segment = GroundManager.Instance.curGround;
        ObstacleGroup group = segment.transform.Find("Obstacles").GetComponent<ObstacleGroup>();
        Assert.Equal(new[] { 3, 2, 1 }, Shown(group));      // the right lane's pad, bar and rock, within 120 m
        Engine.RunSeconds(3.5f);                            // 50 m past them
        // Once the player is past them, the group hides all three.
        Assert.Empty(Shown(group));
        Engine.RunSeconds(4.5f);                            // the relay laid it again at the front, and the player is on it again
        // The segment now starts at 240 m.
        Assert.Equal(240f, segment.StartPoint.position.z);
        Assert.Equal(new[] { 3, 2, 1 }, Shown(group));
        // Index 2 is the third id shown, the rock, at 297 m, which is 57 m into the relaid
        // segment.
        Assert.Equal(297f, group.GetComponentsInChildren<ObstacleComponent>()[2].transform.position.z);
        Input.Swipe(150, 0);                                // the middle lane: the segment's rock at 285 m
        Engine.RunSeconds(3.5f);
        // The rock takes the hearts to zero, and the revival offer opens.
        Assert.Equal(0, PlayerControl.Instance.character.healthy.HealthyValue);
        Assert.True(UIManager.instance.GetPanel("ResurrectPanel").activeSelf);
    }

    // A run from the hub (a first run plays the tutorial), on the track the host's game scene lays; the run starts 2 s after loading.
    internal static void StartRunFromTheHub(bool tutorialDone = true, float seconds = 2.5f, string button = "StartGame_1")
    {
        // Setting the preference to 0 skips the tutorial; with false, the save decides.
        if (tutorialDone)
            PlayerPrefs.SetInt("IsTutorial", 0);
        GameObject hub = UIManager.instance.GetPanel("RolesPanel");
        // The pressed button goes along as the message argument. StartGame_2 leads to the level
        // select that the level tests use.
        hub.SendMessage("OnStartGameClick", hub.transform.Find(button).gameObject);
        // The difficulty choice opens on start and is closed straight away.
        UIManager.instance.GetPanel("DifficultyChoicePanel").SendMessage("Close");
        Engine.RunSeconds(seconds);
    }

    [Fact]
    public void OnTheRightLaneThePickUpsAreTakenWithTheirEventsThePadSpeedsUpAndTheShieldedPlayerRunsThroughTheBar()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        int props = 0;
        // Counts every prop pick-up event from here on.
        GameEventDispatcher.addListener(CharacterGetPropEvent.Name, (sender, evt) => props++);
        Character character = PlayerControl.Instance.character;
        int hearts = character.healthy.HealthyValue;
        Input.Swipe(150, 0);
        // In 0.9 s on the right lane, the player passes the magnet and the shield.
        Engine.RunSeconds(0.9f);
        Assert.Equal(2, props);                             // the magnet, then the shield
        Assert.True(character.isShield);
        Assert.Equal("sqdl_yuanjian_1", GameRunUI.instance.electricSprite.spriteName);  // the electric component between them
        Engine.RunSeconds(0.2f);
        // The pad's speed-up shows 0.2 s later.
        Assert.True(character.isAcc);
        Engine.RunSeconds(1f);
        Assert.Equal(GameState.Running, Master.GameState);
        // Shielded, the player passes the bar without losing a heart or ending the run.
        Assert.Equal(hearts, character.healthy.HealthyValue);
    }

    [Fact]
    public void ADeathTriggerKillsWhateverTheHeartsAndTheRevivalStartsAtTheSegmentsStart()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        Transform player = PlayerControl.Instance.trans;
        // Builds a death trigger by hand: a trigger box 12 m wide and 4 m high, 5 m ahead of the
        // player, wide enough to span lanes at x = -3, 0 and 3.
        GameObject water = new GameObject("Water", typeof(DeadTrigger));
        BoxCollider box = water.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(12, 4, 1);
        water.transform.position = player.position + new Vector3(0, 1, 5);
        Engine.RunSeconds(0.5f);
        Assert.True(PlayerControl.Instance.character.healthy.isDie);
        // Death here comes from the trigger, not from hearts running out.
        Assert.True(PlayerControl.Instance.character.isDieByTrigger);
        Vector3 start = GroundManager.Instance.curGround.StartPoint.position;
        // The revival point is set to the current segment's start.
        Assert.Equal(start, PlayerControl.Instance.character.rescurrectPoint);
        Engine.RunSeconds(2);
        UIManager.instance.GetPanel("ResurrectPanel").SendMessage("OnResurrection");   // the first revival is free
        Engine.Frame();
        Assert.False(PlayerControl.Instance.character.healthy.isDie);
        // One frame after the revival, the player is back within 2 m past that start.
        Assert.InRange(player.position.z, start.z, start.z + 2);
    }

    [Fact]
    public void AWeaponPickUpShowsItsGuideWhichWaitsForTheWeaponSkill()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        // A pick-up built by hand: a trigger box tagged Prop with a weapon-type PropSpawn, placed
        // 5 m ahead at half a metre up.
        GameObject weapon = new GameObject("Weapon", typeof(BoxCollider));
        weapon.tag = "Prop";
        weapon.GetComponent<BoxCollider>().isTrigger = true;
        weapon.AddComponent<PropSpawn>().propType = PropSpawnType.weaponItem;
        weapon.transform.position = PlayerControl.Instance.trans.position + new Vector3(0, 0.5f, 5);
        Engine.RunSeconds(1);
        Assert.True(GameRunUI.instance.WeaponSkllBtn.activeSelf);
        Assert.True(GameRunUI.instance.mGuidUI.rlContent.activeSelf);
        // The guide slows time below half while it waits.
        Assert.True(Time.timeScale < 0.5f);
        // Using the skill closes the guide and restores full time in the same call, without
        // waiting frames.
        GameRunUI.instance.UseWeaponSkill();
        Assert.False(GameRunUI.instance.mGuidUI.rlContent.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Engine.RunSeconds(2);                               // the run goes on at full speed
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLoadingPanelShowsTheProgressAndOneTipUntilTheRunStarts()
    {
        StartAndSkipTheCG();
        // 0.1 s is soon enough that the loading panel is still up.
        StartRunFromTheHub(seconds: 0.1f);
        LoadGameSceneUI loading = UIManager.instance.GetPanel("LoadGameScenePanel").GetComponent<LoadGameSceneUI>();
        Assert.True(loading.gameObject.activeSelf);
        Assert.StartsWith("加载中", loading.text.text);
        // Exactly one tip label is active.
        Assert.Single(loading.tipLabels, tip => tip.gameObject.activeSelf);
        Engine.RunSeconds(3);
        // Three seconds more pass the run's start, and the panel is gone.
        Assert.False(loading.gameObject.activeSelf);
    }
}
