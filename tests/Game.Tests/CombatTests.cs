using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The world and combat on the start map: moving, the map window, a skill on a monster, auto-fight and
/// the skill window. The server log is read from where a test starts, since the tests share the map's monsters.
/// </summary>
public class CombatTests : IClassFixture<CombatTests.Armed>
{
    /// <summary>Arden wearing a sword (skills want a weapon).</summary>
    public class Armed : World
    {
        public Armed() : base(HeroWith(Sword)) { }
    }

    public const string Sword = "\"Equips\":[{\"Id\":1,\"Pos\":1,\"Name\":\"sword_1\"}]";
    public const string BottomRight = "call _UIRoot/BottomRight/UIBottomRight UIBottomRight _OnClick ";
    public const string Skill0 = "click _UIRoot/BottomRight/UIBottomRight/Fight/SkillList/Item_Skill0\n";
    public const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    const string Position = "call DynamicObject/P_100001 Player GetPosition\n";
    readonly Armed world;

    public CombatTests(Armed world)
    {
        this.world = world;
    }

    /// <summary>The tap moved inside the player's 1280x720 screen (100 from its edges): the same tap when it is inside.</summary>
    static string Toward(string tap)
    {
        string[] at = tap.Trim().Split(' ');
        float x = float.Parse(at[2], CultureInfo.InvariantCulture), y = float.Parse(at[3], CultureInfo.InvariantCulture);
        if (x >= 0 && x < 1280 && y >= 0 && y < 720) return tap;
        return "click _UIRoot/Other " + Math.Clamp(x, 100, 1180).ToString(CultureInfo.InvariantCulture) + " "
            + Math.Clamp(y, 100, 620).ToString(CultureInfo.InvariantCulture) + "\n";
    }

    /// <summary>Runs the commands and returns what the player printed, and the server's log lines they brought.</summary>
    (string Output, string Log) Run(string commands)
    {
        int from = world.Game.ServerLog.Length;
        string output = world.Run(commands);
        Assert.DoesNotContain("EXCEPTION", output);
        return (output, world.Game.ServerLog.Substring(from));
    }

    [Fact]
    public void TheJoystickAndATapOnTheGroundMoveTheRole_AndTheServerStoresWhereItStops()
    {
        // First a tap on a living wolf or goblin selects it; should the camera not show it, the role first walks towards it,
        // by taps on the ground at the screen's edge.
        string monster = new[] { "M_3", "M_4", "M_5" }.First(m => Regex.IsMatch(world.Run("call DynamicObject/" + m + " Monster get_Hp\n"), "= [1-9]"));
        string tap = World.TapOn(world.Player, monster);
        for (int i = 0; i < 5 && Toward(tap) != tap; i++)
        {
            world.Run(Toward(tap) + "wait 3\n");
            tap = World.TapOn(world.Player, monster);
        }
        string selected = Run(tap + "wait 1\ndump _UIRoot/Top\n").Output;
        Assert.Matches("LabelName  \\[label \"(Grey Wolf|Goblin)\"\\]\\s+LabLvl  \\[label \"[1-9]", selected);

        var (output, log) = Run(Position + "touch 160 150 160 250 1\nwait 1\n" + Position + "click _UIRoot/Other 800 250\nwait 3\n" + Position);

        MatchCollection at = Regex.Matches(output, @"= \(([-\d.]+), [-\d.]+, ([-\d.]+)\)");
        Assert.Equal(3, at.Count);
        Assert.NotEqual(at[0].Value, at[1].Value);
        Assert.NotEqual(at[1].Value, at[2].Value);
        Assert.Contains("moves from " + Place(at[0]), log);
        Assert.Contains("walks towards", log);
        Assert.Contains("stops at " + Place(at[2]), log);
    }

    /// <summary>A position the player printed as the server logs it.</summary>
    static string Place(Match at)
    {
        return float.Parse(at.Groups[1].Value, CultureInfo.InvariantCulture).ToString("0.#", CultureInfo.InvariantCulture) + ","
            + float.Parse(at.Groups[2].Value, CultureInfo.InvariantCulture).ToString("0.#", CultureInfo.InvariantCulture);
    }

    [Fact]
    public void TheMapWindowListsTheLines_AndATeleportAboveTheRolesLevelGetsTheTip()
    {
        const string Map = "_UIRoot/Center/UIMap";
        var (output, log) = Run("call _UIRoot/TopRight/UITopRight/UITRM UITopRight_Map OpenUIMap\nwait 1\ndump " + Map + "/Lines\n"
            + "call " + Map + " UIMap _OnClick Btn_World\nwait 1\ncall " + Map + " UIMap _OnClick Travel_2\nwait 0.5\n"
            + "call " + Map + " UIMap _OnClick Btn_Chuansong\n" + Tip + "call " + Map + " UIMap Hide\n");

        Assert.Contains("lines of map 1: 1", log);
        Assert.Contains("Label  [label \"Line 1\"]", output);
        Assert.Contains("Your level is too low for that map.", output);
        Assert.DoesNotContain("teleport", log);
    }

