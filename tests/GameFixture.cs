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
        // DynamicData's static constructor draws once a process: drawn here, before the seed, whichever test runs first
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DynamicData).TypeHandle);
        UnityEngine.Random.seed = 1;    // the game's draws the same in every test run
        ForgetInventory();
        // A new process: the game's data is made again at its first boot.
        typeof(GameDataManager).GetField("mData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((System.Collections.IDictionary)typeof(GameDataManager).GetField("events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // The config update's server root is static and grows by the app id at each start.
        typeof(ConfigUpdateManager).GetField("UPDATE_FIEL_URL_ROOT", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "https://config.example/u3d/");
    }

    // What a restart of the game does to the inventory: it is read again from the saved prefs.
    protected static void ForgetInventory()
    {
        typeof(ItemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PaymentManager.instance = null;
        ServerData.Dynamicparams.Clear();
    }

    // A first run: boot, agree to the privacy terms and skip the opening CG, which opens the role hub.
    protected void StartAndSkipTheCG()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        UIManager.instance.GetPanel("UIUserPrivacy").SendMessage("OnclickAgreement");
        Engine.RunSeconds(1);
        UIManager.instance.GetPanel("SkipCGPanel").SendMessage("SkipCG");
        Engine.RunSeconds(1);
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
