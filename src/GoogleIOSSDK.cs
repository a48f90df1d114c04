/*
 * Turns the native Google sign-in result JSON into the payload for the game's token server and
 * passes it to IOSSDK.TryLogin with app ID 3.
 */
using MiniJSON;
using System.Collections.Generic;
using System.Text;

public class GoogleIOSSDK : IOSSDK
{
    public override void ThirdLoginSuc(string jsonData)
    {
        object json = Json.Deserialize(jsonData);
        // Anything that does not parse to a JSON object is ignored, with no callback or error
        // shown.
        if (json is Dictionary<string, object>)
        {
            //登录成功
            DoGoogle(json as Dictionary<string, object>);
        }
    }

    //登录到官方服务器
    private void DoGoogle(Dictionary<string, object> json)
    {
        if(json.ContainsKey("result"))
        {
            // Only result 1 proceeds; fullName, email, idToken and userID are then read by
            // indexer, so each must be present or the lookup throws.
            if(json["result"].ToString() == "1")
            {
                Dictionary<string, object> googleJson = new Dictionary<string, object>();

                StringBuilder parm = new StringBuilder();
                googleJson.Add("personName", json["fullName"]);
                parm.Append(json["fullName"]);
                googleJson.Add("personPhotoUrl", string.Empty);
                parm.Append(string.Empty);
                googleJson.Add("email", json["email"]);
                parm.Append(json["email"]);
                googleJson.Add("token", json["idToken"]);
                parm.Append(json["idToken"]);
                googleJson.Add("userId", json["userID"]);
                parm.Append(json["userID"]);
                // sign is the plain concatenation, in insertion order, of name, the empty photo
                // URL, email, token and user ID, with no separators.
                googleJson.Add("sign", parm.ToString());
                string data = Json.Serialize(googleJson);
                TryLogin(data, 3);
            }
        }
    }
}
