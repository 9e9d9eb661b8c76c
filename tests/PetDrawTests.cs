/*
 * Checks the pet nest, the pet shop, feeding, evolution and the draws on the booted menu scene,
 * mostly through item counts and panel labels. The constructor clears two static instances by
 * reflection so each test's boot builds them from its own save; BootWithPet then grants and
 * selects pet 31, and ClickEgg and TapBuyOfPet34 build on it. Panel returns a panel only while it
 * is shown in the hierarchy, so a hidden one reads as null.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using MuGame;
using Xunit;

public class PetDrawTests : GameTest
{
    const int Pet1 = 31;
    const int Net = 70;
    const int Pet1Fragment = 1040;

    // The pet manager and the lucky wheel hold what the save they were made on had: a fresh save gets fresh ones.
    public PetDrawTests()
    {
        // The fields are looked up by name; if one is renamed, GetField returns null and SetValue
        // throws NullReferenceException.
        typeof(PetManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(LotteryModuleManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static GameObject Panel(string name)
    {
        GameObject go = UIManager.instance.GetPanel(name);
        return go != null && go.activeInHierarchy ? go : null;
    }

    // A player in the menu scene owning pet 1.
    void BootWithPet()
    {
        Scenes.Start(saveFolder);
        Engine.RunSeconds(3);
        ItemManager.instance.AddItem(Pet1, 1);
        PetManager.SharedPetManager().SetSelectedPetId(Pet1);
    }

    // The nest's egg of pet 1 clicked.
    GameObject ClickEgg()
    {
        UIManager.instance.ShowPanel(PetUI.Name);
        GameObject nest = Panel(PetUI.Name);
        // ClickPet takes the clicked egg object as its argument.
        nest.SendMessage("ClickPet", nest.transform.Find("pets/Pet1/OpenEgg").gameObject);
        return nest;
    }

    [Fact]
    public void HatchingSpendsANetAndGivesThePet()
    {
        BootWithPet();
        // One net and three seconds of hatching: the net is spent, the pet reaches age 1, and its
        // model is added under the egg's slot.
        ItemManager.instance.AddItem(Net, 1);
        GameObject nest = ClickEgg();
        Engine.RunSeconds(3);
        Assert.Equal(0, ItemManager.instance.GetItem(Net).Count);
        Assert.Equal(1, PetManager.SharedPetManager().GetPetAttribute(Pet1).m_Age);
        Assert.Equal("1级" + ItemManager.instance.GetItem(Pet1).name, Panel(GetPetTipUI.Name).GetComponent<GetPetTipUI>().name.text);
        Assert.NotNull(nest.transform.Find("pets/Pet1/Pet_UI_1(Clone)"));
    }

    [Fact]
    public void ANetBoughtShortOfDiamondsReachesBillingAndGrantsNothing()
    {
        BootWithPet();
        List<int> billed = new List<int>();
        // Records the charge of each billing answer; exactly one is expected, the net's price of
        // 3.
        PaymentManager.instance.onPayResult += (req, code, charge, msg) => billed.Add(charge);
        ClickEgg();
        Panel(BuyPetNetUI.Name).SendMessage("OnBuy");
        Panel("PayConfirmDialog").SendMessage("OnConfirm");
        Assert.Equal(new[] { 3 }, billed);
        // Unpaid, the pet stays unhatched at age 0.
        Assert.Equal(0, PetManager.SharedPetManager().GetPetAttribute(Pet1).m_Age);
    }

    [Fact]
    public void FeedingRaisesTheLevelByTheFoodsExperience()
    {
        BootWithPet();
        PetManager pets = PetManager.SharedPetManager();
        FoodPack pack = pets.GetPetFoodPack(Pet1, 1);
        ItemManager.instance.AddItem(pack.mFood.m_ItemId, pack.mCount);
        UIManager.instance.ShowPanel(CheckPetUI.Name);
        Panel(CheckPetUI.Name).SendMessage("OnFeed");
        PetAttribute pet = pets.GetPetAttribute(Pet1);
        string[] exps = pet.m_Config.m_StrExpByLevel.Split(',');
        // Recomputes the expected level from the config's comma list, where entry level - 1 is the
        // experience needed to leave that level. With 30 experience and the list 10,15,40: 30
        // leaves level 1 with 20, 20 leaves level 2 with 5, and 5 stops at level 3 with 5 left
        // over.
        int exp = pack.mFood.m_Exp * pack.mCount, level = 1;
        while (exp >= int.Parse(exps[level - 1])) { exp -= int.Parse(exps[level - 1]); level++; }
        Assert.True(level > 1);
        Assert.Equal(level, pets.GetPetItem(Pet1).Level);
        Assert.Equal(exp, pet.m_Exp);
        Assert.Equal(0, ItemManager.instance.GetItem(pack.mFood.m_ItemId).Count);
        // The level label is checked only after fifteen seconds, giving the panel time to refresh.
        Engine.RunSeconds(15);
        Assert.Equal("LV" + level, Panel(CheckPetUI.Name).GetComponent<CheckPetUI>().petLevel.text);
    }

    [Fact]
    public void EvolvingRefusesBelowItsLevelAndEvolvesAtIt()
    {
        BootWithPet();
        ItemManager.instance.AddItem(Pet1Fragment, 40);
        PetAttribute pet = PetManager.SharedPetManager().GetPetAttribute(Pet1);
        UIManager.instance.ShowPanel(EvolveUI.name);
        // At level 1 the evolve is refused, and the tip names the level it needs.
        Panel(EvolveUI.name).SendMessage("OnEvolve");
        Assert.Equal(1, pet.m_EvoLevel);
        Assert.Contains("宠物需要达到5级", Panel(EvolveTipUI.Name).GetComponent<EvolveTipUI>().info.text);

        pet.Level = 5;
        Panel(EvolveUI.name).SendMessage("OnEvolve");
        Assert.Equal(2, pet.m_EvoLevel);
        // The evolve at level 5 spends 5 of the 40 fragments, leaving 35.
        Assert.Equal(35, ItemManager.instance.GetItem(Pet1Fragment).Count);
        Assert.Equal("35/10", Panel(EvolveUI.name).GetComponent<EvolveUI>().evolveProcess.text);   // the next evolution's fragments
    }

    // Pet 34's page, given some of an item, after a tap on its buy button.
    void TapBuyOfPet34(int itemId, int count)
    {
        BootWithPet();
        ItemManager.instance.AddItem(itemId, count);
        PetChooseUI.Show(34);
        Panel(PetChooseUI.Name).SendMessage("OnBuyClick");
    }

    [Fact]
    public void APetSoldForFragmentsOnlyShowsHowManyAreMissing()
    {
        TapBuyOfPet34(1043, 12);
        Assert.Equal(0, ItemManager.instance.GetItem(34).Count);
        // The label shows the shortfall, 18 with 12 owned, so the price is 30 fragments, and the
        // pet is not granted.
        Assert.Equal("×18", Panel("UILackPetFrgmtPanel").GetComponent<UILackPetFrgmtPanel>().CountLbl.text);
    }

    [Fact]
    public void AnOwnedPetsModelDownloadTakesTheLoadingOverlayAway()
    {
        // Owning pet 34, the buy tap starts its model load; after three seconds model slot 3 is
        // filled and the loading overlay is no longer shown.
        TapBuyOfPet34(34, 1);
        Engine.RunSeconds(3);
        Assert.NotNull(PetModelManager.SharedPetModelManager().m_PetModels[3]);
        Assert.Null(Panel(LoadingPetAssetUI.Name));
    }

    [Fact]
    public void ATenDrawTakesItsPriceAndGrantsTenRewards()
    {
        BootWithPet();
        ItemManager.instance.AddItem(ItemID.Diamond, 180);
        PetChooseUI.Show(Pet1);
        PetChooseUI.instance.eggEnter.OnOpenPet();
        Panel(OpenEggUI.Name).SendMessage("OnSuper");
        // The ten-draw costs exactly the 180 diamonds granted, and the reward label holds one
        // non-empty line per reward.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.Equal(10, OpenEggUI.instance.rewardLabel.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void TheLuckyWheelGrantsTheRewardItStopsOn()
    {
        Directory.CreateDirectory(Path.Combine(saveFolder, "config"));
        // Written into the save folder before the boot, so the lucky wheel, reset by the
        // constructor, reads this config; the price 1_10 parses as item 1, count 10, the same
        // id_count form GetItemDataString uses.
        File.WriteAllText(Path.Combine(saveFolder, "config", "LotteryServerConfig"), "<LotteryServerConfig><rewards>"
            + "<LotteryModuleReward><itemId>2</itemId><count>500</count></LotteryModuleReward>"
            + "<LotteryModuleReward><itemId>950</itemId><count>2</count></LotteryModuleReward>"
            + "</rewards><price>1_10</price></LotteryServerConfig>");
        BootWithPet();
        ItemManager.instance.AddItem(ItemID.Diamond, 15);
        LotteryModuleManager.Instance.Show();
        LotteryServerConfig config = LotteryModuleManager.Instance.Config;
        Item price = ConfigAnalyse.ChangeStringToItems(config.price)[0];
        Dictionary<int, int> before = new Dictionary<int, int>();
        // Baselines are taken as if the spin's price were already paid: a reward of the price's
        // own item has the price subtracted, so 15 owned minus 10 gives 5; items 2 and 950 keep
        // their counts.
        config.rewards.ForEach(r => before[r.itemId] = ItemManager.instance.GetItem(r.itemId).Count - (r.itemId == price.itemId ? price.Count : 0));
        Panel(LotteryModuleUI.Name).SendMessage("OnStart");
        Engine.RunSeconds(3);
        // Passes when any reward both raised its count by its amount and is the one named in the
        // result label.
        Assert.Contains(config.rewards, r => ItemManager.instance.GetItem(r.itemId).Count == before[r.itemId] + r.count
            && LotteryModuleUI.instance.labResult.text == "恭喜获得" + ItemManager.instance.GetItem(r.itemId).name + "×" + r.count);
    }
}
