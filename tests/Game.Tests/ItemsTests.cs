using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Items and equipment: the bag, strengthening a worn piece, composing a gem and the health reserve; each
/// main action is stored by the server and shows in the client, and what the player lacks gets the client's tip.
/// </summary>
public class ItemsTests : IClassFixture<ItemsTests.Stocked>
{
    /// <summary>
    /// Arden at 250 of 999 hit points with potions, wolf fangs, three rubies and two stacks of seal stones in a bag of six slots, two part
    /// stacks of potions (5 and 4) in the depot, an iron sword at +8
    /// worn with a ruby in its first hole, 140 gold, 10 gems (one gem upgrade's, never a bag slot's 40), no coupons and
    /// 40 mastery points (one foster level's 30). A potion (+200) and the reserve (500, given below half the hit points) each
    /// heal whichever runs first; the gold pays the +9 (90), a compose (20) and a reserve potion (10) in any order, with
    /// or without the fangs' 15, and never the +10 (100) after the +9. Its offline settings drink a potion below 20 percent
    /// of the hit points, so none is drunk by itself at 25.
    /// </summary>
    public class Stocked : World
    {
        public Stocked() : base(HeroWith("\"Hp\":250,\"MaxHp\":999,\"Gold\":140,\"Gem\":10,\"SpecGold\":40,\"BagSize\":6,"
            + "\"Offline\":{\"Hp\":20,\"Mp\":80,\"Buy\":1,\"Pick\":[1,1,1,1,1,1,1,1]},"
            + "\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"hp_potion\",\"Amount\":20},{\"Id\":2,\"Pos\":1,\"Name\":\"wolf_fang\",\"Amount\":5},"
            + "{\"Id\":3,\"Pos\":2,\"Name\":\"ruby_1\",\"Amount\":3},{\"Id\":5,\"Pos\":5,\"Name\":\"seal_stone\",\"Amount\":2},{\"Id\":6,\"Pos\":3,\"Name\":\"seal_stone\",\"Amount\":3}],"
            + "\"Depot\":[{\"Id\":7,\"Pos\":0,\"Name\":\"hp_potion\",\"Amount\":5},{\"Id\":8,\"Pos\":1,\"Name\":\"hp_potion\",\"Amount\":4}],"
            + "\"Equips\":[{\"Id\":4,\"Pos\":1,\"Name\":\"sword_1\",\"Amount\":1,\"Addons\":[{\"Type\":6001,\"Value\":8},{\"Type\":6003,\"Value\":20101}]}]")) { }
    }

    const string Bag = "_UIRoot/Center/UIRolePackage";
    const string Goods = Bag + "/UIPackage/ItemsInPackage";
    const string Upgrade = "_UIRoot/Center/UIEquipment/UIUpgrade";
    const string HeCheng = "_UIRoot/Center/UIHeCheng";
    const string Pool = "_UIRoot/Center/UIHPPool";
    const string Bar = "dump _UIRoot/TopLeft/UITopLeft/RoleBar\n";
    const string Sure = "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\n";
    /// <summary>The lack-of tip, which hides the window it came from; hiding it leaves none open.</summary>
    const string NoGood = "wait 0.3\ndump _UIRoot/Center/UINoGoodTIp\ncall _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\n";
    readonly Stocked world;

    public ItemsTests(Stocked world)
    {
        this.world = world;
    }

    /// <summary>The number a server log line gives (the first group of the pattern).</summary>
    string Logged(string pattern)
    {
        return Regex.Match(world.Game.ServerLog, pattern).Groups[1].Value;
    }

