using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and an empty save folder.
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        Engine.PersistentDataPath = saveFolder;
        ForgetInventory();
    }

    // What a restart of the game does to the inventory: it is read again from the saved prefs.
    protected static void ForgetInventory()
    {
        typeof(ItemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PaymentManager.instance = null;
        ServerData.Dynamicparams.Clear();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(saveFolder))
        {
            Directory.Delete(saveFolder, true);
        }
    }
}
