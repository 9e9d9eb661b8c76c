/*
 * Plays ordinary runs from the role hub and checks game state, the HUD and rewards. Every test
 * begins with StartRun. It boots past the CG, marks the tutorial done and, if asked, comes back
 * through the main menu. It then selects a pet, adds and browses to a later role if one is wanted,
 * starts the run and waits 3 s. Panels are driven by SendMessage through Send, and Showing checks
 * that a panel exists and is active in the hierarchy. WatchForExceptions hooks the log so that any
 * logged exception sets thrown, which some tests assert at their end.
 */
using UnityEngine;
using Xunit;

// The run: from the role hub through GameControl, on the track the host's game scene lays.
public class RunTests : GameTest
{
    static bool Showing(string panel)
    {
        GameObject go = UIManager.instance.GetPanel(panel);
        // A panel never created counts as not showing. activeInHierarchy also treats a panel under
        // a hidden parent as not showing.
        return go != null && go.activeInHierarchy;
    }

    static void Send(string panel, string method)
    {
        UIManager.instance.GetPanel(panel).SendMessage(method);
    }

    // A first run past the CG, the tutorial already done: the hub's start, the difficulty, the loading.
    // A later role is owned and browsed to with the hub's next button. A returning player reaches the hub from the menu.
    void StartRun(int petId = -1, int role = 100, bool returning = false)
    {
        StartAndSkipTheCG();
        PlayerPrefs.SetInt("IsTutorial", 0);
        if (returning)
        {
            // Starting the scenes again on the same save makes this a returning player, who
            // reaches the hub from the main menu.
            Scenes.Start(saveFolder);
            Engine.RunSeconds(3);
            GameObject main = UIManager.instance.GetPanel("MainPanel");
            main.SendMessage("StartGame", main.transform.Find("StartGame_1").gameObject);   // the hub's start follows at once
        }
        // The pet is set before the hub is used. The default of -1 is passed as it stands.
        PetManager.SharedPetManager().SetSelectedPetId(petId);
        GameObject hub = UIManager.instance.GetPanel("RolesPanel");
        if (role > 100)
        {
            ItemManager.instance.AddItem(role, 1);
        }
        // One next press per id below the wanted role. For role 102 that is two presses, 100 to
        // 101 and 101 to 102, each given a second.
        for (int id = 100; id < role; id++)
        {
            hub.SendMessage("NextBtnClick");
            Engine.RunSeconds(1);
        }
        hub.SendMessage("OnStartGameClick", hub.transform.Find("StartGame_1").gameObject);
        Send("DifficultyChoicePanel", "Close");
        // Three seconds cover the loading and the run's start.
        Engine.RunSeconds(3);
    }

    bool thrown;

    void WatchForExceptions()
    {
        // The OR keeps thrown set once any exception is logged, and other log types leave it
        // unchanged. The callback stays registered for the rest of the test.
        Application.RegisterLogCallback((text, stack, type) => thrown |= type == LogType.Exception);
    }

    [Fact]
    public void ARunFromTheHubGoesOnAndPicksUpCoins()
    {
        StartRun();
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.True(Showing("GameRunPanel"));
        float distance = DynamicData.RunDistance;
        Engine.RunSeconds(0.3f);
        // In 0.3 s the run moves more than 5 m.
        Assert.True(DynamicData.RunDistance > distance + 5);
        // The opening coins give 4 within those 0.3 s, and the HUD shows the same count.
        Assert.Equal(4, GameDataManager.getVali(G_DataType.Coin_Collection));
        Assert.Equal("4", GameRunUI.instance.currentCoin.text);
    }

    [Fact]
    public void ASwipeLeftChangesLaneAndMissesTheRockAndASwipeUpJumps()
    {
        StartRun();
        Input.Swipe(-150, 0);
        Engine.RunSeconds(3);
        Assert.Equal(-1, PlayerControl.Instance.character.trackId);
        // Lane -1 sits at x = -3, compared to one decimal place.
        Assert.Equal(-3f, PlayerControl.Instance.trans.position.x, 1);
        Assert.Equal(GameState.Running, Master.GameState);
        Input.Swipe(0, 150);
        Engine.RunSeconds(0.3f);
        Assert.True(PlayerControl.Instance.character.isJump);
        // Mid-jump the player is above y = 1; a second later the jump has ended.
        Assert.True(PlayerControl.Instance.trans.position.y > 1);
        Engine.RunSeconds(1);
        Assert.False(PlayerControl.Instance.character.isJump);
    }

