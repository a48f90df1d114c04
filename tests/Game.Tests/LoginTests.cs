using Xunit;

/// <summary>The login jobs, typed into the player as a person would, against the server stand-in.</summary>
public class LoginTests
{
    const string Login = "_UIRoot/Center/UILogin";
    const string OpenAccountPanel = "wait 8\ncall " + Login + " UILoginCtrl SetAgreeXY\ncall " + Login + " UILoginCtrl StartLogin\nwait 1\n";
    const string CloseTip = "call _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonA\n";
    const string CloseNotice = "call _UIRoot/Center/UINotic UINotic _OnClick btn_Sure\nwait 1\n";

    static string LogIn(string name, string password)
    {
        return "type " + Login + "/LoginUI/Function/Input_ID " + name + "\n"
            + "type " + Login + "/LoginUI/Function/Input_PassWord " + password + "\n"
            + "call " + Login + "/LoginUI UILoginAccount LoginServer\nwait 2\n";
    }

    [Fact]
    public void RegisterThenLogIn_RefusingAnEmptyAccountAndAWrongPassword()
    {
        using (var game = new GameSession())
        {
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
        const string state = "{\"NextAccountId\":1002,\"NextCharId\":100001,\"Accounts\":[{\"Id\":1001,\"Name\":\"bob1\",\"Password\":\"pw1\",\"Roles\":[]}]}";
        using (var game = new GameSession(state))
        {
            string output = game.Play(OpenAccountPanel + LogIn("bob1", "pw1") + CloseNotice
                + "call " + Login + "/Login UILogin_Fast ShowServerList\nwait 1\ndump " + Login + "/Server\n"
                + "call " + Login + "/Server UIServerList Onclick Item_LastServer\n"
                + "call " + Login + "/Server UIServerList EnterServer\nwait 3\n");

            Assert.Contains("Item_LastServer\n    Label  [label \"Local\"]", output);
            Assert.Contains("role list of account 1001: 0 role(s)", game.ServerLog);
            Assert.DoesNotContain("EXCEPTION", output);
        }
    }
}
