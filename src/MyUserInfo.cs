/// <summary>
/// 电讯服使用
/// </summary>
public class MyUserInfo
{
    public string userID = string.Empty;
    public int yuwaID=0;
}
