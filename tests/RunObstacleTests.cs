using UnityEngine;
using Xunit;

// The run's obstacles, pick-ups, level mode and tutorial (issue 13).
public class RunObstacleTests : GameTest
{
    [Fact]
    public void ALevelRunThatMeetsItsTargetWinsGetsItsRewardsAndUnlocksTheNextLevel()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub(button: "StartGame_2", seconds: 0);  // level mode: the level select
        int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
        UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name).SendMessage("StartLevel", "1");  // level 1: run 1000 m
        Engine.RunSeconds(2.5f);
        Assert.True(GameControl.Instance.isLevelMode);
        Input.Swipe(-150, 0);                               // the left lane is clear
        Engine.RunSeconds(10);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Null(UIManager.instance.GetPanel(LevelModelResultTipUI.Name));
        Engine.RunSeconds(25);
        Assert.Equal("1000/1000", UI_ModelLevelGamePanel.instance.progressLabel.text);
        Assert.True(UIManager.instance.GetPanel(LevelModelResultTipUI.Name).activeSelf);
        Assert.True(LevelModelResultTipUI.isSuccess);
        Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(2, ModelLevelManager.instance.lastLevelIndex());
        UIManager.instance.GetPanel("UIOpenChestsPanel").SendMessage("OnClickChest", 3);   // the clearance chests, pushed on a win
        Engine.RunSeconds(2.5f);
        Assert.Equal(coins + 600, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }

    [Fact]
    public void ALostLevelRunOfARoleAboveLevelOneShowsTheFailResultWithItsPushAndGoesOnToTheDaysRewards()
    {
        StartAndSkipTheCG();
        ItemManager.instance.UpgradeItemTo(100, 2);
        StartRunFromTheHub(button: "StartGame_2", seconds: 0);
        UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name).SendMessage("StartLevel", "1");
        while (!UIManager.instance.GetPanel("ResurrectPanel")?.activeSelf ?? true)    // the middle lane's rock
            Engine.Frame();
        Engine.RunSeconds(1);
        UIManager.instance.GetPanel("ResurrectPanel").SendMessage("OnClose");
        Assert.Equal("挑战失败", UI_ModelLevelResultPanel.instance.resultLabel.text);
        Assert.NotEqual("", UI_ModelLevelResultPanel.instance.pushLabel.text);
        UI_ModelLevelResultPanel.instance.SendMessage("OnClose");
        Assert.True(UIManager.instance.GetPanel("UIDailyRewardPanel").activeSelf);
    }

    [Fact]
    public void AFirstRunsTutorialPromptWaitsForItsSwipeAndTheTutorialEndsOnce()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub(false);
        Assert.True(TutorialManager.Instance.IsTutorial);
        Engine.RunSeconds(0.6f);                            // the prompt, 30 m into the tutorial's segment
        GameObject leftPrompt = UIManager.instance.GetPanel("TutorialPanel").GetComponent<TutorialUI>().leftPanel;
        Assert.True(leftPrompt.activeSelf);
        Assert.True(Time.timeScale < 1f);
        Input.Swipe(150, 0);
        Engine.RunSeconds(0.3f);
        Assert.True(leftPrompt.activeSelf);
        Assert.Equal(0, PlayerControl.Instance.character.trackId);
        Input.Swipe(-150, 0);
        Engine.RunSeconds(0.3f);
        Assert.False(leftPrompt.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(-1, PlayerControl.Instance.character.trackId);
        Engine.RunSeconds(2f);                              // past the tutorial's end
        Assert.False(TutorialManager.Instance.IsTutorial);
        TutorialManager.Instance.Initialize();
        Assert.False(TutorialManager.Instance.IsTutorial);
    }

    // The scene's GameControl, asked whether the run is in level mode; its Start (the whole scene's start) does not run.
    static void GameControlWithoutItsStart()
    {
        GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
        control.enabled = false;
        typeof(GameControl).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, control);
    }

    // The player as the game scene holds it, standing at the start of the track, the run going.
    static PlayerControl Player()
    {
        new GameObject("Main Camera").AddComponent<CameraFollow>();
        GameControlWithoutItsStart();
        new GameObject("Managers", typeof(GroundManager), typeof(SpawnManager));
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<Healthy>();
        player.AddComponent<Character>();
        player.AddComponent<CharacterController>();
        PlayerControl control = player.AddComponent<PlayerControl>();
        player.AddComponent<CharacterEventReceiver>();
        Master.SetState(GameState.Running);
        Engine.Frame();
        return control;
    }

    [Fact]
    public void AnObstacleGroupShowsItsObstaclesAndCoinsAheadHidesThemBehindAndAHitHurtsThePlayer()
    {
        StartAndSkipTheCG();
        PlayerControl player = Player();
        GameObject ground = new GameObject("Ground");
        Ground segment = ground.AddComponent<Ground>();
        segment.StartPoint = new GameObject("StartPoint").transform;
        segment.EndPoint = new GameObject("EndPoint").transform;
        segment.StartPoint.parent = segment.EndPoint.parent = ground.transform;
        segment.EndPoint.localPosition = new Vector3(0, 0, 300);
        ObstacleGroup group = new GameObject("Obstacles").AddComponent<ObstacleGroup>();
        group.transform.parent = ground.transform;
        group.obstacleInfoList = new[] { Info(1, 200), Info(2, 20) };
        group.monsterInfoList = new MonsterFieldInfo[0];
        PickupSpawnGroupInfo coins = new PickupSpawnGroupInfo();
        coins.pickUpsPos = new[] { new Vector3(0, 0.5f, 10), new Vector3(0, 0.5f, 15) };
        coins.rotation = Quaternion.identity;
        group.pickupSpawnGroupInfos = new[] { coins };
        Engine.RunSeconds(0.5f);
        Assert.Equal(2, group.GetComponentsInChildren<PickupSpawn>().Length);

        ObstacleComponent[] shown = group.GetComponentsInChildren<ObstacleComponent>();
        ObstacleComponent bar = Assert.Single(shown);
        Assert.Equal(2, bar.obstacleID);
        Assert.Equal(20f, bar.transform.position.z);
        int hearts = player.character.healthy.HealthyValue;
        player.SendMessage("OnTriggerEnter", bar.GetComponent<Collider>());
        Assert.Equal(hearts - 1, player.character.healthy.HealthyValue);
        player.trans.position = new Vector3(0, 0, 90);      // the bar 70 m behind, the rock 110 m ahead
        Engine.RunSeconds(0.2f);
        Assert.False(bar.gameObject.activeSelf);
        Assert.Equal(1, Assert.Single(group.GetComponentsInChildren<ObstacleComponent>()).obstacleID);
        player.trans.position = Vector3.zero;
        segment.ResetSpawns();                              // recycled: put back, then shown again
        Engine.RunSeconds(0.5f);
        Assert.Equal(2, Assert.Single(group.GetComponentsInChildren<ObstacleComponent>()).obstacleID);
    }

    static ObstacleComponentFieldInfo Info(int id, float z)
    {
        ObstacleComponentFieldInfo info = new ObstacleComponentFieldInfo();
        info.obstacleID = id;
        info.localPosition = new Vector3(0, 0, z);
        info.localRotation = Quaternion.identity;
        info.localScale = Vector3.one;
        return info;
    }

    // A run from the hub (a first run plays the tutorial), on the track the host's game scene lays; the run starts 2 s after loading.
    internal static void StartRunFromTheHub(bool tutorialDone = true, float seconds = 2.5f, string button = "StartGame_1")
    {
        if (tutorialDone)
            PlayerPrefs.SetInt("IsTutorial", 0);
        GameObject hub = UIManager.instance.GetPanel("RolesPanel");
        hub.SendMessage("OnStartGameClick", hub.transform.Find(button).gameObject);
        UIManager.instance.GetPanel("DifficultyChoicePanel").SendMessage("Close");
        Engine.RunSeconds(seconds);
    }

    [Fact]
    public void OnTheRightLaneThePickUpsAreTakenWithTheirEventsThePadSpeedsUpAndTheShieldedPlayerRunsThroughTheBar()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        int props = 0;
        GameEventDispatcher.addListener("CHARACTER_GET_PROP_EVT", (sender, evt) => props++);
        Character character = PlayerControl.Instance.character;
        int hearts = character.healthy.HealthyValue;
        Input.Swipe(150, 0);
        Engine.RunSeconds(0.9f);
        Assert.Equal(2, props);                             // the magnet, then the shield
        Assert.True(character.isShield);
        Assert.Equal("sqdl_yuanjian_1", GameRunUI.instance.electricSprite.spriteName);  // the electric component between them
        Engine.RunSeconds(0.2f);
        Assert.True(character.isAcc);
        Engine.RunSeconds(1f);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(hearts, character.healthy.HealthyValue);
    }

    [Fact]
    public void ADeathTriggerKillsWhateverTheHeartsAndTheRevivalStartsAtTheSegmentsStart()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        Transform player = PlayerControl.Instance.trans;
        GameObject water = new GameObject("Water", typeof(DeadTrigger));
        BoxCollider box = water.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(12, 4, 1);
        water.transform.position = player.position + new Vector3(0, 1, 5);
        Engine.RunSeconds(0.5f);
        Assert.True(PlayerControl.Instance.character.healthy.isDie);
        Assert.True(PlayerControl.Instance.character.isDieByTrigger);
        Vector3 start = GroundManager.Instance.curGround.StartPoint.position;
        Assert.Equal(start, PlayerControl.Instance.character.rescurrectPoint);
        Engine.RunSeconds(2);
        UIManager.instance.GetPanel("ResurrectPanel").SendMessage("OnResurrection");   // the first revival is free
        Engine.Frame();
        Assert.False(PlayerControl.Instance.character.healthy.isDie);
        Assert.InRange(player.position.z, start.z, start.z + 2);
    }

    [Fact]
    public void AWeaponPickUpShowsItsGuideWhichWaitsForTheWeaponSkill()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub();
        GameObject weapon = new GameObject("Weapon", typeof(BoxCollider));
        weapon.tag = "Prop";
        weapon.GetComponent<BoxCollider>().isTrigger = true;
        weapon.AddComponent<PropSpawn>().propType = PropSpawnType.weaponItem;
        weapon.transform.position = PlayerControl.Instance.trans.position + new Vector3(0, 0.5f, 5);
        Engine.RunSeconds(1);
        Assert.True(GameRunUI.instance.WeaponSkllBtn.activeSelf);
        Assert.True(GameRunUI.instance.mGuidUI.rlContent.activeSelf);
        Assert.True(Time.timeScale < 0.5f);
        GameRunUI.instance.UseWeaponSkill();
        Assert.False(GameRunUI.instance.mGuidUI.rlContent.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLoadingPanelShowsTheProgressAndOneTipUntilTheRunStarts()
    {
        StartAndSkipTheCG();
        StartRunFromTheHub(seconds: 0.1f);
        LoadGameSceneUI loading = UIManager.instance.GetPanel("LoadGameScenePanel").GetComponent<LoadGameSceneUI>();
        Assert.True(loading.gameObject.activeSelf);
        Assert.StartsWith("加载中", loading.text.text);
        Assert.Single(loading.tipLabels, tip => tip.gameObject.activeSelf);
        Engine.RunSeconds(3);
        Assert.False(loading.gameObject.activeSelf);
    }
}
