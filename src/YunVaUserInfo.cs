/// <summary>
/// Data holder for a user's id, nickname, icon URL and two third-party fields.
/// </summary>
public class YunVaUserInfo
{

    public int userId;

    public string nickName;

    public string iconUrl;

    public string thirdUserId;

    public string thirdUseName;
}