    [Fact]
    public void ASkillOnTheSelectedMonsterTakesItsHitPoints_AndTheKilledMonsterDropsAnItem()
    {
        var (output, log) = Run(BottomRight + "btn_ChangeTarget\nwait 1\ndump _UIRoot/Top\n" + Skill0 + "wait 8\ndump DynamicObject\n");

        Assert.Matches("LabelName  \\[label \"(Grey Wolf|Goblin)\"\\]", output);
        Match hit = Regex.Match(log, @"hits (\w+ \d+) for 20: (\d+)/(\d+) left");
        Assert.True(hit.Success && int.Parse(hit.Groups[2].Value) < int.Parse(hit.Groups[3].Value), log);
        Assert.Contains(hit.Groups[1].Value + " dies and drops hp_potion", log);
        Assert.Contains("[label \"[ffffff]Healing Potion[-]\"]", output);
    }

    [Fact]
    public void AutoFightAttacksByItself()
    {
        var (output, log) = Run(BottomRight + "Btn_AutoFight\nwait 4\ndump _UIRoot/BottomRight/UIBottomRight/Btn_AutoFight\n"
            + BottomRight + "Btn_AutoFight\nwait 2\n");

        Assert.Contains("ObjAF", output);
        Assert.Matches(@"hits \w+ \d+ for 20", log);
    }

    [Fact]
    public void TheSkillWindowListsTheClassSkills_AndASwapOnTheHotKeysIsStored()
    {
        const string Skill = "_UIRoot/Center/UISkill";
        var (output, log) = Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Skill\nwait 1\ndump " + Skill + "/ObjZD/Skills\n"
            + "call " + Skill + "/ObjZD UISKillInfo ClickItemPos Item_SKill3\ncall " + Skill + "/ObjZD UISKillInfo ClickEquipPos 0\nwait 1\n"
            + "dump " + Skill + "/ObjZD/SkillEquip\ncall " + Skill + " UISkill Hide\n");

        Assert.Contains("LabEName  [label \"Slash\"]", output);
        Assert.Contains("LabEName  [label \"Whirlwind Slash\"]", output);
        Assert.Contains("LabEName  [label \"Battle Cry\"]", output);
        Assert.Contains("hot key 1 = 10002", log);
        Assert.Contains("hot key 2 = 10001", log);
        Assert.Matches(@"Item_SKill1\s+sprIcon  \[sprite Skill_10002\]", output);
    }
}

/// <summary>The talents of a level-12 role, whose talent tab (open from level 10) gives it three points: a point goes in,
/// and the talent and the points left are there after logging in again; in a game of its own, as it logs in twice.</summary>
public class TalentTests
{
    const string Talent = "_UIRoot/Center/UISkill/ObjTF";
    const string Open = "call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Skill\nwait 1\ncall _UIRoot/Center/UISkill UISkill _OnClick Btn_TF\nwait 1\n";

    [Fact]
    public void ATalentPointGoesIn_AndTheTalentAndThePointsLeftAreKeptAfterLoggingInAgain()
    {
        using (GameSession game = new GameSession(World.HeroWith("\"Level\":12")))
        {
            using (GameSession.PlayerRun player = game.StartPlayer(World.Speed))
            {
                string output = World.Enter(player, "hero2", "pw1234") + player.Run(Open + "dump " + Talent + "/Lab_TalentNum\n"
                    + "call " + Talent + " UIMySkillTalent TrySendLearnMsg\nwait 1\ndump " + Talent + "/Lab_TalentNum\n");

                Assert.Contains("Lab_TalentNum  [label \"3\"]", output);
                Assert.Contains("Lab_TalentNum  [label \"2\"]", output);
                Assert.DoesNotContain("EXCEPTION", output);
            }
            // Logged in again (on another device, as the first remembers the account).
            using (GameSession.PlayerRun player = game.StartPlayer(World.Speed, "persistent2"))
            {
                string output = World.Enter(player, "hero2", "pw1234") + player.Run(Open + "dump " + Talent + "\n");

                Assert.Contains("Lab_TalentNum  [label \"2\"]", output);
                Assert.Matches(@"ItemTalent_101\s+tranCheck\s+sprIcon  \[sprite Talent_101\]\s+sprJT  \[sprite \]\s+Label_Lv  \[label ""1/2""\]", output);
                Assert.DoesNotContain("EXCEPTION", output);
            }
            Assert.Contains("talent 101 to level 1, 2 points left", game.ServerLog);
            Assert.DoesNotContain("not answered", game.ServerLog);
        }
    }
}

