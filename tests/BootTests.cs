/*
 * Boots the game on the test's save folder and steps the engine clock to check which panels a
 * first and a returning player see. A first run shows the privacy terms, agreeing to them brings
 * up the opening CG with its skip panel, and skipping reaches the role hub. The later tests boot
 * once, call ForgetInventory and start again on the same folder, so the second boot reads what the
 * first saved.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    static bool Showing(string panel)
    {
        GameObject go = UIManager.instance.GetPanel(panel);
        // A missing panel counts as not showing, and activeInHierarchy also counts a panel under
        // an inactive parent as hidden.
        return go != null && go.activeInHierarchy;
    }

    void BootAndSkipTheCG()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.True(Showing("UIUserPrivacy"));
        // The CG isn't made until the terms are agreed to; it is found after agreement, once the
        // skip panel shows.
        Assert.Null(GameObject.Find("CGStart(Clone)"));
        UIManager.instance.GetPanel("UIUserPrivacy").SendMessage("OnclickAgreement");
        Engine.RunSeconds(1);
        Assert.True(Showing("SkipCGPanel"));
        Assert.NotNull(GameObject.Find("CGStart(Clone)"));
        UIManager.instance.GetPanel("SkipCGPanel").SendMessage("SkipCG");
        Engine.RunSeconds(1);
    }

    [Fact]
    public void ANewPlayerSeesTheOpeningCGThenTheRoleHub()
    {
        BootAndSkipTheCG();
        Assert.True(Showing("RolesPanel"));
        Assert.False(Showing("SkipCGPanel"));
        Assert.Null(GameObject.Find("CGStart(Clone)"));
        Assert.True(LTUIInterface.instance.IsCgStartPlay);
        Engine.RunSeconds(1);                               // the fight value counts up to the role's
        Assert.Contains(UIManager.instance.GetPanel("RolesPanel").GetComponentsInChildren<UI_SpriteLabel>(), label => label.name == "fightValue" && label.mText == "1200");
    }

    [Fact]
    public void AReturningPlayerGetsTheMainMenuAndStartsFromIt()
    {
        BootAndSkipTheCG();
        ForgetInventory();
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.True(Showing("MainPanel"));
        Assert.True(Showing("UISignInPanel"));
        Assert.False(Showing("RolesPanel"));

        GameObject mainPanel = UIManager.instance.GetPanel("MainPanel");
        // The StartGame_1 button object is passed as the handler's argument.
        mainPanel.SendMessage("StartGame", mainPanel.transform.Find("StartGame_1").gameObject);
        Engine.RunSeconds(1);
        Assert.False(Showing("MainPanel"));
        Assert.True(Showing("RolesPanel"));
        Assert.Equal(GameModel.NormalType, LTUIInterface.instance.gameModel);
    }

    [Fact]
    public void TheMenusDifficultyStartRunsTheNormalModeWithTheSavedRole()
    {
        BootAndSkipTheCG();
        ItemManager.instance.AddItem(102, 1);                           // the save's role: an owned one other than the first
        LTUIInterface.instance.SelectRole(102);
        ForgetInventory();
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        UIManager.instance.GetPanel("MainPanel").SendMessage("ShowDifficultChoice");
        // Closing the difficulty choice starts the run here. Three seconds later the game is
        // running in normal mode with role 102, and the role hub is not shown.
        UIManager.instance.GetPanel("DifficultyChoicePanel").SendMessage("Close");
        Engine.RunSeconds(3);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Equal(GameModel.NormalType, LTUIInterface.instance.gameModel);
        Assert.Equal(102, GameDataManager.getCurrentRoleId());
        Assert.False(Showing("RolesPanel"));
    }
}
