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
        new GameObject("GameControl").AddComponent<GameControl>().enabled = false;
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
}
