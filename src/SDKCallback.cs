using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Receiver of the SDK kits' answers: a persistent object named CONST.SDKCallBack that native
/// plug-ins message by name, and that the kits' own web logins call directly. A login answer is
/// JSON whose fields fill a LoginResult by name (case ignored), handed to the kit's OnLoginSuc.
/// </summary>
public class SDKCallback : MonoBehaviour
{
    private static SDKCallback _instance;

    /// <summary>
    /// Creates the receiver once; later calls keep the first.
    /// </summary>
    public static SDKCallback InitCallback()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject(CONST.SDKCallBack);
            DontDestroyOnLoad(obj);
            _instance = obj.AddComponent<SDKCallback>();
        }
        return _instance;
    }

    public static SDKCallback GetCallBack()
    {
        return InitCallback();
    }

    public void OnLoginSuc(string jsonData)
    {
        LoginResult result = new LoginResult();
        IDictionary data = MiniJSON.Json.Deserialize(jsonData) as IDictionary;
        if (data != null)
        {
            foreach (PropertyInfo property in typeof(LoginResult).GetProperties())
            {
                foreach (DictionaryEntry entry in data)
                {
                    if (entry.Value != null && string.Equals(entry.Key.ToString(), property.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        property.SetValue(result, ToValue(entry.Value, property.PropertyType), null);
                        break;
                    }
                }
            }
        }
        else if (LOG.LogError)
        {
            Debug.LogError("SDKCallback.OnLoginSuc: not JSON " + jsonData);
        }
        if (SDKManager.sdk.OnLoginSuc != null)
        {
            SDKManager.sdk.OnLoginSuc(result);
        }
    }

    static object ToValue(object value, Type type)
    {
        if (type == typeof(string))
        {
            return value.ToString();
        }
        if (type == typeof(bool) && !(value is bool))
        {
            string s = value.ToString();
            return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
        }
        return Convert.ChangeType(value, type);
    }
}