/// <summary>The potion drunk at low hit points: Arden at 20 of 1000 with five potions, below the offline settings' 80
/// percent, drinks one every few seconds (OtherSetting's AutoHP row, +200 each) until above it; in a game of its own, as it heals.</summary>
public class LowHpTests : IClassFixture<LowHpTests.Wounded>
{
    public class Wounded : World
    {
        public Wounded() : base(HeroWith("\"Hp\":20,\"MaxHp\":1000,\"Items\":[{\"Id\":2,\"Pos\":1,\"Name\":\"hp_potion\",\"Amount\":5}]")) { }
    }

    readonly Wounded world;

    public LowHpTests(Wounded world)
    {
        this.world = world;
    }

    [Fact]
    public void BelowTheSettingsPercentAPotionIsDrunkFromTheBag()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\n"
            + "dump _UIRoot/Center/UIRolePackage/UIPackage/ItemsInPackage/Item_Goods2\ndump _UIRoot/TopLeft/UITopLeft/RoleBar/SliderHp\n");

        string left = Regex.Match(output, @"Lab_BR  \[label ""(\d)""\]").Groups[1].Value;
        string hp = Regex.Match(output, @"LabProNum  \[label ""(\d+)/1K""\]").Groups[1].Value;
        Assert.True(left != "" && int.Parse(left) < 5, output);
        Assert.Contains("used 1 'hp_potion': hp " + hp + "/1000, mp 100/100, " + left + " left", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", world.Entering + output);
        Assert.DoesNotContain("sells no goods", world.Game.ServerLog);
    }
}

/// <summary>The world map's teleport, for a role of the level map 2 wants; in its own game, as it leaves the start map.</summary>
public class TravelTests : IClassFixture<TravelTests.Grown>
{
    /// <summary>Arden at level 10.</summary>
    public class Grown : World
    {
        public Grown() : base(HeroWith("\"Level\":10")) { }
    }

    readonly Grown world;

    public TravelTests(Grown world)
    {
        this.world = world;
    }

