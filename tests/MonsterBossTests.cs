using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The run's fights on the objects the game scene holds: the player with its attack control, the monster manager, monsters from their prefabs.
public class MonsterBossTests : GameTest
{
    readonly PlayerControl player;

    public MonsterBossTests()
    {
        StartAndSkipTheCG();
        GameObject go = new GameObject("Player");
        go.tag = "Player";
        go.AddComponent<Character>().healthy = go.AddComponent<Healthy>();
        go.AddComponent<CharacterEventReceiver>();
        player = go.AddComponent<PlayerControl>();
        player.attackCtrl = go.AddComponent<PlayerAttackCtrl>();
        player.playerAnimCtrl = go.AddComponent<AnimatorControl>();
        player.playerModelCtrl = go.AddComponent<PlayerModelController>();
        player.attackCtrl.hpBarPrefab = (GameObject)Resources.Load("Monsters/HPBar", typeof(GameObject));
        new GameObject("Managers").AddComponent<MonsterManager>();
        MonsterManager.Instance.gameObject.AddComponent<SpawnManager>();
        MonsterManager.Instance.gameObject.AddComponent<SkillManager>();
        GameControl game = new GameObject("GameControl").AddComponent<GameControl>();
        game.enabled = false;
        typeof(GameControl).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, game);
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(CameraFollow));
        cam.tag = "MainCamera";
        Master.SetState(GameState.Running);
    }

    MonsterControl Monster(string name, Vector3 position)
    {
        GameObject go = SpawnManager.Instance.GetSpawnObjectByPrefab((GameObject)Resources.Load("Monsters/" + name, typeof(GameObject)));
        go.transform.position = position;
        go.SetActive(true);
        MonsterControl monster = go.GetComponent<MonsterControl>();
        monster.Init();
        MonsterManager.Instance.AddMonsterInGround(go.transform);
        return monster;
    }

    [Fact]
    public void PlayerMissilesKillAMonsterWhichFiresTheKillEventAndDropsAnAward()
    {
        MonsterManager.Instance.awards = new[] { new GameObject("Coin") };
        MonsterManager.Instance.awardRate = 1.01f;
        MonsterControl monster = Monster("Monster_1", new Vector3(0, 0, 20));
        List<object> kills = new List<object>();
        GameEventDispatcher.addListener("MONSTER_DIE_EVENT", (sender, evt) => kills.Add(sender));
        Engine.RunSeconds(0.5f);

        for (int i = 0; i < 3; i++)
        {
            Bullet missile = ((GameObject)Object.Instantiate(Resources.Load("Bullets/Missile_1", typeof(GameObject)))).GetComponent<Bullet>();
            missile.SetTarget(monster.monsterTrans);
            Engine.RunSeconds(1);
        }
        Assert.Single(kills);
        Assert.Same(monster, kills[0]);
        Assert.Equal(1, MonsterManager.Instance.monsterKilledNum);
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
    }

    [Fact]
    public void AMonsterThatReachesThePlayerBitesAHeartOff()
    {
        Monster("Monster_1", new Vector3(0, 0, 10));
        Engine.RunSeconds(4);
        Assert.Equal(2, player.character.healthy.HealthyValue);
    }

    [Fact]
    public void ACalledHelperAppearsBesideThePlayerAndAfterItsEntranceShootsTheMonsters()
    {
        new GameObject("UICamera", typeof(Camera), typeof(UICamera));
        NPCAutomManager helpers = new GameObject("NPCAutomManager").AddComponent<NPCAutomManager>();
        helpers.LeftAutomPosition = new GameObject("Left").transform;
        helpers.RightAutomPosition = new GameObject("Right").transform;
        helpers.LeftCamera = new GameObject("LeftCamera").AddComponent<Camera>();
        helpers.RightCamera = new GameObject("RightCamera").AddComponent<Camera>();
        helpers.petBullects = (GameObject)Resources.Load("Bullets/Missile_1", typeof(GameObject));
        Monster("Monster_2", new Vector3(0, 0, 30));
        Engine.Frame();

        helpers.CreateAutom(1, 2);
        Engine.Frame();
        Assert.Equal("Player_2(Clone)", helpers.RightAutomObj.name);
        Assert.Same(helpers.RightAutomPosition, helpers.RightAutomObj.transform.parent);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.True(helpers.RightCamera.enabled);

        Engine.RunSeconds(3);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.False(helpers.RightCamera.enabled);
        Assert.Equal(1, MonsterManager.Instance.monsterKilledNum);
    }

    [Fact]
    public void TheBossHealthBarOnTheHudFollowsItsHitsAndItsDeathPlaysTheVictoryCG()
    {
        UIManager.instance.ShowPanel("GameRunPanel");
        player.attackCtrl.isEnableWeapon = true;
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Bosses/BossGolza_1", typeof(GameObject)), new Vector3(0, 0, 20), Quaternion.identity);
        BossGolzaCtrl boss = go.GetComponent<BossGolzaCtrl>();
        Engine.RunSeconds(0.5f);
        Assert.Equal(BossGolzaCtrl.BossGolzaStats.移动, boss.stats);

        go.SendMessage("OnHurt", 40f);
        Engine.Frame();
        Assert.Equal(0.6f, GameRunUI.instance.bossBlood.value, 3);
        Assert.Equal("60/100", GameRunUI.instance.bossBloodLabel.text);

        go.SendMessage("OnHurt", 60f);
        Engine.Frame();
        Assert.Equal(BossGolzaCtrl.BossGolzaStats.死亡, boss.stats);
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.NotNull(Object.FindObjectOfType<BossGolzaCGCtrl>());
    }

    [Fact]
    public void EnteringADefenseStretchStartsTheMonsterWavesOfItsConfigWhichComeAtThePlayer()
    {
        GameObject stretch = (GameObject)Object.Instantiate(Resources.Load("Monsters/DefenseWaves_1", typeof(GameObject)), new Vector3(0, 0, 5), Quaternion.identity);
        Engine.Frame();
        stretch.SendMessage("OnTriggerEnter", player.gameObject.AddComponent<BoxCollider>());
        Engine.RunSeconds(2.5f);
        MonsterControl[] monsters = Object.FindObjectsOfType<MonsterControl>();
        Assert.Equal(3, monsters.Length);
        Assert.All(monsters, m => Assert.InRange(m.transform.position.z, 10f, 44.9f));
        Assert.Equal(stretch.GetComponent<MonsterGeneratorManager>(), player.attackCtrl.monsterGenManager);
        Assert.False(player.EnableInput);
    }
}

