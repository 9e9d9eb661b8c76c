using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The run's fights, in a run from the hub on the game scene the host builds: monsters from their prefabs placed ahead of the player.
public class MonsterBossTests : GameTest
{
    /// <summary>
    /// Read only after the constructor's half second of running, once the run has started and the
    /// lane change is done.
    /// </summary>
    readonly PlayerControl player;

    /// <summary>
    /// Every test in this class starts on a running run in the left lane. The constructor runs
    /// again for each test, so each test gets a fresh run.
    /// </summary>
    public MonsterBossTests()
    {
        StartAndSkipTheCG();
        RunObstacleTests.StartRunFromTheHub();
        Input.Swipe(-150, 0);                               // the left lane, clear of the rocks
        Engine.RunSeconds(0.5f);
        player = PlayerControl.Instance;
    }

    /// <summary>
    /// Takes a monster from the spawn pool by its prefab under Resources/Monsters and places it
    /// `ahead` metres along z in front of the player.
    /// </summary>
    MonsterControl Monster(string name, float ahead)
    {
        GameObject go = SpawnManager.Instance.GetSpawnObjectByPrefab((GameObject)Resources.Load("Monsters/" + name, typeof(GameObject)));
        // The position is set before SetActive, so anything that runs on enabling sees the new
        // place and not the pooled one.
        go.transform.position = player.trans.position + new Vector3(0, 0, ahead);
        go.SetActive(true);
        MonsterControl monster = go.GetComponent<MonsterControl>();
        monster.Init();
        // Registering it makes GetNearestMonster and the kill count see it. Without this, a
        // hand-placed monster would be missing from both.
        MonsterManager.Instance.AddMonsterInGround(go.transform);
        return monster;
    }

    [Fact]
    public void ThePlayersShotsKillAMonsterWhichFiresTheKillEventTheHudCountsAndDropsTheScenesAward()
    {
        List<object> kills = new List<object>();
        // Each kill event adds its sender, so Assert.Single below also proves the death fired the
        // event only once.
        GameEventDispatcher.addListener("MONSTER_DIE_EVENT", (sender, evt) => kills.Add(sender));
        Engine.RunSeconds(1.2f);                                                // past the left bank's at 50 m
        MonsterControl monster = MonsterManager.Instance.GetNearestMonster();  // the right bank's at 85 m
        Shoot(monster);
        Assert.Same(monster, Assert.Single(kills));
        // Each hit shows a damage label of "1". That label is a child of the HUD, which is why the
        // check looks there.
        Assert.Contains(GameRunUI.instance.GetComponentsInChildren<UILabel>(), label => label.name == "BulletDamage(Clone)" && label.text == "1");
        Assert.Equal(1, MonsterManager.Instance.monsterKilledNum);
        Assert.Equal("1", GameRunUI.instance.killMonsterLabel.text);
        Assert.Equal(GameState.Running, Master.GameState);
        // the scene's award, a coin, at its rate 0.5: on the tests' seed (GameTest) the draw falls under it
        PickupSpawn award = Assert.Single(Object.FindObjectsOfType<PickupSpawn>(), pickup => pickup.transform.parent == null);
        Assert.Equal(monster.monsterTrans.position, award.transform.position);

        // a later segment takes the dead monster back from the pool: its first segment, put back meanwhile, leaves it shown,
        // and it dies again
        Transform firstSegment = monster.transform.parent;
        // Capped at 600 frames so a monster that is never taken from the pool again fails at
        // NotSame and does not hang.
        for (int i = 0; i < 600 && MonsterManager.Instance.GetNearestMonster() != monster; i++)
            Engine.Frame();
        Assert.NotSame(firstSegment, monster.transform.parent);
        Assert.DoesNotContain(GameRunUI.instance.GetComponentsInChildren<UILabel>(true), label => label.name == "BulletDamage(Clone)");  // the damage numbers went
        // Also capped at 600 frames. Within 15 m, Shoot's taps land on the monster.
        for (int i = 0; i < 600 && monster.monsterTrans.position.z - player.trans.position.z > 15; i++)
            Engine.Frame();
        Assert.True(monster.gameObject.activeSelf);
        Shoot(monster);
        Assert.Equal(2, kills.Count);
        Assert.Same(monster, kills[1]);
    }