    [Fact]
    public void DeathOffersARevivalThenUnpaidGoesToGameOverWithTheCoinsGranted()
    {
        StartRun();
        // With no lane change, the middle lane's rock ends the run within 2 s.
        Engine.RunSeconds(2);
        Assert.Equal(GameState.Die, Master.GameState);
        Assert.True(Showing("ResurrectPanel"));
        // The first revival costs nothing and resumes the run at once.
        Send("ResurrectPanel", "OnResurrection");
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.False(Showing("ResurrectPanel"));

        Engine.RunSeconds(6);
        Assert.True(Showing("ResurrectPanel"));
        // The second revival asks for payment. Confirming it brings no revival and leads to game
        // over.
        Send("ResurrectPanel", "OnResurrection");
        Assert.True(Showing("PayConfirmDialog"));
        Send("PayConfirmDialog", "OnConfirm");
        Engine.RunSeconds(0.5f);
        Assert.Equal(GameState.Die, Master.GameState);
        Assert.True(Showing("GameOverPanel"));
        int collected = GameDataManager.getVali(G_DataType.Coin_Collection);
        int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
        Send("GameOverPanel", "OnRestart");
        Engine.RunSeconds(3);
        // The coins collected in the run are added to the inventory by the restart, which returns
        // the player to the hub.
        Assert.True(collected > 4);
        Assert.Equal(coins + collected, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.True(Showing("RolesPanel"));
    }

    [Fact]
    public void ARunWithRole102PausesContinuesAfterTheCountAndGoesBackToTheMainMenu()
    {
        WatchForExceptions();
        StartRun(role: 102);                                   // a later role runs as itself (Players/Player_3)
        Assert.Equal(102, GameDataManager.getCurrentRoleId());
        Send("GameRunPanel", "OnPause");
        Assert.Equal(GameState.Pause, Master.GameState);
        Assert.True(Showing("GamePausePanel"));
        float distance = DynamicData.RunDistance;
        Send("GamePausePanel", "ContinueGame");
        // During the continue count the distance stays put for 2 s. Running resumes by 3.2 s.
        Engine.RunSeconds(2);
        Assert.Equal(distance, DynamicData.RunDistance);
        Engine.RunSeconds(1.2f);
        Assert.Equal(GameState.Running, Master.GameState);

        Send("GameRunPanel", "OnPause");
        Send("GamePausePanel", "OnMenu");
        Send("BackMainPanel", "OnOk");
        Engine.RunSeconds(3);
        Assert.True(Showing("MainPanel"));
        // No exception was logged through the later role or the return to the menu.
        Assert.False(thrown);
    }

    [Fact]
    public void ARoleUpgradeFromThePauseGivesThePlayerTheNewHeartAndTheHubComesBackAfterIt()
    {
        // WatchForExceptions is called after StartRun here, so only exceptions from the pause
        // onward count.
        StartRun(returning: true);
        WatchForExceptions();
        Send("GameRunPanel", "OnPause");
        Send("GamePausePanel", "OnUpgrade");
        Engine.RunSeconds(1);
        // The upgrade gives the second heart that the first rock later takes.
        Send("UpgradePanel", "OnUpgrade");
        Send("GamePausePanel", "ContinueGame");
        Engine.RunSeconds(6);
        Assert.Equal(GameState.Running, Master.GameState);     // the first rock took one of two hearts
        // the pause's menu, then the menu's start: the hub comes back with the role's model built, and nothing threw
        Send("GameRunPanel", "OnPause");
        Send("GamePausePanel", "OnMenu");
        Send("BackMainPanel", "OnOk");
        Engine.RunSeconds(3);
        GameObject main = UIManager.instance.GetPanel("MainPanel");
        main.SendMessage("StartGame", main.transform.Find("StartGame_1").gameObject);
        Engine.RunSeconds(1);
        Assert.False(thrown);
        // The hub's boat carries exactly one role model at pos1.
        Assert.Equal(1, GameObject.Find("Start").GetComponent<StartSceneCtrl>().Boat.Find("pos1").childCount);
    }

    [Fact]
    public void TheHudMagnetUsesOneMagnetOnThePlayer()
    {
        StartRun();
        Input.Swipe(-150, 0);
        ItemManager.instance.AddItem(ItemID.Magnet, 1);
        Send("GameRunPanel", "UseMagnet");
        Assert.True(PlayerControl.Instance.character.isMagnet);
        // The HUD button spends the single magnet just added.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Magnet).Count);
        Engine.RunSeconds(10.5f);
        // The magnet has worn off within 10.5 s.
        Assert.False(PlayerControl.Instance.character.isMagnet);
    }

    [Fact]
    public void ThePetsSkillFromTheHudDrawsTheCoinsForItsTimeThenEnds()
    {
        // Pet 31 is selected so that its skill is available on the HUD.
        StartRun(31);
        Input.Swipe(-150, 0);
        Send("GameRunPanel", "UsePetSkill");
        Assert.True(SkillManager.Instance.isPetSkilling);
        Engine.RunSeconds(2);
        Assert.True(GameDataManager.getVali(G_DataType.Coin_Collection) > 4);
        Engine.RunSeconds(3.2f);
        // About 5.2 s after use the skill has ended, and it leaves no magnet behind.
        Assert.False(SkillManager.Instance.IsSkilling());
        Assert.False(PlayerControl.Instance.character.isMagnet);
    }
}
