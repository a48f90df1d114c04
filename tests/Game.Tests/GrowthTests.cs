/*
 * Each class here runs its facts against one shared world, seeded with a hero's JSON through
 * HeroWith and created once by xUnit's class fixture, so anything a fact changes stays for the
 * facts after it. Each fact types UI commands through the world's Run, then checks the client's
 * printed output and the server log, which only grows for as long as the fixture lives. A typical
 * fact does a window's main action once, so the server logs it, then repeats it or another action
 * that can't be paid and dumps the tip that comes back. GoodsSlotTests is not in this file.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The growth systems paid in their own currencies: each window opens from its button, its
/// main action is stored by the server, and the cost it can't pay gets the client's tip.
/// </summary>
public class GrowthTests : IClassFixture<GrowthTests.Grown>
{
    /// <summary>Arden with runes, an album card, an elder general and three battlefield generals (one in use), demon spirits,
    /// beasts, the currencies they take and ten stigmata dust (the 500 star experience of the first star-up).</summary>
    public class Grown : World
    {
        /// <summary>
        /// One JSON fragment of hero fields. Runes 1 and 3 share index 1001, elder 1 comes with an
        /// empty Potentials map, and beasts 1 and 2 are in use while 3 and 4 are only open.
        /// </summary>
        public Grown() : base(HeroWith("\"Gold\":5000,\"Currencies\":{\"0\":400,\"8\":120,\"10\":60,\"12\":40,\"17\":120,\"24\":25},"
            + "\"Runes\":[{\"Id\":1,\"Index\":1001,\"Level\":1},{\"Id\":2,\"Index\":1002,\"Level\":1},{\"Id\":3,\"Index\":1001,\"Level\":1}],"
            + "\"Cards\":[{\"Id\":101,\"Have\":1,\"Level\":0}],\"Elders\":[{\"Id\":1,\"Potentials\":{}},{\"Id\":11},{\"Id\":12},{\"Id\":13}],\"ElderEquips\":[12],"
            + "\"Molings\":[{\"Id\":1,\"Index\":5001,\"Level\":1},{\"Id\":2,\"Index\":5002,\"Level\":1},{\"Id\":3,\"Index\":5003,\"Level\":1}],"
            + "\"StigmataExp\":450,\"Beasts\":[{\"Id\":1,\"Open\":true,\"Use\":true},{\"Id\":2,\"Open\":true,\"Use\":true},"
            + "{\"Id\":3,\"Open\":true,\"Use\":false},{\"Id\":4,\"Open\":true,\"Use\":false}],"
            + "\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"stigmata_dust\",\"Amount\":10}]")) { }
    }

    /// <summary>
    /// Prefix for a bottom-bar button: the button's name is appended, followed by the newline and
    /// wait of each fact.
    /// </summary>
    const string Bottom = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick ";
    /// <summary>
    /// Waits briefly so the tip can appear, then dumps it, so its text shows in the output that Run
    /// checks.
    /// </summary>
    const string Tip = "wait 0.2\ndump _UIRoot/Center/UINormalTip\n";
    /// <summary>
    /// The shared fixture. Facts can run in any order, so each one's assertions must hold whatever
    /// the others have already spent or levelled.
    /// </summary>
    readonly Grown world;

    /// <summary>
    /// xUnit passes in the one fixture instance made for this class.
    /// </summary>
    public GrowthTests(Grown world)
    {
        this.world = world;
    }

    /// <summary>
    /// Shared check for a fact. logLine may come from any earlier fact, because it is searched for
    /// in the whole server log. The tip and the EXCEPTION check look only at this run's output,
    /// which is returned for extra asserts.
    /// </summary>
    string Run(string commands, string logLine, string tip)
    {
        string output = world.Run(commands);
        Assert.Contains(logLine, world.Game.ServerLog);
        Assert.Contains(tip, output);
        Assert.DoesNotContain("EXCEPTION", output);
        return output;
    }

    [Fact]
    public void ARuneOnTheTotemLevelsUpWithEssence_UntilTheEssenceRunsOut()
    {
        const string Totem = "_UIRoot/Center/UITotem";
        // The first TryUpRune logs the rune's level-up. The second comes straight after it, and
        // the dumped tip must show that the essence has run out.
        Run(Bottom + "Btn_Totem\nwait 1\nclick " + Totem + "/UIMyTotemInfo/ToTems/Item_MyTotem1\nwait 1\n"
            + "click " + Totem + "/TotemList/Panel_Totem/Item_Totem1\nwait 1\n"
            + "call " + Totem + "/UIMyTotemInfo/UITotemInfo UITotemInfo TryUpRune\nwait 1\n"
            + "call " + Totem + "/UIMyTotemInfo/UITotemInfo UITotemInfo TryUpRune\n" + Tip
            + "call " + Totem + " UITotem Hide\n", "rune 1 to level 2", "Not enough rune essence.");
    }

    [Fact]
    public void AnAlbumCardLevelsUp_AndTheExchangeWantsAlbumCoins()
    {
        const string TuJian = "_UIRoot/Center/UITuJian";
        // Levels card 101, then switches to the exchange tab and tries to buy entry 201, which
        // must fail for want of album coins.
        Run(Bottom + "Btn_TuJian\nwait 1\ncall " + TuJian + "/UITJ_TJ/PanelCard/Item_myTjList_1/Item_myTj_101 Item_myTj UpLevel\nwait 1\n"
            + "call " + TuJian + " UITuJian _OnClick btn_DH\nwait 1\ncall " + TuJian + "/UITJ_DH UITJ_DH _OnClickID 201\n"
            + "call " + TuJian + "/UITJ_DH UITJ_DH _OnClick btn_Buy\n" + Tip + "call " + TuJian + " UITuJian Hide\n",
            "card 101 to level 1", "Not enough Album coins.");
    }

    [Fact]
    public void AnElderPotentialLevelsUpWithExperience()
    {
        const string UpSkill = "call _UIRoot/Center/UIElderScrolls/Elder/ObjUpSkill UIElderSkillUP UpSkill\n";
        // Three level-up calls in a row: the log only has to show potential 1 reaching level 2,
        // and the last call's tip must be the lack of experience.
        Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_Elder\nwait 1\n" + UpSkill + "wait 1\n" + UpSkill + "wait 1\n" + UpSkill + Tip
            + "call _UIRoot/Center/UIElderScrolls UIElderScrolls Hide\n", "elder 1 potential 1 to level 2", "Not enough experience.");
    }

    [Fact]
    public void ABattlefieldGeneralIsPutInUse_AndAThirdGetsTheTip()
    {
        const string Elders = "_UIRoot/Center/UIElderScrolls";
        const string Use = "call " + Elders + "/Elder/ObjBaseSkill UIElderBaseSkill _OnClick Btn_qiyong\n";
        // Toggle4 opens the battlefield tab. The first use adds elder 11 beside the seeded 12, so
        // "in use: 12,11". Selecting a third elder and using it again brings the message tip.
        // ButtonA closes it, and the list is dumped afterwards.
        string output = Run("call _UIRoot/Right/UIRight UIRight _OnClick Btn_Elder\nwait 1\ncall " + Elders + " UIElderScrolls _OnClick Toggle4\nwait 1\n"
            + Use + "wait 1\nclick " + Elders + "/Elder/PanelElders/Item_Elder3\nwait 0.5\n" + Use + "wait 0.3\ndump _UIRoot/Center/UIMessageTip\n"
            + "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\ndump " + Elders + "/Elder/PanelElders\ncall " + Elders + " UIElderScrolls Hide\n",
            "elder 11 in use; in use: 12,11", "Two battlefield generals are in use already: stop using one first.");
        // Exactly two "In use" labels after the refused third use show that nothing was added: 12
        // and 11 only.
        Assert.Equal(2, GameSession.Count(output, "LabState  [label \"In use\"]"));
    }

    [Fact]
    public void AWornDemonSpiritLevelsUp_AndNothingLeftToDecomposeGetsTheTip()
    {
        const string Mol = "_UIRoot/Center/UIMoling/UIMolInfo";
        // Wears spirit 3, levels the worn spirit 1 through the goods tip and UI_MolUp, and
        // decomposes once in one step. Opening the one-step decompose again must then give the
        // nothing-left tip.
        Run(Bottom + "Btn_MolSystem\nwait 1\nclick " + Mol + "/UIMyGoodsPanel/Item_Mols_1/Item_myMol_3\nwait 0.5\n"
            + "call _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_MolEquip\nwait 1\n"
            + "call " + Mol + "/ItemMols/Item_Mol_1 Item_MolInfo ShowMolTip\nwait 0.5\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_MolUp\nwait 0.5\n"
            + "call " + Mol + "/UI_MolUp UIMolUp SendUpMsg\nwait 1\ncall " + Mol + " UIMolInfo ShowOneKeyDe\nwait 0.5\n"
            + "call " + Mol + "/UIMolOneKeyFJ UIMolDecompose SendFJMsg\nwait 1\ncall " + Mol + " UIMolInfo ShowOneKeyDe\n" + Tip
            + "call _UIRoot/Center/UIMoling UIMol Hide\n", "demon spirit 1 to level 2", "Nothing to decompose.");
    }

    [Fact]
    public void ARelicIsActivatedAndLevelled_AndStigmataLevelUpFromTheRoleWindow()
    {
        const string Main = "_UIRoot/Center/UIRoleMain";
        const string Relic = "_UIRoot/Center/UIShengWu";
        const string QH = Relic + "/UIShengwuQH";
        const string LvUp = "call _UIRoot/Center/UIShenghen UIshenghen _OnClick Btn_LvUp\nwait 1\n";
        // Activates relic 101 with Btn_OK, then opens its strengthen panel. The first send levels
        // it to 2, and the second must be refused for want of relic currency.
        Run(Bottom + "Btn_HeadShow\nwait 1\ncall " + Main + " UIRoleMainCtrl _OnClick Btn_Shengwu\nwait 1\n"
            + "call " + Relic + " UIShengwu _Onclick Btn_OK\nwait 1\ncall " + Relic + " UIShengwu _Onclick Btn_QH\nwait 0.5\n"
            + "call " + QH + " UISwQH _SendMsg\nwait 1\ncall " + QH + " UISwQH _SendMsg\n" + Tip, "relic 101 to level 2", "Not enough relic currency.");
        // The role window is still open from the first Run, so this one starts at its stigmata
        // button without the bottom bar and hides the window at the end. Each LvUp already ends
        // with a one-second wait, so the tip is dumped directly.
        Run("call " + Main + " UIRoleMainCtrl _OnClick Btn_ShengHen\nwait 1\n" + LvUp + LvUp + LvUp + "dump _UIRoot/Center/UINormalTip\n"
            + "call " + Main + " UIRoleMainCtrl Hide\n", "stigmata to level 2", "Not enough stigmata experience.");
    }

    [Fact]
    public void StigmataDustBecomesStarExperienceForAStarUp_AndTheNextStarWantsMore()
    {
        const string Up = "_UIRoot/Center/UIShenghen/UISHShengjie";
        const string StarUp = "call " + Up + " UISHshengjie _OnClick Btn_SJ\n";
        // Decomposes the dust with Btn_FJ and Btn_OK, stars up once, dumps the bar, then stars up
        // again for the tip.
        string output = Run(Bottom + "Btn_HeadShow\nwait 1\ncall _UIRoot/Center/UIRoleMain UIRoleMainCtrl _OnClick Btn_ShengHen\nwait 1\n"
            + "call _UIRoot/Center/UIShenghen UIshenghen _OnClick Btn_shengjie\nwait 0.5\ncall " + Up + " UISHshengjie _OnClick Btn_FJ\nwait 0.5\n"
            + "call " + Up + "/UISHfenjie UISHfenjie _Onclick Btn_OK\nwait 1\n" + StarUp + "wait 1\ndump " + Up + "/Obj_Bar\n" + StarUp + Tip
            + "call _UIRoot/Center/UIRoleMain UIRoleMainCtrl Hide\n", "stigmata star-up to seq 2 for 500 star experience", "Not enough star experience.");
        // The ten dust give the 500 star experience, which the first star-up then spends in full.
        Assert.Contains("stigmata dust gave 500 star experience", world.Game.ServerLog);
        // 500 gained minus 500 spent leaves 0, and 800 is the next star's cost, hence the bar's
        // "0/800".
        Assert.Contains("Lab_num  [label \"0/800\"]", output);
    }

    [Fact]
    public void ABeastAssistsWhileAPlaceIsFree_AndARecallFreesOne()
    {
        const string Assist = "_UIRoot/Center/UIshenshou/UI_assist";
        // Beasts 1 and 2 are seeded in use, so assisting with beast 3 fills all three places.
        // Beast 4 then gets the tip, and recalling beast 1 frees one place.
        string output = Run(Bottom + "Btn_SSsystem\nwait 1\nclick " + Assist + "/ScrollView/Item_Dogz3\nwait 0.5\ncall " + Assist + " UISSInfo _OnClick Btn_Ass\nwait 1\n"
            + "click " + Assist + "/ScrollView/Item_Dogz4\nwait 0.5\ncall " + Assist + " UISSInfo _OnClick Btn_Ass\n" + Tip
            + "click " + Assist + "/ScrollView/Item_Dogz1\nwait 0.5\ncall " + Assist + " UISSInfo _OnClick Btn_recall\nwait 1\ndump " + Assist + "/Lab_num\n",
            "beast 3 assists; 3 of 3 assisting", "No assist place is free: recall a beast first.");
        // After the recall the count is one below the 3 of 3 logged before it.
        Assert.Contains("beast 1 recalled; 2 of 3 assisting", world.Game.ServerLog);
    }
}

/// <summary>The beasts' full gear bag: its corner tip, whose button opens the strengthen tab of the assisting beast over the pieces.</summary>
public class BeastBagTests : IClassFixture<BeastBagTests.Full>
{
    /// <summary>Arden with beasts 1 and 2 assisting, each wearing a piece of either kind (slots 1 and 2), and the 84 pieces of
    /// gear that fill its bag, of the same two kinds.</summary>
    public class Full : World
    {
        /// <summary>
        /// The 84 bag pieces get ids 1000 to 1083, with the index alternating 36401 and 36402 by i
        /// % 2. The four worn pieces get ids 2001 to 2004 and beast 1 + i / 2; for example i = 3
        /// gives id 2004, index 36402, beast 2.
        /// </summary>
        public Full() : base(HeroWith("\"Beasts\":[{\"Id\":1,\"Open\":true,\"Use\":true},{\"Id\":2,\"Open\":true,\"Use\":true}],\"BeastGear\":["
            + string.Join(",", Enumerable.Range(0, 84).Select(i => "{\"Id\":" + (1000 + i) + ",\"Index\":" + (36401 + i % 2) + "}")) + ","
            + string.Join(",", Enumerable.Range(0, 4).Select(i => "{\"Id\":" + (2001 + i) + ",\"Index\":" + (36401 + i % 2) + ",\"Beast\":" + (1 + i / 2) + "}")) + "]")) { }
    }

    readonly Full world;

    public BeastBagTests(Full world)
    {
        this.world = world;
    }

    [Fact]
    public void AFullBagIsToldInTheCorner_AndItsButtonShowsThePiecesToFeed()
    {
        // UseGoods is the corner tip's button. After two seconds the first row of the strengthen
        // tab's pack and the name of its second worn-gear entry are dumped.
        string output = world.Run("dump _UIRoot/BottomRight/UIEquipTip\ncall _UIRoot/BottomRight/UIEquipTip UIGtip_BR UseGoods\nwait 2\n"
            + "dump _UIRoot/Center/UIshenshou/UI_intensify/panel_packbag/Item_goodsList1\ndump _UIRoot/Center/UIshenshou/UI_intensify/ScrollView/Item_eq2/Lab_name\n");

        // The corner tip's label, dumped before its button is used.
        Assert.Contains("LabeName  [label \"Your beast gear bag is full\"]", output);
        // The bag's sort puts pieces of one kind side by side, each equal to itself (a sort that found one unequal threw).
        Assert.Matches(@"Item_SSgood1\r?\n\s+SprIcon  \[sprite Goods_3640[12]\]", output);
        // The worn pieces are listed by slot, both slot 1 pieces first (a sort that kept the beasts' order listed them in turns).
        Assert.Contains("Lab_name  [label \"[55ff55]Dragon Scale[-]\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>Demon-spirit compose and split, on spirits of their own: the other spirit test decomposes the growth fixture's.</summary>
public class SpiritComposeTests : IClassFixture<SpiritComposeTests.Materials>
{
    /// <summary>Arden with the two spirits of the first recipe and its 30 spirit stones, no more.</summary>
    public class Materials : World
    {
        /// <summary>
        /// Only 30 spirit stones are given, the cost of one compose of the first recipe, so a
        /// second try must be refused for the stones.
        /// </summary>
        public Materials() : base(HeroWith("\"Currencies\":{\"12\":30},\"Molings\":[{\"Id\":1,\"Index\":5001,\"Level\":1},{\"Id\":2,\"Index\":5003,\"Level\":1}]")) { }
    }

    readonly Materials world;

    public SpiritComposeTests(Materials world)
    {
        this.world = world;
    }

    [Fact]
    public void TwoSpiritsComposeIntoOne_WhichSplitsBack_AndNoStonesLeftGetTheTip()
    {
        const string Mol = "_UIRoot/Center/UIMoling";
        const string Bag = Mol + "/UIMolInfo/UIMyGoodsPanel/Item_Mols_1/Item_myMol_1";
        const string Tip = "_UIRoot/Center/UIGoodTip UIGoodsTips _OnClick ";
        // Composes once, tries again and closes the lack-of tip, then returns to the info tab. It
        // selects the bag's first spirit, now the composed one, splits it with ButtonB confirming,
        // and dumps the bag.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_MolSystem\nwait 1\nclick " + Bag + "\nwait 0.5\n"
            + "call " + Tip + "Btn_MolMake\nwait 1\ncall " + Mol + "/UIMolMake UIMolMake TryToMake\nwait 1\n"
            + "call " + Mol + "/UIMolMake UIMolMake TryToMake\nwait 0.5\ndump _UIRoot/Center/UINoGoodTIp\ncall _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\n"
            + "call " + Mol + " UIMol _OnClick ToggleMolInfo\nwait 1\nclick " + Bag + "\nwait 0.5\ncall " + Tip + "Btn_MolCF\nwait 0.5\n"
            + "dump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\nwait 1\n"
            + "dump " + Mol + "/UIMolInfo/UIMyGoodsPanel/Item_Mols_1\ncall " + Mol + " UIMol Hide\n");

        // The two seeded spirits, 5001 and 5003, made one spirit of index 36601 at level 1.
        Assert.Contains("demon spirit compose 1: spirit 36601 level 1 from 5001, 5003", world.Game.ServerLog);
        Assert.Contains("Not enough [55ff55]Spirit stones[-].", output);
        // The split's confirmation names the composed spirit and both spirits it gives back.
        Assert.Contains("Split [cc66ff]Inferno Lord[-]? You get back [55ff55]Ember Imp[-] and [5599ff]Blaze Fiend[-]", output);
        // The server log records the split of index 36601 back into 5001 and 5003.
        Assert.Contains("(index 36601) split into 5001, 5003", world.Game.ServerLog);
        // A spirit of index 5003 is back in the bag dump after the split.
        Assert.Contains("SprIcon  [sprite mol_5003]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The relic window's category row and the role window's relic button, over one relic that can level up and one already at its top level.</summary>
public class RelicCategoryTests : IClassFixture<RelicCategoryTests.Levelled>
{
    /// <summary>Arden with relic 101 at level 2 (250 relic currency to the next), relic 102 at its top level 2, and 300 of that currency.</summary>
    public class Levelled : World
    {
        /// <summary>
        /// Relic 101 at level 2 needs 250 of the 300 currency, so it can level. Relic 102 is seeded
        /// at its top level of 2.
        /// </summary>
        public Levelled() : base(HeroWith("\"Currencies\":{\"17\":300},\"Relics\":{\"101\":2,\"102\":2}")) { }
    }

    readonly Levelled world;

    public RelicCategoryTests(Levelled world)
    {
        this.world = world;
    }

    [Fact]
    public void TheCategoryAndTheRelicButtonShowTheirRedDots_WhenALaterRelicIsAtItsTopLevel()
    {
        const string Relic = "_UIRoot/Center/UIShengWu";
        // Dumps the role window's relic button before the relic window opens, then the relic
        // window's category table.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_HeadShow\nwait 1\ndump _UIRoot/Center/UIRoleMain/Tog/Btn_Shengwu\n"
            + "call _UIRoot/Center/UIRoleMain UIRoleMainCtrl _OnClick Btn_Shengwu\nwait 1\ndump " + Relic + "/panel_Btn/Tabel\n"
            + "call _UIRoot/Center/UIRoleMain UIRoleMainCtrl Hide\n");

        // The red-dot sprite must be the first child dumped under the first category button clone.
        Assert.Matches(@"Btn_1\(Clone\)\r?\n\s+SprRed", output);
        // The role window's relic button shows its RedTip as its first dumped child.
        Assert.Matches(@"Btn_Shengwu\r?\n\s+RedTip", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
