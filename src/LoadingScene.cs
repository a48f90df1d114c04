/*
 * Appends language strings after a '*' into a StringBuilder until the running length would pass
 * 0x124f8, then logs a message when error logging is on.
 */
using System.Text;
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    public void FixDynamicFontBug()
    {
        StringBuilder builder = new StringBuilder(0xfde8);
        builder.Append('*');
        int totalLength = 1;
        foreach (string str in UnitySingleton<DataManager>.Instance.LanguageData.Values)
        {
            totalLength += str.Length;
            if (totalLength > 0x124f8)
            {
                break;
            }
            builder.Append(str);
        }
        if (LOG.LogError)
        {
            Debug.LogError("动态字体初始化成功.");
        }
    }
}