    [Fact]
    public void AtLevelTenTheWorldMapTakesTheRoleToMapTwo()
    {
        const string Map = "_UIRoot/Center/UIMap";
        string output = world.Run("call _UIRoot/TopRight/UITopRight/UITRM UITopRight_Map OpenUIMap\nwait 1\n"
            + "call " + Map + " UIMap _OnClick Btn_World\nwait 1\ncall " + Map + " UIMap _OnClick Travel_2\nwait 8\ndump _UIRoot/TopRight/UITopRight/UITRM/LabelName\n");

        Assert.Contains("teleports to map 2 (resource 1002)", world.Game.ServerLog);
        Assert.Contains("load complete (21/1 type 78) on map 2", world.Game.ServerLog);
        Assert.Contains("[label \"Green Valley\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>Arden at level 22, past the levels of the first tables: the offline hang-up after an hour away, beyond map 1's
/// monsters (MonsterInMap levels 1-5, 3-8), the offline experience of that hour (150 gold for its gold claim), and the become-stronger
/// grades (StrongerDetail a row a level).</summary>
public class LevelTwentyTwoTests : IClassFixture<LevelTwentyTwoTests.Away>
{
    public class Away : World
    {
        /// <summary>The offline summary as it stood on entering, before a test's window closes it.</summary>
        public readonly string Summary;

        public Away() : base(HeroWith("\"Level\":22,\"Gold\":150,\"LeftAt\":" + (GameSession.Clock.ToUnixTimeSeconds() - 3600)))
        {
            Summary = Run("dump _UIRoot/Center/UIOfflineResult\n");
        }
    }

    readonly Away world;

    public LevelTwentyTwoTests(Away world)
    {
        this.world = world;
    }

    [Fact]
    public void AnHourAwayIsSettledOnTheHardestMonsterReached_AndTheSummaryShowsOnceTheMapIsLoaded()
    {
        Assert.Matches(@"away 36\d\d s hunting Goblin: 5400 experience", world.Game.ServerLog);
        Assert.Contains("LabelLevel  [label \"Lv.22\"]", world.Summary);
        Assert.Contains("LabelExp  [label \"5K\"]", world.Summary);
        Assert.DoesNotContain("EXCEPTION", world.Entering + world.Summary);
    }

    [Fact]
    public void TheHoursOfflineExperienceIsClaimedOnceForGold_AtTheGoldMultiplier()
    {
        const string Offline = "_UIRoot/Center/UIOfflineExp";
        string output = world.Run("dump _UIRoot/Bottom/UIBottom/UIChat/BtnList\ncall _UIRoot/Bottom/UIBottom UIBottom_new _OnClick BtnOffline\nwait 1\n"
            + "dump " + Offline + "\ncall " + Offline + " UIOfflineExp _OnClick Btn_Get_G\nwait 1\ndump _UIRoot/Bottom/UIBottom/UIChat/BtnList\n");

        int exp = int.Parse(Regex.Match(world.Game.ServerLog, @"offline experience: 6\d min away at 20 a minute, (\d+) unclaimed").Groups[1].Value);
        int last = output.LastIndexOf("BtnList");
        Assert.Contains("BtnOffline", output.Substring(0, last));
        Assert.Contains("LabExp_N  [label \"" + exp + "\"]", output);
        Assert.Matches("LabExp_G  \\[label \"" + (int)(exp * 1.5f) + "\"\\]\\s+LabVip  \\[label \"\"\\]\\s+LabNum  \\[label \"100\"\\]", output);
        Assert.Contains("LabExp_C  [label \"" + exp * 2 + "\"]", output);
        Assert.Contains("offline experience claimed at grade 1 for 100 eMONEY_GOLD: " + (int)(exp * 1.5f) + " exp", world.Game.ServerLog);
        Assert.DoesNotContain("BtnOffline", output.Substring(last));
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheBecomeStrongerWindowAimsAtTheLevelsGrades()
    {
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_HeadShow\nwait 1\n"
            + "call _UIRoot/Center/UIRoleProperty UIRoleProperty OnClick Btn_ShowKnight\nwait 0.5\n"
            + "call _UIRoot/Center/UIRoleProperty/UIKnight UIKnight GoBQ\nwait 1\ndump _UIRoot/Center/UIBeStrong\n");

        Assert.Contains("Lab_Tip_2  [label \"Aim for 110\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>PK mode and the weapon skills want, between level-10 roles: Arden wears a sword, Bryn nothing; Cato stands farther off than Bryn.</summary>
public class PkTests : IClassFixture<PkTests.Two>
{
    public class Two : World, IDisposable
    {
        public readonly GameSession.PlayerRun Other, Third;

        public Two() : base(HeroWith(CombatTests.Sword).Replace("\"Level\":1,", "\"Level\":10,").Replace("\"MaxMp\":100}]}]}", "\"MaxMp\":100}]},{\"Id\":1003,\"Name\":\"cato1\",\"Password\":\"pw1\",\"Roles\":["
            + SecondRole.Replace("100002", "100003").Replace("Bryn", "Cato").Replace("\"Level\":1,", "\"Level\":10,").Replace("\"X\":18,", "\"X\":22,") + "]}]}"))
        {
            Other = Second();
            Third = Game.StartPlayer(Speed, "persistent3");
            Enter(Third, "cato1", "pw1");
        }

        void IDisposable.Dispose()
        {
            Third.Dispose();
            Dispose();
        }
    }

    const string PkState = "_UIRoot/Center/UIPKState";
    readonly Two world;

    public PkTests(Two world)
    {
        this.world = world;
    }

    [Fact]
    public void ThePkModeIsStored_AndInPeaceModeTheOtherPlayerCannotBeAttacked()
    {
        string output = world.Run("call _UIRoot/TopLeft/UITopLeft UITopLeft_New ChoisePKState\nwait 1\n"
            + "call " + PkState + " UIPKState _OnClick Btn_Free\nwait 1\ndump _UIRoot/TopLeft/UITopLeft/Btns/Btn_PK\n"
            + CombatTests.BottomRight + "btn_ChangeTarget\nwait 1\ndump _UIRoot/Top\n"
            + "call " + PkState + " UIPKState _OnClick Btn_Peace\nwait 1\n" + CombatTests.Skill0 + CombatTests.Tip
            + "call " + PkState + " UIPKState Hide\n");

        Assert.Contains("PK mode PKSTATE_FREE", world.Game.ServerLog);
        Assert.Contains("PK mode PKSTATE_IDLE", world.Game.ServerLog);
        Assert.Contains("bg  [sprite ziyou_zhuantai]", output);
        // The change of target takes the nearest player in range: Bryn, 2 away, not Cato, 6 away.
        Assert.Contains("LabelName  [label \"Bryn\"]", output);
        Assert.Contains("That target cannot be attacked.", output);
        Assert.DoesNotContain("hits Bryn", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void WithoutAWeaponASkillGetsTheTip()
    {
        string output = world.Other.Run(CombatTests.Skill0 + CombatTests.Tip);

        Assert.Contains("Equip a weapon to use skills.", output);
        Assert.DoesNotContain("uses skill 20000", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
