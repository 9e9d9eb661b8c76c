/*
 * Checks the static event dispatcher: listeners added by tag hear StartGame's health event and
 * then one collection event per addVal, while the values add up. The try/finally removes the
 * listeners even when a call throws, so they don't stay on the static dispatcher for later tests.
 * The second test shows that removing one listener leaves another on the same tag still called.
 */
using System.Collections.Generic;
using Xunit;

public class GameDataTests : GameTest
{
    [Fact]
    public void StartGameAndCollectingReachTheListenersOfTheirEvents()
    {
        List<string> heard = new List<string>();
        OnGameEvent listener = (sender, evt) => heard.Add(evt.eventName);
        GameEventDispatcher.addListener(G_HealthEvent.Tag, listener);
        GameEventDispatcher.addListener(G_CollectionCoinEvent.Tag, listener);
        try
        {
            GameDataManager.Initialize();
            // Of the four arguments, only the role id 101 and the health 80 are checked below.
            GameDataManager.StartGame(101, 300, 3, 80);
            GameDataManager.addVal(G_DataType.Coin_Collection, 5);
            GameDataManager.addVal(G_DataType.Coin_Collection, 2);
        }
        finally
        {
            GameEventDispatcher.removeListener(G_HealthEvent.Tag, listener);
            GameEventDispatcher.removeListener(G_CollectionCoinEvent.Tag, listener);
        }
        Assert.Equal(new[] { G_HealthEvent.Tag, G_CollectionCoinEvent.Tag, G_CollectionCoinEvent.Tag }, heard);
        Assert.Equal(80, GameDataManager.getVali(G_DataType.Health));
        // 5 + 2: addVal adds to the stored coin count, and each call raised its own event above.
        Assert.Equal(7, GameDataManager.getVali(G_DataType.Coin_Collection));
        Assert.Equal(101, GameDataManager.getVali(G_DataType.CURRENT_ROLE_ID));
    }

    [Fact]
    public void ARemovedListenerHearsNothing()
    {
        int calls = 0, kept = 0;
        OnGameEvent listener = (sender, evt) => calls++;
        OnGameEvent other = (sender, evt) => kept++;
        GameEventDispatcher.addListener(ItemCountChangeEvent.Tag, listener);
        GameEventDispatcher.addListener(ItemCountChangeEvent.Tag, other);
        GameEventDispatcher.removeListener(ItemCountChangeEvent.Tag, listener);
        // The kept listener counts exactly one event for this single AddItem.
        ItemManager.instance.AddItem(ItemID.Coin, 1);
        GameEventDispatcher.removeListener(ItemCountChangeEvent.Tag, other);
        Assert.Equal(0, calls);
        Assert.Equal(1, kept);
    }
}
