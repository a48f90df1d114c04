/*
 * Drives the game through scripts for World.Run, made of call, wait, dump, click and touch lines,
 * and checks the dumped UI text it returns and the lines in world.Game.ServerLog. QuestPaths holds
 * the UI paths and script pieces the classes share. Its Between cuts one command's output out of a
 * whole run by finding the echoed "> " command lines. Each fixture seeds the hero with JSON passed
 * to HeroWith, with Replace calls editing that seed text. IClassFixture gives every test in a
 * class the same world, so state one test leaves behind is there for the next.
 */
using Xunit;

/// <summary>What the quest tests share: the tracker, the talk scenes and the NPC talk window.</summary>
static class QuestPaths
{
    /// <summary>
    /// The tracker panel, dumped to read each row's labels.
    /// </summary>
    public const string Tracker = "_UIRoot/Left/UILeft/Quest";
    /// <summary>Taps a row of the tracker (ItemQuest_type_state_group_id).</summary>
    public const string Tap = "call _UIRoot/Left/UILeft UILeft_new OnClick ";
    /// <summary>
    /// The talk scene where the scripts accept quests with BtnAccGet and hand them in with BtnGet.
    /// </summary>
    public const string Movie = "_UIRoot/Center/UITalkMovie";
    /// <summary>Talks with the nearest NPC; its talk window lists its choices as NPCTalk0, 1...</summary>
    public const string Talk = "call _UIRoot/BottomRight/UIBottomRight UIBottomRight NPCTalk\nwait 1\n";
    /// <summary>
    /// Clicks the talk window entry named after it, such as NPCTalk1 or Collider.
    /// </summary>
    public const string Choose = "call _UIRoot/Center/UINpcTalk UINPCTalk OnClick ";
    /// <summary>
    /// The confirm window; the scripts answer it with ButtonB, after which the server log shows the
    /// asked action carried out.
    /// </summary>
    public const string Message = "_UIRoot/Center/UIMessageTip";
    /// <summary>
    /// Waits briefly for a floating tip and dumps it; repeating it looks for a tip over a longer
    /// span.
    /// </summary>
    public const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    /// <summary>The talk scenes load in a few game seconds: long enough for the scene's buttons to show.</summary>
    public const string Scene = "wait 10\n";

    /// <summary>The part of the output from the first command line holding the text to the next command line holding the end.</summary>
    public static string Between(string output, string text, string end)
    {
        // Command lines are echoed into the output with a "> " prefix, so matching on it finds the
        // command itself and not text inside a dump.
        int at = output.IndexOf("> " + text);
        // Searching from at + 2 keeps an end that is a prefix of text, such as "call" after "call
        // X", from matching the same line and giving an empty slice.
        int to = at < 0 ? -1 : output.IndexOf("> " + end, at + 2);
        // Returns empty when text never ran, and the rest of the output when no later end line
        // exists.
        return at < 0 ? "" : to < 0 ? output.Substring(at) : output.Substring(at, to - at);
    }
}

/// <summary>The quest chain: a new role takes the first quest from the tracker and hands it in for its reward.</summary>
public class QuestTests : IClassFixture<World>
{
    /// <summary>
    /// xUnit builds one World for the class and passes it to the constructor; the runs play as
    /// Arden.
    /// </summary>
    readonly World world;

    public QuestTests(World world)
    {
        this.world = world;
    }

