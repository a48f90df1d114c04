/*
 * Fills one arena ranking row from an ArenaRankInfo. SetData caches the child widgets on first
 * use, then writes the name, class icon, tier text and tier icon, rank and score, and shows the
 * row. The row also keeps the role id, so LookOther can later open that player's details.
 */
using UnityEngine;

public class Item_Arena : MonoBehaviour {


    private bool bInit = false;
    private uint playerID = 0;

    private UILabel labName;
    private UISprite spRank;
    private UILabel labRank;
    private UILabel labScore;
    private UILabel labLvl;
    private UISprite icon1;
    private UISprite icon2;
    /// <summary>
    /// Finds the child widgets once. bInit makes later calls return at once, so SetData can run
    /// every time the row is reused without searching the hierarchy again.
    /// </summary>
    private void Init()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Labe_Name").GetComponent<UILabel>();
        labRank = transform.FindChild("Labe_Rank").GetComponent<UILabel>();
        labScore = transform.FindChild("Labe_Score").GetComponent<UILabel>();
        labLvl = transform.FindChild("Labe_Lvl").GetComponent<UILabel>();

        spRank = transform.FindChild("bg1").GetComponent<UISprite>();
        icon1 = transform.FindChild("Icon").GetComponent<UISprite>();
        icon2 = transform.FindChild("Icon2").GetComponent<UISprite>();
    }

    public void SetData(ArenaRankInfo info)
    {
        Init();
        playerID = info.roleid;

        labLvl.text = UnitySingleton<DataManager>.Instance.GetArenaLevelString(info.score, info.rank);
        icon2.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(info.score, info.rank);

        icon1.spriteName = Occupation.GetIcon(info.occ);
        labName.text = info.name;
        // Ranks 1 to 3 show a sprite and no number. Any other rank clears the sprite and prints
        // the number, so rank 7 gives an empty sprite and the text "7".
        switch(info.rank)
        {
            case 1:
                spRank.spriteName = "fst_font";
                labRank.text = string.Empty;
                break;
            case 2:
                spRank.spriteName = "snd_font";
                labRank.text = string.Empty;
                break;
            case 3:
                spRank.spriteName = "tth_font";
                labRank.text = string.Empty;
                break;
            default:
                spRank.spriteName = string.Empty;
                labRank.text = info.rank.ToString();
                break;
        }
        labScore.text = info.score +  UnitySingleton<DataManager>.Instance.GetString(150256);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the id saved by the last SetData; before any SetData it is still 0.
    /// </summary>
    public void LookOther()
    {
        UIOtherInfo.CheckInfo(playerID);
    }
}
