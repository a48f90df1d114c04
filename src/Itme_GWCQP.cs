/*
 * Builds a two-line text for the first two wing entries in the wing configuration list and shows
 * it, using the main player's server record for each entry to choose the level. A missing server
 * record for either entry hides the object. Level 0 shows the entry's header plus string 900350;
 * higher levels show the level's value and chapter figures as percentages.
 */
using UnityEngine;
/// <summary>
/// 魔灵界面的坐骑翼促强+的脚本
/// </summary>
public class Itme_GWCQP : MonoBehaviour
{
    UILabel labpro = null;
    UILabel labTip = null;

    bool bInit = false;

    BoxCollider co;

    /// <summary>
    /// Caches the label once; the bInit guard keeps repeated SetData calls from searching the
    /// hierarchy again.
    /// </summary>
    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        labpro = transform.FindChild("LabPro").GetComponent<UILabel>();
        co = GetComponent<BoxCollider>();
    }

    public void SetData()
    {
        InitCompent();

        //创建一个string然后显示

        if (UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList.Count != 0)
        {
            if (UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0] != null && UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1] != null)
            {
                // Each config entry is matched to the player's own record by listID; the record's
                // curLv selects the level row used below.
                ServerWingInfo swi1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].listID);
                ServerWingInfo swi2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].listID);

                if (swi1 == null || swi2 == null)
                {
                    Hide();
                    return;
                }

                WingJLLevel wjLevel1 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].GetOneWingJLLevelByLv((int)swi1.curLv);
                string str = string.Empty;
                if (swi1.curLv == 0)
                    str = string.Format(MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900346), string.Empty), EMyColor.DarkGold) + UnitySingleton<DataManager>.Instance.GetString(900350));
                // Stored values are tenths of a percent: a value of 125 and a chapter of 40
                // produce "12.5%" and "4%" in the text.
                if (swi1.curLv > 0)
                    str = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900346), string.Format(": " + ((float)wjLevel1.value) / 10 + "%" + UnitySingleton<DataManager>.Instance.GetString(900351) + " " + UnitySingleton<DataManager>.Instance.GetString(900353) + ((float)wjLevel1.chapter) / 10 + "%")), EMyColor.DarkGold);
                WingJLLevel wjLevel2 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].GetOneWingJLLevelByLv((int)swi2.curLv);
                string str2 = string.Empty;
                if (swi2.curLv == 0)
                    str2 = string.Format(MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900347), string.Empty), EMyColor.DarkGold) + UnitySingleton<DataManager>.Instance.GetString(900350));
                if (swi2.curLv > 0)
                    str2 = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900347), string.Format(": " + ((float)wjLevel2.value) / 10 + "%" + UnitySingleton<DataManager>.Instance.GetString(900352) + " " + UnitySingleton<DataManager>.Instance.GetString(900353) + ((float)wjLevel2.chapter) / 10 + "%")), EMyColor.DarkGold);

                // The second entry's line is appended only when the first produced text.
                if (!string.IsNullOrEmpty(str))
                {
                    str += "\n";
                    str += str2;
                }
                else
                {
                    Hide();//如果为空那么自动隐藏显示
                }

                labpro.text = str;

                gameObject.SetActive(true);
            }

        }
    }

    //隐藏本界面
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