    [Fact]
    public void TheFirstQuestIsTakenFromTheTracker_AndHandedInForItsReward()
    {
        // Taps ItemQuest_0_4_1_1 (type 0, state 4, group 1, id 1) and accepts the quest in the
        // scene. It then skips the guide that follows and taps the same quest's row in state 1 to
        // hand it in. Last, it opens the bag to see the reward.
        string output = world.Run("dump " + QuestPaths.Tracker + "\n" + QuestPaths.Tap + "ItemQuest_0_4_1_1\n" + QuestPaths.Scene + "dump " + QuestPaths.Movie + "\n"
            + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnAccGet\nwait 1\ncall _UIRoot/Center/UIGuide UIGuide _OnClick btnJump\nwait 1\n"
            + QuestPaths.Tap + "ItemQuest_0_1_1_1\n" + QuestPaths.Scene + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnGet\nwait 2\n"
            + "call " + QuestPaths.Movie + " UITalkMovie Hide\ndump " + QuestPaths.Tracker + "\n"
            + "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 2\ndump _UIRoot/Center/UIRolePackage/UIPackage/ItemsInPackage\n"
            + "call _UIRoot/Center/UIRolePackage UIRolePackage Hide\n");

        Assert.Contains("Label_TypeLvName  [label \"[Main] [Lv.1] A Word with the Smith[-]\"]", output);
        Assert.Contains("Label_Dec  [label \"See the Village Chief\"]", output);
        Assert.Contains("Label_Dec  [label \"Reach level 5 to take it\"]", output);
        // Only the scene's own dump, up to the next command line, so the accept button and reward
        // icon are tied to this window.
        string scene = QuestPaths.Between(output, "dump " + QuestPaths.Movie, "call");
        Assert.Contains("Accept", scene);
        Assert.Contains("SprIcon  [sprite Goods_10001]", scene);
        // Quests are logged as group/id, the last two parts of the tracker row's name.
        Assert.Contains("'Arden' accepts quest 1/1", world.Game.ServerLog);
        Assert.Contains("'Arden' hands in quest 1/1: 2 x hp_potion", world.Game.ServerLog);
        // After the hand-in the tracker shows the next main quest.
        Assert.Contains("Label_TypeLvName  [label \"[Main] [Lv.1] Wolves at the Gate[-]\"]", output);
        // Between uses IndexOf, so this shorter prefix finds the longer ItemsInPackage dump line.
        string bag = QuestPaths.Between(output, "dump _UIRoot/Center/UIRolePackage", "call");
        Assert.Contains("SprIcon  [sprite Goods_10001]", bag);
        // The 2 matches the two hp_potion logged at the hand-in.
        Assert.Contains("Lab_BR  [label \"2\"]", bag);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The tutorial and the coming feature: the guide after the first quest, the preview's reward once reached.</summary>
public class TutorialTests : IClassFixture<World>
{
    const string Preview = "_UIRoot/Center/UINewFunction";
    /// <summary>
    /// Opens the coming-feature preview from the right-hand panel and dumps it; the test runs it
    /// once before the quest and once after the hand-in.
    /// </summary>
    const string OpenPreview = "call _UIRoot/Right/UIRight UIRight ClickNewFunction\nwait 1\ndump " + Preview + "\n";
    readonly World world;

    public TutorialTests(World world)
    {
        this.world = world;
    }

    [Fact]
    public void TheGuideFollowsTheFirstQuest_AndTheFeaturesRewardComesAtItsLevel()
    {
        // The preview is dumped and hidden before the quest, so its first dump shows the unreached
        // state. After the accept, the guide's Btn_NewFunction is clicked and the hand-in scene's
        // BtnGet follows.
        string output = world.Run(OpenPreview + "call " + Preview + " UINewFunction Hide\n"
            + QuestPaths.Tap + "ItemQuest_0_4_1_1\n" + QuestPaths.Scene + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnAccGet\nwait 1\n"
            + "dump _UIRoot/Center/UIGuide\nclick _UIRoot/Center/UIGuide/Guide/Btn_NewFunction\n" + QuestPaths.Scene
            + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnGet\nwait 2\n" + OpenPreview
            + "call " + Preview + " UINewFunction GetReward\nwait 1\n");
        // IndexOf finds the first preview dump, the one taken before the quest.
        string below = QuestPaths.Between(output, "dump " + Preview, "call");
        // Runs from the hand-in to the GetReward call, so this slice holds only the second preview
        // dump.
        string reached = QuestPaths.Between(output, "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnGet", "call " + Preview);

        Assert.Contains("Lab_Tip  [label \"Opens at level 2\"]", below);
        Assert.Contains("ObjNoReach", below);
        Assert.DoesNotContain("Btn_Get", below);
        // Comes from the guide dump; it is checked against the whole output.
        Assert.Contains("Label_Tip  [label \"Quests open new features: this one opens at level 2.\"]", output);
        Assert.Contains("'Arden' hands in quest 1/1", world.Game.ServerLog);
        Assert.Contains("Btn_Get", reached);
        // The claim goes through once the role has reached the feature's level.
        Assert.Contains("'Arden' claims feature 1: hp_potion to the bag", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The Village Chief's boards: the bounty's stars and the treasure hunt.</summary>
public class VillageChiefTests : IClassFixture<VillageChiefTests.Seeded>
{
    /// <summary>Arden at level 22 by the Village Chief, the first two quests handed in and its feature claimed, a one-star
    /// wolf bounty running with three free refreshes, and 50 gems; Bryn with the same bounty running and 20 gems.</summary>
    public class Seeded : World
    {
        /// <summary>
        /// The quest log marks the first two main quests done, and Quests holds bounty 201/1 with
        /// no wolves counted. The Replace hooks onto the text that closes the seed's last role
        /// record, adding that role's gems, bounty and stars.
        /// </summary>
        public Seeded() : base(HeroWith("\"Level\":22,\"Exp\":100,\"X\":13,\"Z\":17.5,\"Gem\":50,\"NewFunctions\":[1],"
            + "\"QuestLog\":[{\"Group\":1,\"Id\":1,\"Done\":1},{\"Group\":1,\"Id\":2,\"Done\":1}],"
            + "\"Quests\":[{\"Group\":201,\"Id\":1,\"Vars\":{\"GreyWolf\":0}}],\"BountyStars\":1,\"BountyFreeRefresh\":3")
            .Replace("\"MaxMp\":100}]}]}", "\"MaxMp\":100,\"Gem\":20,\"Quests\":[{\"Group\":201,\"Id\":1,\"Vars\":{\"GreyWolf\":0}}],\"BountyStars\":1}]}]}")) { }
    }

    readonly Seeded world;

    public VillageChiefTests(Seeded world)
    {
        this.world = world;
    }

    [Fact]
    public void TheBountysStarsAreRefreshedAndFilled_AndAFullBountyGetsTheTip()
    {
        const string Board = "_UIRoot/Center/UIXuanShang";
        // Taps the bounty row (group 201) to open the board and uses one free refresh. It then
        // asks to fill the stars, confirms, and refreshes again once the bounty is full.
        string output = world.Run(QuestPaths.Tap + "ItemQuest_3_3_201_1\nwait 1\ncall " + Board + " UIXuanShang _RefreshFree\nwait 1\n"
            + "dump " + Board + "/g0/labRefresh\ncall " + Board + " UIXuanShang _FullStar\nwait 0.5\ndump " + QuestPaths.Message + "\n"
            + "call " + QuestPaths.Message + " UI_Message _OnClick ButtonB\nwait 1\ncall " + Board + " UIXuanShang _RefreshFree\n" + QuestPaths.Tip
            + "call " + Board + " UIXuanShang _OnClose\n");

        // Three free refreshes were seeded and one is used here: one star becomes two, with two
        // refreshes left.
        Assert.Contains("bounty stars: 2 (free, 2 left)", world.Game.ServerLog);
        Assert.Contains("labRefresh  [label \"Free (2)\"]", output);
        // This is the fill's price confirm; after ButtonB the log shows five stars.
        Assert.Contains("Lab_Tip  [label \"Spend 30 gems?\"]", output);
        Assert.Contains("bounty stars: 5", world.Game.ServerLog);
        // The refresh after the fill is answered with this tip.
        Assert.Contains("The bounty already has five stars.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void ABountyFinishedNow_WaitsForItsClaim_WithoutAFindWayCountdownOrTip()
    {
        const string Board = "_UIRoot/Center/UIXuanShang";
        // Second() gives a run as Bryn in the same world, and his 20 seeded gems match the finish
        // price asked below.
        GameSession.PlayerRun bryn = world.Second();
        // After the confirm, the bounty slot g0 is dumped. Three tips over a few seconds then show
        // that neither the find-way text nor the claim tip appears.
        string output = bryn.Run(QuestPaths.Tap + "ItemQuest_3_3_201_1\nwait 1\ncall " + Board + " UIXuanShang _FinishNow\nwait 0.5\ndump " + QuestPaths.Message + "\n"
            + "call " + QuestPaths.Message + " UI_Message _OnClick ButtonB\nwait 2\ndump " + Board + "/g0\nwait 3\n"
            + QuestPaths.Tip + QuestPaths.Tip + QuestPaths.Tip + "call " + Board + " UIXuanShang _OnClose\n");

        Assert.Contains("Lab_Tip  [label \"Spend 20 gems?\"]", output);
        Assert.Contains("bounty finished for 20", world.Game.ServerLog);
        // The finished bounty shows its claim button.
        Assert.Contains("btnGet", output);
        Assert.DoesNotContain("Going in", output);
        Assert.DoesNotContain("The bounty is done: claim its reward.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheChiefOpensTheTreasureHunt_AndARefreshRaisesTheTreasures()
    {
        const string Treasures = "_UIRoot/Center/UIAncientTreasures";
        // Talks with the Chief and picks NPCTalk1, which opens the treasure window for quest
        // 301/1. A free refresh is confirmed, and the fourth treasure is dumped and hunted. Last,
        // the quest window is hidden and the talk window's Collider is clicked.
        string output = world.Run(QuestPaths.Talk + "dump _UIRoot/Center/UINpcTalk\n" + QuestPaths.Choose + "NPCTalk1\nwait 1\ndump " + Treasures + "\n"
            + "call " + Treasures + " UIAncientTreasures RefreshQuset\nwait 0.5\ndump " + QuestPaths.Message + "\n"
            + "call " + QuestPaths.Message + " UI_Message _OnClick ButtonB\nwait 1\ndump " + Treasures + "/Item_ATreasures4\n"
            + "call " + Treasures + "/Item_ATreasures4 Item_AncientTreasure GetQuest\nwait 3\n"
            + "call _UIRoot/Center/UITreasuresQuest UITreasuresQuest Hide\nwait 1\n" + QuestPaths.Choose + "Collider\nwait 0.5\n");

        Assert.Contains("Label  [label \"Ancient Treasures\"]", output);
        Assert.Contains("VillageChief opens window UIAncientTreasures for quest 301/1", world.Game.ServerLog);
        Assert.Contains("LabLastReward  [label \"Treasures found: 0/4\"]", output);
        Assert.Contains("Lab_Tip  [label \"Refresh the treasures for free? (2 left)\"]", output);
        // The refresh log lists each treasure's quality; the fourth, the one hunted, has 5.
        Assert.Contains("treasures refreshed (free): qualities 2,3,4,5", world.Game.ServerLog);
        Assert.Contains("LabName  [label \"Legendary Treasure\"]", output);
        Assert.Contains("'Arden' hunts treasure 4 (quality 5)", world.Game.ServerLog);
        Assert.Contains("'Arden' hands in quest 301/1: treasure of quality 5: 3450 exp, 3400 gold", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The escort: the Blacksmith's cart window, a refresh of the cart, the start (the day's one escort used and handed in on an earlier day), the hand-in at the Village Chief and the window again with the reset cart.</summary>
public class EscortTests : IClassFixture<EscortTests.AtTheBlacksmith>
{
    /// <summary>A new Arden standing by the Blacksmith, without gems, whose escort of the day went on 1 January 2020.</summary>
    public class AtTheBlacksmith : World
    {
        /// <summary>
        /// The escort count and day are seeded as an earlier day's, with escort quest 2/1 already
        /// handed in, so today's escort can start.
        /// </summary>
        public AtTheBlacksmith() : base(HeroWith("\"X\":19,\"Z\":17.5,\"CarriageCount\":1,\"CarriageDay\":20200101,\"QuestLog\":[{\"Group\":2,\"Id\":1,\"Done\":1,\"FinishTime\":1577880000}]")) { }
    }

    const string Cart = "_UIRoot/Center/UICarriage";
    readonly AtTheBlacksmith world;

    public EscortTests(AtTheBlacksmith world)
    {
        this.world = world;
    }

    [Fact]
    public void AFreeRefreshBettersTheCart_ThePaidOneWantsGems_AndAfterTheHandInTheCartIsReset()
    {
        // Opens the cart through the Blacksmith's first choice, then refreshes it once free and
        // once for gems, and starts the escort. It hands the cart in through the Chief's third
        // choice and swipes with touch. Last, it opens the cart window once more.
        string output = world.Run(QuestPaths.Talk + QuestPaths.Choose + "NPCTalk0\nwait 1\ndump " + Cart + "/Function\n"
            + "call " + Cart + " UICarriage _OnClick Btn_Update\nwait 1\ndump " + Cart + "/Function\n"
            + "call " + Cart + " UICarriage _OnClick Btn_Update\nwait 0.5\ndump _UIRoot/Center/UINoGoodTIp\n"
            + "call _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\ncall " + Cart + " UICarriage _OnClick Btn_Start\nwait 3\n"
            + "dump " + QuestPaths.Tracker + "\n" + QuestPaths.Choose + "Collider\nwait 0.5\n"
            + QuestPaths.Talk + QuestPaths.Choose + "NPCTalk2\n" + QuestPaths.Scene + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnGet\nwait 2\n"
            + "call " + QuestPaths.Movie + " UITalkMovie Hide\ntouch 160 150 260 150 0.7\nwait 1\n"
            + QuestPaths.Talk + QuestPaths.Choose + "NPCTalk0\nwait 1\ndump " + Cart + "/Function\ncall " + Cart + " UICarriage Hide\n");

        Assert.Contains("Blacksmith opens window UICarriage for quest 2/1", world.Game.ServerLog);
        Assert.Contains("Lab_Name  [label \"Wooden Cart\"]", output);
        // The free refresh raises the cart to grade 2 at a cost of 0.
        Assert.Contains("cart refreshed to grade 2 for 0 of currency 52", world.Game.ServerLog);
        Assert.Contains("Lab_Name  [label \"Iron Cart\"]", output);
        // Arden has no gems, so the second refresh opens UINoGoodTIp.
        Assert.Contains("Not enough [5599ff]Gems[-].", output);
        Assert.Contains("'Arden' starts an escort with a grade 2 cart", world.Game.ServerLog);
        Assert.Contains("Label_Dec  [label \"Hand the cart over to the Village Chief\"]", output);
        Assert.Contains("'Arden' hands in quest 2/1", world.Game.ServerLog);
        // Only the output after the touch counts here, so this is the reset cart in the last
        // window and not the first dump.
        Assert.Contains("Lab_Name  [label \"Wooden Cart\"]", output.Substring(output.IndexOf("> touch")));
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>Adventures: handing in the kill-and-return quest opens the adventure cards.</summary>
public class AdventureTests : IClassFixture<AdventureTests.WolvesSlain>
{
    /// <summary>Arden by the Village Chief with both grey wolves of the second quest slain, the first quest handed in.</summary>
    public class WolvesSlain : World
    {
        /// <summary>
        /// GreyWolf 2 in the second quest's vars marks both wolves slain, so the quest can be
        /// handed in.
        /// </summary>
        public WolvesSlain() : base(HeroWith("\"X\":13,\"Z\":17.5,\"NewFunctions\":[1],\"QuestLog\":[{\"Group\":1,\"Id\":1,\"Done\":1}],"
            + "\"Quests\":[{\"Group\":1,\"Id\":2,\"Vars\":{\"GreyWolf\":2}}]")) { }
    }

    const string Cards = "_UIRoot/Center/UIAdventureQuest";
    readonly WolvesSlain world;

    public AdventureTests(WolvesSlain world)
    {
        this.world = world;
    }

    [Fact]
    public void TheHandedInWolfQuestLeadsToTheAdventures_AndALockedOneGetsTheTip()
    {
        // Hands in through the Chief's first choice and dumps the cards. It tries the locked
        // second card for its tip, then takes the first card, which leads to the Chief's talk
        // window.
        string output = world.Run(QuestPaths.Talk + QuestPaths.Choose + "NPCTalk0\n" + QuestPaths.Scene + "call " + QuestPaths.Movie + " UITalkMovie _OnClick BtnGet\nwait 2\n"
            + "dump " + Cards + "\ncall " + Cards + "/Item_AdQuest2 Item_AdQuest FindNpc\n" + QuestPaths.Tip
            + "call " + Cards + "/Item_AdQuest1 Item_AdQuest FindNpc\nwait 3\ndump _UIRoot/Center/UINpcTalk\n" + QuestPaths.Choose + "Collider\nwait 0.5\n");

        Assert.Contains("'Arden' hands in quest 1/2: 1 x recast_stone", world.Game.ServerLog);
        Assert.Contains("LabName  [label \"Village Chief\"]", output);
        Assert.Contains("Lab_Lv  [label \"4 level\"]", output);
        Assert.Contains("objLock", output);
        Assert.Contains("Your level is too low for this adventure.", output);
        // Taking card 1 starts adventure 1 with the Chief.
        Assert.Contains("'Arden' starts adventure 1 at VillageChief", world.Game.ServerLog);
        Assert.Contains("Label  [label \"The Chief's Errand\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The Village Chief's talk window for a role with six choices there: the server sends the window's five.</summary>
public class NpcTalkTests : IClassFixture<NpcTalkTests.SixChoices>
{
    /// <summary>Arden at level 5 by the Village Chief, the first quest handed in, the escort running (he is its end) and adventure 1 under way.</summary>
    public class SixChoices : World
    {
        /// <summary>
        /// The running escort 2/1 counts VillageChief as a var and AdventureId sets adventure 1,
        /// which adds entries to the Chief's talk beside his quests.
        /// </summary>
        public SixChoices() : base(HeroWith("\"Level\":5,\"Exp\":1500,\"X\":13,\"Z\":17.5,\"NewFunctions\":[1],\"AdventureId\":1,"
            + "\"QuestLog\":[{\"Group\":1,\"Id\":1,\"Done\":1}],\"Quests\":[{\"Group\":2,\"Id\":1,\"Vars\":{\"VillageChief\":0}}]")) { }
    }

    readonly SixChoices world;

    public NpcTalkTests(SixChoices world)
    {
        this.world = world;
    }

    [Fact]
    public void SixChoicesAtTheChief_ShowTheWindowsFiveSlots()
    {
        string output = world.Run(QuestPaths.Talk + "dump _UIRoot/Center/UINpcTalk\n");

        // The server log lists the five entries sent, in order, each with its quest's state.
        Assert.Contains("talks with VillageChief 1: quest 1/3 state 4, quest 201/1 state 4, quest 301/1 state 0, quest 401/1 state 4, quest 2/1 state 1", world.Game.ServerLog);
        // The sixth, quest 501/1, is left out of what is sent.
        Assert.DoesNotContain("quest 501/1", world.Game.ServerLog);
        Assert.Contains("Label  [label \"The Supply Cart\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