    /// <summary>A bag slot of the dump (Item_Goods and the item's id) whose count shows that label.</summary>
    static string Slot(string id, string label)
    {
        return "  Item_Goods" + id + @"\r?\n(?:    .*\r?\n)*?    Lab_BR  \[label """ + label + @"""\]";
    }

    [Fact]
    public void APotionUsedHealsAndCountsDown_FangsSoldAddGold_AndALockedSlotWantsGems()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\nclick " + Goods + "/Item_Goods1\nwait 0.5\n"
            + "call _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_Use\nwait 1\ndump " + Goods + "/Item_Goods1\n" + Bar
            + "click " + Goods + "/Item_Goods2\nwait 0.5\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_Sale\nwait 0.5\n"
            + "dump _UIRoot/Center/UIMessageTip\n" + Sure + "wait 1\ndump " + Bag + "/ItemPrice\n"
            + "click " + Goods + "/ItemMyGoods10\nwait 0.5\ncall " + Bag + "/UIPackage UI_Package TrySendUnlockMsg\n" + NoGood);

        Assert.Matches("used 1 'hp_potion': hp (450|950)/999, mp 100/100, 19 left", world.Game.ServerLog);
        Assert.Contains("Lab_BR  [label \"19\"]", output);
        Assert.Contains("LabProNum  [label \"" + Logged("used 1 'hp_potion': hp (\\d+)/999") + "/999\"]", output);
        Assert.Contains("Sell 5 x [ffffff]Wolf Fang[-]?", output);
        Assert.Contains("Label_Num  [label \"" + Logged("sold 5 'wolf_fang': gold (\\d+)") + "\"]", output);
        Assert.Contains("Not enough [5599ff]Gems[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheWornSwordIsStrengthenedForGold_UntilTheGoldRunsShort()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Forging\nwait 1\ncall " + Upgrade + " UIUpgrade TryUpgrade\nwait 1\n"
            + "dump " + Upgrade + "\ncall " + Upgrade + " UIUpgrade TryUpgrade\n" + NoGood);

        Assert.Contains("strengthened 'sword_1' to +9 for 90 gold", world.Game.ServerLog);
        Assert.Contains("LabmLV  [label \"+9\"]", output);
        Assert.Contains("Not enough [ffffff]Gold[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheInlaidRubyIsUpgradedForGems_AndTheFosterLevelRisesForMasteryPoints_UntilEachRunsShort()
    {
        const string Equip = "_UIRoot/Center/UIEquipment";
        const string Hole = Equip + "/UIInlay/Equip/StoneList/Item_InlayStone1";
        const string UpGem = "click " + Hole + "\nwait 0.5\nclick " + Equip + "/UIInlay/OperaPanel/Panel_O/Item_Stone1\nwait 0.5\n"
            + "call " + Equip + "/UIInlay/UIStoneUp UIInlayUp TryToUp\n";
        const string Foster = "call " + Equip + "/UIMastery/UIZJFoster UIZJFoster _SendMsg\n";
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Forging\nwait 1\ncall " + Equip + " UIEquipment _OnClick Btn_Inlay\nwait 1\n"
            + UpGem + "wait 1\ndump " + Hole + "\n" + UpGem + NoGood + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Forging\nwait 1\n"
            + "call " + Equip + " UIEquipment _OnClick Btn_ZJ\nwait 1\ncall " + Equip + "/UIMastery UIMastery _Onclick Btn_XH\nwait 0.5\n" + Foster + "wait 1\n"
            + "dump " + Equip + "/UIMastery/UIZJFoster\n" + Foster + "wait 0.2\ndump _UIRoot/Center/UINormalTip\ncall " + Equip + " UIEquipment Hide\n");

        Assert.Contains("gem 20101 in hole 1 of 'sword_1' upgraded to 20102 for 10 gems, 0 left", world.Game.ServerLog);
        Assert.Contains("Label_InlayInfo  [label \"[5599ff]Ruby II[-]\"]", output);
        Assert.Contains("Not enough [5599ff]Gems[-].", output);
        Assert.Contains("foster to level 1 for 30, 10 left", world.Game.ServerLog);
        Assert.Contains("Lab_lv  [label \"Lv.1\"]", output);
        Assert.Contains("Not enough mastery points", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void ThreeRubiesComposeARubyII_AndNoneLeftGetsTheTip()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_HeCheng\nwait 1\n"
            + "call " + HeCheng + " UIHeCheng _OnClickType " + HeCheng + "/BtnList/Tabel/btn1(Clone)\nwait 0.5\n"
            + "call " + HeCheng + " UIHeCheng _OnClickSubType " + HeCheng + "/PanelGoods/Tabel/b1(Clone)\nwait 0.5\n"
            + "call " + HeCheng + " UIHeCheng _OnClickGoods " + HeCheng + "/PanelGoods/Tabel/b1(Clone)/Tween/b2(Clone)\nwait 0.5\n"
            + "call " + HeCheng + " UIHeCheng _OnClick btnHC\nwait 1\ndump " + HeCheng + "/i1\ncall " + HeCheng + " UIHeCheng _OnClick btnHC\n" + NoGood);

        Assert.Contains("composed 1 of 1 'ruby_2' (list 1)", world.Game.ServerLog);
        Assert.Contains("Lab_BR  [label \"[FF0000]0/3[-]\"]", output);
        Assert.Contains("Not enough [55ff55]Ruby[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AReservePotionBoughtAndUsedRefillsHitPoints_AndTheLargeOneWantsCoupons()
    {
        string output = world.Run("call _UIRoot/TopLeft/UITopLeft UITopLeft_New ShowHPPool\nwait 1\ncall " + Pool + "/Item_HpPool1 Item_HpPool TryToBuy\nwait 0.5\n"
            + Sure + "wait 1\ncall " + Pool + "/Item_HpPool1 Item_HpPool TryToUse\nwait 1\n" + Bar
            + "call " + Pool + "/Item_HpPool2 Item_HpPool TryToBuy\n" + NoGood);

        Assert.Contains("bought 1 'reserve_potion_s' for 10 of currency 51", world.Game.ServerLog);
        Assert.Matches("health reserve gave 500 hp: (750|950)/999", world.Game.ServerLog);
        Assert.Contains("LabProNum  [label \"" + Logged("health reserve gave 500 hp: (\\d+)/999") + "/999\"]", output);
        Assert.Contains("Not enough [55ff55]Coupons[-].", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheGemBonusWindowMeasuresTheWornGear_AndShowsTheFirstBonusReached()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\n"
            + "call " + Bag + "/UIRoleEquip UIRoleEquip _OnClick btnStone\nwait 0.5\ndump _UIRoot/Center/UIActivate\n"
            + "call _UIRoot/Center/UIActivate UIActivate _OnClick Btn_Close\nwait 0.5\n");

        // The sword's ruby is level 1, or 2 once the gem upgrade test has run.
        Assert.Matches("Lab_Up  \\[label \"Gem bonus reached: [12] gem levels in your worn gear.\"\\]", output);
        Assert.Matches("Lab_Down  \\[label \"Gem levels in worn gear: [12]. The next bonus at 4.\"\\]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void SortingMergesTheSealStonesAfterTheOtherGoods_AndAStackOfFiveSplitsIntoThreeAndTwo()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\ncall " + Bag + "/UIPackage UI_Package OnClick Btn_SortOut\nwait 1\n"
            + "dump " + Goods + "\nclick " + Goods + "/Item_Goods5\nwait 0.5\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_CF\nwait 0.5\n"
            + "call _UIRoot/Center/UIBatchGoods UIBatchGoods AddOne\ncall _UIRoot/Center/UIBatchGoods UIBatchGoods DisposOnClick\nwait 1\ndump " + Goods + "\n"
            + "call " + Bag + " UIRolePackage Hide\n");
        string part = Logged(@"split 'seal_stone': 3 in slot \d+, 2 in slot \d+ \(item (\d+)\)");

        Assert.Matches(@"bag sorted: \d+ hp_potion, [^\n]*, 5 seal_stone\r?\n", world.Game.ServerLog);
        // After the sort the merged stack shows 5; after the split it shows 3, the new stack beside it 2.
        Assert.Matches(Slot("5", "5") + "(?s:.*)" + Slot("5", "3") + @"\r?\n" + Slot(part, "2"), output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void SortingTheDepotMergesItsTwoPotionStacks()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\ncall " + Bag + " UIRolePackage _OnClick ToggleDepot\nwait 1\n"
            + "call " + Bag + "/UIDepot UIDepot _OnClick Btn_SortOutStore\nwait 1\ndump " + Bag + "/UIDepot/GoodsList\ncall " + Bag + " UIRolePackage Hide\n");

        Assert.Matches(@"depot sorted: 9 hp_potion\r?\n", world.Game.ServerLog);
        // The depot's first slot (Item_Goods1) shows the merged stack.
        Assert.Matches(Slot("1", "9"), output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>Goods slots made in the test's own engine (the collection of the other tests that use it), without a world.</summary>
[Collection("Engine")]
public class GoodsSlotTests
{
    /// <summary>A goods slot (Item_Good and the widgets it finds), made here: the slot's own logic needs no world.</summary>
    static Item_Good NewSlot()
    {
        UnityEngine.GameObject slot = new UnityEngine.GameObject("Item_Goods");
        foreach (string name in new[] { "SprIcon", "sprQuan", "SprTL", "SprBL", "SprBR" })
            new UnityEngine.GameObject(name, typeof(UISprite)).transform.parent = slot.transform;
        foreach (string name in new[] { "Lab_BR", "Lab_TR" })
            new UnityEngine.GameObject(name, typeof(UILabel)).transform.parent = slot.transform;
        return slot.AddComponent<Item_Good>();
    }

    [Fact]
    public void ASlotShownEmptyShowsThePetPutInIt_AndARelicDecomposeSlotOfTableGoodsTakesATap()
    {
        Item_Good pet = NewSlot(), relic = NewSlot();
        try
        {
            bool tapped = false;
            pet.InitEvent(null, slot => tapped = true);
            pet.ShowEmpty();
            pet.SetData(new OnePetInfo());
            pet.OnClick();
            Assert.True(pet.transform.FindChild("SprIcon").GetComponent<UISprite>().enabled);
            Assert.True(tapped);

            // Goods from the table alone (no item of the bag behind them): the tap selects nothing.
            relic.Init(GoodsPosType.UIShengWuFenJie);
            relic.SetData(new GoodsData { additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>() });
            relic.OnClick();
            Assert.Equal(0u, Item_swGoods.goodID);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(pet.gameObject);
            UnityEngine.Object.DestroyImmediate(relic.gameObject);
        }
    }
}