// The fights in a run from the hub, on the game scene the host builds.
public class RunFightTests : GameTest
{
    [Fact]
    public void TouchingAMonsterOnTheTrackShootsItAndTheHudCountsTheKill()
    {
        StartAndSkipTheCG();
        PlayerPrefs.SetInt("IsTutorial", 0);
        GameObject hub = UIManager.instance.GetPanel("RolesPanel");
        hub.SendMessage("OnStartGameClick", hub.transform.Find("StartGame_1").gameObject);
        UIManager.instance.GetPanel("DifficultyChoicePanel").SendMessage("Close");
        Engine.RunSeconds(2.3f);
        MonsterControl monster = Object.FindObjectOfType<MonsterControl>();
        for (int i = 0; i < 2; i++)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(monster.monsterTrans.position + Vector3.up);
            Input.Tap(screen.x, screen.y);
            Engine.RunSeconds(0.2f);
        }
        Assert.Equal("1", GameRunUI.instance.killMonsterLabel.text);
        Assert.Equal(GameState.Running, Master.GameState);
    }

    // No hub button starts this mode: the activity's entrance sets the mode and loads the game scene.
    [Fact]
    public void InTheCatchTheNpcRunTheNpcRunsAheadAndIsCaughtWhenThePlayerPassesIt()
    {
        StartAndSkipTheCG();
        PlayerPrefs.SetInt("IsTutorial", 0);
        LTUIInterface.instance.gameModel = GameModel.CatchNpc;
        LTUIInterface.instance.GotoGameScene();
        Engine.RunSeconds(2.3f);
        Input.Swipe(-150, 0);
        Engine.RunSeconds(1);
        NPCControl npc = NPCManager.Instance.npcControl;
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
        RunObstacleTests.StartRunFromTheHub(button: "StartGame_2", seconds: 0);               // level mode: the level select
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

        boss.SendMessage("OnHurt", 100f);
        Engine.RunSeconds(4);                                                                  // the victory CG
        Assert.True(LevelModelResultTipUI.isSuccess);
        Assert.True(UIManager.instance.GetPanel(LevelModelResultTipUI.Name).activeSelf);
        Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.True(boss == null);
    }
}
