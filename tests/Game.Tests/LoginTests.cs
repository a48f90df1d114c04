/*
 * Drives the login flow by scripted player input against a GameSession server. The helpers build
 * script lines (wait, call, type, click, dump), Play runs them and returns the dumped output, and
 * ServerLog records what the server did. Sessions seeded with JSON state start with known
 * accounts, and every test checks both UI text and server log lines and that no EXCEPTION appears.
 * Where a step needs what the client showed, Play takes a callback that builds the rest of the
 * script from the output so far.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The login jobs, typed into the player as a person would, against the server stand-in.</summary>
public class LoginTests
{
    const string Login = "_UIRoot/Center/UILogin";
    /// <summary>
    /// Every login script starts here: an 8-second wait, SetAgreeXY, then StartLogin and one more
    /// second before the account fields are used.
    /// </summary>
    const string OpenAccountPanel = "wait 8\ncall " + Login + " UILoginCtrl SetAgreeXY\ncall " + Login + " UILoginCtrl StartLogin\nwait 1\n";
    const string CloseTip = "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n";
    const string CloseNotice = "call _UIRoot/Center/UINotic UINotic _OnClick btn_Sure\nwait 1\n";

    static string LogIn(string name, string password)
    {
        // Types the name and password into the account fields and calls LoginServer; the 2-second
        // wait lets the reply arrive before the next step.
        return "type " + Login + "/LoginUI/Function/Input_ID " + name + "\n"
            + "type " + Login + "/LoginUI/Function/Input_PassWord " + password + "\n"
            + "call " + Login + "/LoginUI UILoginAccount LoginServer\nwait 2\n";
    }

    [Fact]
    public void RegisterThenLogIn_RefusingAnEmptyAccountAndAWrongPassword()
    {
        using (var game = new GameSession())
        {
            // The first LoginServer call runs with both fields empty, so the message tip is dumped
            // to catch the refusal and closed before registering. After Logout, the wrong password
            // is tried before the right one, so both the refusal and the later success appear in
            // one output.
            string output = game.Play(OpenAccountPanel
                + "call " + Login + "/LoginUI UILoginAccount LoginServer\nwait 1\ndump _UIRoot/Center/UIMessageTip\n" + CloseTip
                + "call " + Login + " UILoginCtrl ShowRegister\n"
                + "type " + Login + "/RegisterUI/Function/iName alice1\n"
                + "type " + Login + "/RegisterUI/Function/iPassword1 secret1\n"
                + "type " + Login + "/RegisterUI/Function/iPassword2 secret1\n"
                + "call " + Login + "/RegisterUI UIRegister Register\nwait 2\n" + CloseNotice
                + "call " + Login + "/Login UILogin_Fast Logout\nwait 1\n"
                + LogIn("alice1", "wrong") + "dump _UIRoot/Center/UIMessageTip\n" + CloseTip
                + LogIn("alice1", "secret1") + CloseNotice
                + "dump " + Login + "/Login\n");

            Assert.Contains("Please enter your account.", output);
            Assert.Contains("The password is wrong", output);
            Assert.Contains("Label_CurLoginName  [label \"alice1\"]", output);
            Assert.Contains("register 'alice1'", game.ServerLog);
            Assert.Contains("login 'alice1' ok", game.ServerLog);
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }

    [Fact]
    public void PickingTheServerReachesTheGatewayAndTheRoleList()
    {
        // The server starts with bob1 as account 1001 and no roles; NextAccountId and NextCharId
        // are the ids the next registration or new role would take.
        const string state = "{\"NextAccountId\":1002,\"NextCharId\":100001,\"Accounts\":[{\"Id\":1001,\"Name\":\"bob1\",\"Password\":\"pw1\",\"Roles\":[]}]}";
        using (var game = new GameSession(state))
        {
            string output = game.Play(OpenAccountPanel + LogIn("bob1", "pw1") + CloseNotice
                + "call " + Login + "/Login UILogin_Fast ShowServerList\nwait 1\ndump " + Login + "/Server\n"
                + "call " + Login + "/Server UIServerList Onclick Item_LastServer\n"
                + "call " + Login + "/Server UIServerList EnterServer\nwait 3\n");

            // The remembered server item is labelled Local, and entering it makes the server fetch
            // the still empty role list of account 1001.
            Assert.Contains("Item_LastServer\n    Label  [label \"Local\"]", output);
            Assert.Contains("role list of account 1001: 0 role(s)", game.ServerLog);
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }

    /// <summary>
    /// Two accounts: hero2 with role 100001, Arden, level 1 on map 1, and bob1 with none.
    /// NextCharId 100002 is why the role created below is deleted as 100002.
    /// </summary>
    const string Accounts = "{\"NextAccountId\":1003,\"NextCharId\":100002,\"Accounts\":["
        + "{\"Id\":1001,\"Name\":\"hero2\",\"Password\":\"pw1234\",\"Roles\":[{\"CharId\":100001,\"Name\":\"Arden\",\"Occupation\":1,"
        + "\"Gender\":1,\"Stature\":100,\"Constellation\":1,\"Level\":1,\"ZoneId\":1,\"MapId\":1,\"MapResId\":1001,\"RegionId\":1,"
        + "\"X\":16,\"Z\":16,\"Speed\":6000,\"ActionSpeed\":1,\"Hp\":100,\"MaxHp\":100,\"Mp\":100,\"MaxMp\":100}]},"
        + "{\"Id\":1002,\"Name\":\"bob1\",\"Password\":\"pw1\",\"Roles\":[]}]}";

    static string EnterServer(string name, string password)
    {
        // Logs in and enters the server; the 10-second wait covers the trip through the gateway to
        // the role screen.
        return OpenAccountPanel + LogIn(name, password) + CloseNotice
            + "call " + Login + "/Login UILogin_Fast EnterServer\nwait 10\n";
    }

    [Fact]
    public void CreateRole_RefusesATakenNameThenListsTheNewRole_AndDeleteTakesTheShownCode()
    {
        using (var game = new GameSession(Accounts))
        {
            const string DelPlayer = Login + "/CheckRole/DelPlayer";
            // Arden is already taken by hero2's role, so the first CheckName yields the tip; Bryn
            // then becomes the new role. The first delete attempt types "????", which the client
            // refuses. The callback then reads the four-character code from the dumped DelPlayer
            // text with the regex and types it.
            string output = game.Play(EnterServer("bob1", "pw1")
                + "type " + Login + "/CreatRole/RoleName/Input Arden\ncall " + Login + "/CreatRole UICreateRole_new CheckName\nwait 3\n"
                + "dump _UIRoot/Center/UIMessageTip\nclick _UIRoot/Center/UIMessageTip/ButtonA\n"
                + "type " + Login + "/CreatRole/RoleName/Input Bryn\ncall " + Login + "/CreatRole UICreateRole_new CheckName\nwait 5\n"
                + "dump " + Login + "/CheckRole\ncall " + Login + "/CheckRole UICheckRole DeleteRole 1\ndump " + DelPlayer + "\n"
                + "type " + DelPlayer + "/Input ????\ncall " + DelPlayer + " UIDelPlayer SendMSG\nwait 2\n", 1,
                sofar => "type " + DelPlayer + "/Input " + Regex.Match(sofar, "Type (\\w{4}) to delete the role Bryn").Groups[1].Value + "\n"
                    + "call " + DelPlayer + " UIDelPlayer SendMSG\nwait 3\n");

            Assert.Contains("This name is already taken.", output);
            Assert.Contains("[label \"Bryn\"]", output);
            Assert.Contains("'Bryn'", game.ServerLog);
            // The wrong code is refused by the client: only the shown one sends a delete.
            Assert.Equal(1, GameSession.Count(game.ServerLog, "delete role"));
            Assert.Contains("delete role 100002: done", game.ServerLog);
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }

    [Fact]
    public void PickingARoleEntersTheWorldWithTheHud()
    {
        using (var game = new GameSession(Accounts))
        {
            string output = game.Play(EnterServer("hero2", "pw1234")
                + "call " + Login + "/CheckRole UICheckRole _OnClick Role1\ncall " + Login + "/CheckRole UICheckRole EnterGame\nwait 10\n"
                + "dump DynamicObject\ndump _UIRoot/TopLeft\n");

            Assert.Contains("enters map 1", game.ServerLog);
            Assert.Contains("P_100001", output);
            Assert.Contains("Arden", output);
            Assert.Contains("LabelLV  [label \"1\"]", output);
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }

    [Fact]
    public void AfterTheServerDropsInTheWorld_TheReconnectPromptEntersAgain()
    {
        using (var game = new GameSession(Accounts))
        {
            const string Connet = "_UIRoot/Center/UIGameConnet";
            // Inside the callback the server is restarted. The script then waits 122 seconds for
            // the client's reconnect prompt, dumps it and calls ReConnet.
            string output = game.Play(EnterServer("hero2", "pw1234")
                + "call " + Login + "/CheckRole UICheckRole _OnClick Role1\ncall " + Login + "/CheckRole UICheckRole EnterGame\nwait 10\n", 5,
                sofar => { game.RestartServer(); return "wait 122\ndump " + Connet + "\nwait 4\ncall " + Connet + " UIGameConnet ReConnet\nwait 15\ndump DynamicObject\n"; });

            Assert.Contains("Reconnecting in", output);
            // Two entries into map 1 mean the role entered once at first and once more after
            // reconnecting.
            Assert.Equal(2, GameSession.Count(game.ServerLog, "role 100001 'Arden' enters map 1"));
            // Searching only after the ReConnet call shows the role's object is back after
            // reconnecting, not left over from the first entry.
            Assert.Contains("P_100001", output.Substring(output.IndexOf("UIGameConnet ReConnet")));
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }
}
