/*
 * Runs the game against a fresh copy of the server folder for each test, so a test can rewrite its
 * files or point the engine at a folder that does not exist to play offline. The constructor
 * copies every file under the same relative paths, and Dispose points the engine back before
 * deleting the copy and then runs the base cleanup. Tests boot with Scenes.Start and advance time
 * with Engine.RunSeconds before reading the game's state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's server stand-in: the package list, the config hot update, and playing offline.
public class ServerTests : GameTest
{
    readonly string defaultServer = Engine.ServerFolder;
    readonly string server = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));

    public ServerTests()
    {
        foreach (string file in Directory.GetFiles(defaultServer, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(server, Path.GetRelativePath(defaultServer, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Engine.ServerFolder = server;
    }

    public override void Dispose()
    {
        Engine.ServerFolder = defaultServer;
        Directory.Delete(server, true);
        base.Dispose();
    }

    static int FirstSourceValue()
    {
        return ActiveValueManager.instance.GetPtSources()[0].SourceValue;
    }

    [Fact]
    public void ThePackageListSetsTheParamsAndAConfigChangedOnTheServerIsReadInTheRunAndAfterARestart()
    {
        string updates = Path.Combine(server, "config.example", "u3d", "0");
        // Adds an update item for ActiveValueSrcConfig to the update list; its url maps to the
        // folder where the changed config is written next.
        File.WriteAllText(Path.Combine(updates, "updateConfig1.xml"), File.ReadAllText(Path.Combine(updates, "updateConfig1.xml")).Replace("</items>",
            "<UpdateItem><fileName>ActiveValueSrcConfig</fileName><id>2</id><url>https://config.example/u3d/0/ActiveValueSrcConfig.xml</url><version>2</version><type>CONFIG</type></UpdateItem></items>"));
        // The served file is the bundled config with SourceValue 11 turned into 99, so reading 99
        // can only come from the update.
        File.WriteAllText(Path.Combine(updates, "ActiveValueSrcConfig.xml"), File.ReadAllText(Path.Combine(Engine.ResourcesRoot, "config", "ActiveValueSrcConfig.xml"))
            .Replace("<SourceValue>11</SourceValue>", "<SourceValue>99</SourceValue>"));

        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.Equal(1, ServerData.GetIntParam("isOpenRoleBtn"));
        Assert.Equal(1, GameDataManager.getVali(G_DataType.ConfigVersion));
        Assert.Equal(99, FirstSourceValue());
        LotteryServerConfig lottery = null;
        FileUtil.loadConfig("LotteryServerConfig", ref lottery, null);
        Assert.Equal(6, lottery.rewards.Count);

        // Simulates a restart with no server: the folder does not exist, so 99 here must come from
        // what the first run saved.
        ForgetInventory();
        Engine.ServerFolder = Path.Combine(server, "missing");
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.Equal(99, FirstSourceValue());
    }

    [Fact]
    public void OfflineThereIsNoInternetAndNoPackageList()
    {
        Engine.ServerFolder = Path.Combine(server, "missing");
        // With no server folder, the payment SDK already reports no internet before boot.
        Assert.False(PaymentManager.instance.paymentSdk.isHaveInternet);
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        Assert.Equal(0, ServerData.GetIntParam("isOpenRoleBtn"));
        Assert.Equal(11, FirstSourceValue());
    }

    [Fact]
    public void ARedeemCodeGivesItsRewardAndAWrongCodeGetsTheInvalidAnswer()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        // The valid code goes first, so the alert read after the loop is the one left by the wrong
        // code.
        foreach (string code in new[] { "BOAT2026", "WRONG1" })
        {
            UIManager.instance.ShowPanel("InputCodeView");
            GameObject view = UIManager.instance.GetPanel("InputCodeView");
            view.GetComponent<InputCodeUI>().inputText.text = code;
            view.SendMessage("OnSure");
            Engine.RunSeconds(1);
        }
        Assert.Equal(500, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal("无效的操作", UIManager.instance.UIRoot.Find("AlertTip").GetComponent<UILabel>().text);
    }
}