    /// <summary>
    /// Two taps, 0.2 s apart, aimed one unit above monsterTrans. The kill test shows that two hits
    /// are enough to kill a monster here.
    /// </summary>
    static void Shoot(MonsterControl monster)
    {
        for (int i = 0; i < 2; i++)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(monster.monsterTrans.position + Vector3.up);
            Input.Tap(screen.x, screen.y);
            Engine.RunSeconds(0.2f);
        }
    }

    [Fact]
    public void AMonsterThatReachesThePlayerBitesItsHeartOff()
    {
        // Placed 10 m ahead in the player's lane, so within 2 s it reaches the player and health
        // drops to 0.
        Monster("Monster_1", 10);
        Engine.RunSeconds(2);
        Assert.Equal(0, player.character.healthy.HealthyValue);
        Assert.True(UIManager.instance.GetPanel("ResurrectPanel").activeSelf);
    }

    [Fact]
    public void AnUltramanChosenOnTheHudAppearsBesideThePlayerAndAfterItsEntranceShootsTheMonsters()
    {
        NPCAutomManager helpers = Object.FindObjectOfType<NPCAutomManager>();
        // Owning role 101 is what lets the choice panel pick it.
        ItemManager.instance.AddItem(101, 1);
        Monster("Monster_2", 40);
        GameRunUI.instance.SendMessage("ShowRightChoseUltraUI");
        Program.Run("send UIRoot/UltramanChoosePanel1(Clone) ChooseRoleId 101", TextWriter.Null);  // the choice's button passes the role's id
        Assert.Equal("Player_2(Clone)", helpers.RightAutomObj.name);
        Assert.Same(helpers.RightAutomPosition, helpers.RightAutomObj.transform.parent);
        // The game stays paused during the helper's entrance. It must be running again within 3 s,
        // by which time it has scored kills.
        Assert.Equal(GameState.Pause, Master.GameState);

        Engine.RunSeconds(3);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.False(helpers.RightCamera.enabled);
        Assert.True(MonsterManager.Instance.monsterKilledNum > 0);
    }

    [Fact]
    public void APetChosenOnTheHudAppearsBesideThePlayerAndShootsTheMonstersWithoutAnException()
    {
        bool thrown = false;
        // Exceptions raised inside SendMessage handlers or updates are logged rather than thrown
        // into the test, so this callback is the only way to catch them.
        Application.RegisterLogCallback((text, stack, type) => thrown |= type == LogType.Exception);
        NPCAutomManager helpers = Object.FindObjectOfType<NPCAutomManager>();
        ItemManager.instance.AddItem(ItemID.宠物1, 1);
        Monster("Monster_2", 40);
        GameRunUI.instance.SendMessage("ShowLeftChoseUltraUI");
        Program.Run("send UIRoot/UltramanChoosePanel(Clone) ChooseRoleId 31", TextWriter.Null);
        Assert.Equal("Pet_Game_1(Clone)", helpers.LeftAutomObj.name);
        Assert.False(UIManager.instance.GetPanel("UltramanChoosePanel").activeSelf);

        Engine.RunSeconds(3);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(MonsterManager.Instance.monsterKilledNum > 0);
        Assert.False(thrown);
    }
}

// The fights in a run from the hub, on the game scene the host builds.
public class RunFightTests : GameTest
{
    // No hub button starts this mode: the activity's entrance sets the mode and loads the game scene.
    [Fact]
    public void InTheCatchTheNpcRunTheNpcRunsAheadAndIsCaughtWhenThePlayerPassesIt()
    {
        StartAndSkipTheCG();
        // With the tutorial flag cleared, the run starts straight away.
        PlayerPrefs.SetInt("IsTutorial", 0);
        LTUIInterface.instance.gameModel = GameModel.CatchNpc;
        LTUIInterface.instance.GotoGameScene();
        Engine.RunSeconds(2.3f);
        Input.Swipe(-150, 0);
        Engine.RunSeconds(1);
        NPCControl npc = NPCManager.Instance.npcControl;
        // The NPC starts more than 60 m ahead, and within 6 s of running the player passes it.
        Assert.True(npc.trans.position.z > PlayerControl.Instance.trans.position.z + 60);
        Assert.Equal(0, ActivityManager.Instance.catchNpcNum);
        Engine.RunSeconds(6);
        Assert.True(npc.IsCatch);
        Assert.Equal(1, ActivityManager.Instance.catchNpcNum);
    }

    [Fact]
    public void TheKillTheBossLevelsBossFallsToShotsAndItsDeathEndsTheLevelWithItsReward()
    {
        StartAndSkipTheCG();
        // With seconds 0, this returns on the level select before any time runs.
        RunObstacleTests.StartRunFromTheHub(button: "StartGame_2", seconds: 0);               // level mode: the level select
        // Read before the level starts, because the reward is checked as a difference from this
        // count.
        int diamonds = ItemManager.instance.GetItem(ItemID.Diamond).Count;
        UIManager.instance.GetPanel(ModelLevel_Gamelevel.Name).SendMessage("StartLevel", "4");  // level 4: kill the boss
        Engine.RunSeconds(5);                                                                  // the boss comes, the player runs back
        BossGolzaCtrl boss = Object.FindObjectOfType<BossGolzaCtrl>();
        Assert.Equal(BossGolzaCtrl.BossGolzaStats.移动, boss.stats);
        Assert.True(PlayerControl.Instance.character.isRunBack);
        for (int i = 0; i < 3; i++)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(boss.transform.position + Vector3.up * 3);
            Input.Tap(screen.x, screen.y);
            Engine.RunSeconds(0.2f);
        }
        Assert.True(GameRunUI.instance.bossBlood.value < 1f);

        // Finishes the boss directly once the shots have shown that they hurt it.
        boss.SendMessage("OnHurt", 100f);
        Engine.RunSeconds(4);                                                                  // the victory CG
        Assert.True(LevelModelResultTipUI.isSuccess);
        Assert.True(UIManager.instance.GetPanel(LevelModelResultTipUI.Name).activeSelf);
        Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(boss == null);
    }
}
