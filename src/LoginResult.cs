/// <summary>
/// 登陆返回的结果
/// </summary>
public class LoginResult 
{
    /// <summary>
    /// Success flag; every property here is plain data, left null or false unless set.
    /// </summary>
    public bool isSuc {set;get;}

    public bool isSwitchAccount { set; get; }

    public string userID {set;get;}

    public string sdkUserID { set; get; }

    public string username {set;get;}

    public string sdkUsername { set; get; }

    public string token { set; get; }

    public bool isGuestAcc { set; get; }

    public string mac { set; get; }

    public string extension { get; set; }
}
