using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// An entered world shared by the tests of one class (xunit's IClassFixture): the server stand-in with a seeded
/// role, and a player that logs in and enters the map once; each test then types its own commands with Run.
/// A class that needs other seeded state (items, money, a level) derives from it and passes its own state file.
/// </summary>
public class World : IDisposable
{
    public const string Login = "_UIRoot/Center/UILogin";

    /// <summary>Account hero2 (pw1234) with the level-1 warrior Arden on the start map, and account bob1 with Bryn.</summary>
    public static readonly string HeroState = HeroWith("");

    /// <summary>The same state with more fields on Arden's record (JSON members, e.g. "\"Gold\":500,\"Items\":[...]").</summary>
    public static string HeroWith(string fields)
    {
        return "{\"NextAccountId\":1003,\"NextCharId\":100003,\"Accounts\":["
            + "{\"Id\":1001,\"Name\":\"hero2\",\"Password\":\"pw1234\",\"Roles\":[" + Role + (fields == "" ? "" : "," + fields) + "}]},"
            + "{\"Id\":1002,\"Name\":\"bob1\",\"Password\":\"pw1\",\"Roles\":[" + SecondRole + "]}]}";
    }

    /// <summary>Arden's record, less its closing brace.</summary>
    const string Role = "{\"CharId\":100001,\"Name\":\"Arden\",\"Occupation\":1,\"Gender\":1,\"Stature\":100,\"Constellation\":1,"
        + "\"Level\":1,\"ZoneId\":1,\"MapId\":1,\"MapResId\":1001,\"RegionId\":1,\"X\":16,\"Z\":16,\"Speed\":6000,\"ActionSpeed\":1,"
        + "\"Hp\":100,\"MaxHp\":100,\"Mp\":100,\"MaxMp\":100";

    /// <summary>A second role on account bob1 (pw1), for the jobs between two players: an assassin, whose model (loadset.xml) is the female one, sex 2.</summary>
    public const string SecondRole = "{\"CharId\":100002,\"Name\":\"Bryn\",\"Occupation\":2,\"Gender\":2,\"Stature\":100,\"Constellation\":1,"
        + "\"Level\":1,\"ZoneId\":1,\"MapId\":1,\"MapResId\":1001,\"RegionId\":1,\"X\":18,\"Z\":16,\"Speed\":6000,\"ActionSpeed\":1,"
        + "\"Hp\":100,\"MaxHp\":100,\"Mp\":100,\"MaxMp\":100}";

    public readonly GameSession Game;
    public readonly GameSession.PlayerRun Player;
    /// <summary>What the player printed while logging in and entering the map.</summary>
    public readonly string Entering;

    public World() : this(HeroState) { }

    /// <summary>Game seconds a real second: slow enough that the server's answers come within a test's waits on a busy machine.</summary>
    public const float Speed = 2;

    /// <param name="clock">the server's clock at start (a UTC time), or null for the fixture's (GameSession.Clock)</param>
    protected World(string state, string clock = null)
    {
        Game = new GameSession(state, clock);
        Player = Game.StartPlayer(Speed);
        Entering = Enter(Player, "hero2", "pw1234");
    }

    /// <summary>Logs in with the account and enters the map with its first role, waiting at each step for the
    /// server's answer to show (the role list, the role in the map); returns what the player printed.</summary>
    public static string Enter(GameSession.PlayerRun player, string account, string password)
    {
        return player.Run("wait 8\ncall " + Login + " UILoginCtrl SetAgreeXY\ncall " + Login + " UILoginCtrl StartLogin\nwait 1\n"
            + "type " + Login + "/LoginUI/Function/Input_ID " + account + "\n"
            + "type " + Login + "/LoginUI/Function/Input_PassWord " + password + "\n"
            + "call " + Login + "/LoginUI UILoginAccount LoginServer\n")
            + Until(player, "wait 1\ndump _UIRoot/Center/UINotic\n", "btn_Sure")
            + player.Run("call _UIRoot/Center/UINotic UINotic _OnClick btn_Sure\nwait 1\ncall " + Login + "/Login UILogin_Fast EnterServer\n")
            + Until(player, "wait 1\ndump " + Login + "/CheckRole\n", "Role1")
            + player.Run("call " + Login + "/CheckRole UICheckRole _OnClick Role1\ncall " + Login + "/CheckRole UICheckRole EnterGame\n")
            + Until(player, "wait 1\ndump _UIRoot/TopLeft\n", "LabelLV")
            + player.Run("wait 3\n");
    }

    /// <summary>Runs the commands again until what they print holds the text (a minute at most).</summary>
    static string Until(GameSession.PlayerRun player, string commands, string text)
    {
        string output = "";
        for (int i = 0; i < 60 && !output.Contains(text); i++)
            output = player.Run(commands);
        return output;
    }

    /// <summary>Types the commands into the entered game and returns what the player printed for them.</summary>
    public string Run(string commands)
    {
        return Player.Run(commands);
    }

    /// <summary>A second player, logged in with bob1 and in the same map; called again with another PlayerPrefs
    /// folder, the second player quits and logs in again.</summary>
    public GameSession.PlayerRun Second(string persistent = "persistent2")
    {
        if (second != null) second.Dispose();
        second = Game.StartPlayer(Speed, persistent);
        Enter(second, "bob1", "pw1");
        return second;
    }

    GameSession.PlayerRun second;

    /// <summary>A tap on the map where the player's camera shows the shape (a child of DynamicObject: P_100002, M_3...),
    /// 1.2 above its feet, the middle of its collider (empobj.prefab).</summary>
    public static string TapOn(GameSession.PlayerRun player, string shape)
    {
        Match at = Regex.Match(player.Run("wait 1\ncall DynamicObject/" + shape + " Transform get_position\n"), @"= \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        string middle = at.Groups[1].Value + "," + (float.Parse(at.Groups[2].Value, CultureInfo.InvariantCulture) + 1.2f).ToString(CultureInfo.InvariantCulture) + "," + at.Groups[3].Value;
        Match screen = Regex.Match(player.Run("call MainCamera Camera WorldToScreenPoint " + middle + "\n"), @"= \(([-\d.]+), ([-\d.]+),");
        return "click _UIRoot/Other " + screen.Groups[1].Value + " " + screen.Groups[2].Value + "\n";
    }

    public void Dispose()
    {
        if (second != null) second.Dispose();
        Player.Dispose();
        Game.Dispose();
    }
}
