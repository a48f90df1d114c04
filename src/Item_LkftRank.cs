/*
 * Fills one row of a ranking list from a TradeLeagueSkillRank record. Show caches the row's child
 * widgets on first use, activates the row, picks how to render the rank, then writes the player
 * name, guild name and count. Hide just deactivates the row.
 */
using UnityEngine;

public class Item_LkftRank : MonoBehaviour
{
    UISprite iconNum;
    UILabel  labRank;
    UILabel  labName;
    UILabel  labTrade;
    UILabel  labNum;

    bool bInit = false;

   /// <summary>
   /// Runs once per instance. The lookups by name expect IconNum, LabRank, LabName, LabTrade and
   /// LabNum children under this transform.
   /// </summary>
   void Init()
    {
        if (bInit == true)
            return;
        bInit = true;

        iconNum = transform.FindChild("IconNum").GetComponent<UISprite>();
        labRank = transform.FindChild("LabRank").GetComponent<UILabel>();     
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labTrade = transform.FindChild("LabTrade").GetComponent<UILabel>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
    }

    public void Show(TradeLeagueSkillRank li)
    {
        Init();
        gameObject.SetActive(true);

        // 设置排名
        labRank.text = string.Empty;
        // Both rank widgets are reset first so that a reused row never keeps the previous rank's
        // icon or text.
        iconNum.gameObject.SetActive(false);
        // Rank 0 shows a configured string, ranks 1 to 3 show a sprite, and any other value shows
        // its number, e.g. 7 shows "7".
        switch (li.nRank)
        {
            case 0:
                labRank.text = UnitySingleton<DataManager>.Instance.GetString(532411);
                break;
            case 1:
                iconNum.spriteName = "fst_font";
                iconNum.gameObject.SetActive(true);
                break;
            case 2:
                iconNum.spriteName = "snd_font";
                iconNum.gameObject.SetActive(true);
                break;
            case 3:
                iconNum.spriteName = "tth_font";
                iconNum.gameObject.SetActive(true);
                break;
            default:
                labRank.text = li.nRank.ToString();
                break;
        }

        // 旗手名称
        labName.text = li.cPlayerName;
        // 公会名称
        labTrade.text = li.cFamilyName;
        // 归属次数
        labNum.text = li.nKillNum.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
