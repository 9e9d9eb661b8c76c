using UnityEngine;
using Xunit;

// The run's obstacles, pick-ups, level mode and tutorial (issue 13).
public class RunObstacleTests : GameTest
{
    [Fact]
    public void ALevelRunThatMeetsItsTargetWinsAndGetsItsRewards()
    {
        StartAndSkipTheCG();
        ModelLevelManager.instance.CurLevelID = 2;          // level 2: pick up 20 coins
        LevelModelManager level = new GameObject("Managers").AddComponent<LevelModelManager>();
        level.Initialize();
        int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
        for (int i = 0; i < 19; i++)
            Assert.True(level.CompareTarget(LevelType.GetPickup));
        Assert.False(level.CompareTarget(LevelType.KillMonster));
        Assert.Equal("19/20", UI_ModelLevelGamePanel.instance.progressLabel.text);
        Assert.Null(UIManager.instance.GetPanel(LevelModelResultTipUI.Name));

        level.CompareTarget(LevelType.GetPickup);
        Assert.True(level.isComplete);
        Assert.True(UIManager.instance.GetPanel(LevelModelResultTipUI.Name).activeSelf);
        Assert.True(LevelModelResultTipUI.isSuccess);
        Assert.Equal(coins + 800, ItemManager.instance.GetItem(ItemID.Coin).Count);
    }

    [Fact]
    public void ATutorialPromptWaitsForItsGestureAndTheTutorialEndsOnce()
    {
        StartAndSkipTheCG();
        GameControlWithoutItsStart();
        TutorialManager tutorial = new GameObject("Managers").AddComponent<TutorialManager>();
        tutorial.Initialize();
        Assert.True(tutorial.IsTutorial);
        GameObject prompt = new GameObject("Tutorial");
        prompt.AddComponent<TutorialShow>().gesture = Gesture.Left;
        prompt.SendMessage("OnTriggerEnter", (Collider)null);
        Engine.RunSeconds(0.5f);
        GameObject leftPrompt = UIManager.instance.GetPanel("TutorialPanel").GetComponent<TutorialUI>().leftPanel;
        Assert.True(leftPrompt.activeSelf);
        Assert.True(Time.timeScale < 1f);

        SwipeDir swipe = SwipeDir.Right;
        tutorial.HandelInput(ref swipe);
        Assert.Equal(SwipeDir.None, swipe);
        Assert.True(leftPrompt.activeSelf);
        swipe = SwipeDir.Left;
        tutorial.HandelInput(ref swipe);
        Assert.Equal(SwipeDir.Left, swipe);
        Assert.False(leftPrompt.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        new GameObject("TutorialEnd").AddComponent<TutorialEnd>().SendMessage("OnTriggerEnter", (Collider)null);
        Assert.False(tutorial.IsTutorial);
        tutorial.Initialize();
        Assert.False(tutorial.IsTutorial);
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
    public void AnObstacleGroupShowsItsObstaclesAheadAndAHitHurtsThePlayer()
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
        Engine.RunSeconds(0.5f);

        ObstacleComponent[] shown = group.GetComponentsInChildren<ObstacleComponent>();
        ObstacleComponent bar = Assert.Single(shown);
        Assert.Equal(2, bar.obstacleID);
        Assert.Equal(20f, bar.transform.position.z);
        int hearts = player.character.healthy.HealthyValue;
        player.SendMessage("OnTriggerEnter", bar.GetComponent<Collider>());
        Assert.Equal(hearts - 1, player.character.healthy.HealthyValue);
        segment.ResetSpawns();                              // recycled: put back, then shown again
        Engine.RunSeconds(0.5f);
        Assert.Single(group.GetComponentsInChildren<ObstacleComponent>());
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

    [Fact]
    public void APickUpAddsItsItemAndFiresItsEvent()
    {
        StartAndSkipTheCG();
        PlayerControl player = Player();
        int events = 0, collected = GameDataManager.getVali(G_DataType.Coin_Collection, false);
        GameEventDispatcher.addListener("G_CollectionCoinEvent", (sender, evt) => events++);
        GameObject coin = new GameObject("Coin", typeof(BoxCollider));
        PickupSpawn pickup = coin.AddComponent<PickupSpawn>();
        pickup.spawnID = 1;
        pickup.pickupDatas = new[] { new PickupData { type = PickUpType.金币, num = 1 } };
        coin.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(collected + 1, GameDataManager.getVali(G_DataType.Coin_Collection, false));
        Assert.Equal(1, events);
        Assert.False(coin.activeSelf);
    }
}
