/*
 * Loads the item config by name, first from the shipped resources and then from a written copy
 * that takes their place. The callback given to loadConfig is called with the name by
 * ReloadConfig. An unknown name returns false and leaves the list as it was.
 */
using System.Collections.Generic;
using Xunit;

public class ConfigTests : GameTest
{
    [Fact]
    public void AConfigLoadsFromResourcesAndADownloadedCopyWinsAndIsReloaded()
    {
        List<Item> items = new List<Item>();
        Assert.True(FileUtil.loadConfig("ItemConfig", ref items, null, false));
        Assert.Contains(items, i => i.itemId == 1 && i.name == "钻石");

        string updated = null;
        // Drops index 0, so the check below holds only if item 1 comes first in the shipped list.
        items.RemoveAt(0);
        FileUtil.writeConfigToFile("ItemConfig", items);
        List<Item> again = null;
        Assert.True(FileUtil.loadConfig("ItemConfig", ref again, name => updated = name));
        Assert.DoesNotContain(again, i => i.itemId == 1);
        FileUtil.ReloadConfig("ItemConfig");
        Assert.Equal("ItemConfig", updated);
    }

    [Fact]
    public void AMissingConfigLeavesTheDefaults()
    {
        List<Item> items = new List<Item>();
        Assert.False(FileUtil.loadConfig("NoSuchConfig", ref items, null));
        Assert.Empty(items);
        Assert.False(FileUtil.HasCfg("NoSuchConfig"));
    }
}
