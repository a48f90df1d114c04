/*
 * Formats one lottery log line for the main player: a timestamp followed by a localized template
 * filled with the player's green name, the draw type, the quality-coloured item name and the
 * count.
 */
using UnityEngine;

public class Item_XBLog : MonoBehaviour {
    private bool bInit = false;
    private UILabel lab;
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lab = transform.FindChild("Label").GetComponent<UILabel>();
    }

    public void SetData(LotteryRecord info)
    {
        Init();
        string str = string.Empty;
        str = Helper.GetUTCTime(info.lottime).ToString("MM.dd.yyyy HH:mm:ss ");
        string name = MyColor.SetColor(UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName, EMyColor.Green);
        string toyuType = string.Empty;
        // lottype 101 selects one draw-type string, and every other value selects the other.
        if (info.lottype == 101)
        {
            toyuType = UnitySingleton<DataManager>.Instance.GetString(100248);
        }
        else
        {
            toyuType = UnitySingleton<DataManager>.Instance.GetString(100249);
        }
        string nameCount = MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(info.nameindex),
                                            (EMyColor)info.qualityid);
        // The argument is already concatenated, so this yields e.g. "X5" for a count of 5.
        string count = string.Format("X" + info.count);

        str += string.Format(UnitySingleton<DataManager>.Instance.GetString(900338),
                                name, toyuType, nameCount, count);
        lab.text = str;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
