/// <summary>
/// Holds a login reply: an int result, a message, nickname, user id and icon URL.
/// </summary>
public class IMLoginResp
{
      public int result;

      public string msg;

      public string nickName;  

      public int userId;

      public string iconUrl;  
}
