/*
 * Fills one ranking row from a KFEvilRankInfo and hides the row when the info is null or its isget
 * text is empty. Ranks 1 to 3 show a sprite, rank 0 shows a localized string, and any other rank
 * shows its number. Rank, name and boom count are tinted green when the entry's serverid equals
 * the passed mainID, and white otherwise.
 */
using UnityEngine;

public class Item_KFBRank : MonoBehaviour
{
    bool bInit = false;

    UISprite sprRank;
    UILabel labRank;
    UILabel labName;
    UILabel labNum;

    /// <summary>
    /// Looks up the child widgets by name only once, guarded by bInit, so SetData and Hide can each
    /// be the first call.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprRank = this.transform.FindChild("Icon_Rank").GetComponent<UISprite>();
        labRank = this.transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        labName = this.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = this.transform.FindChild("Lab_Num").GetComponent<UILabel>();
    }

    public void SetData(KFEvilRankInfo info, int mainID)
    {
        Init();

        if (info == null || string.IsNullOrEmpty(info.isget))
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Cleared first so that ranks 1 to 3 show only their sprite; the colour wrap below then
        // wraps an empty string.
        labRank.text = string.Empty;
        switch (info.rank)
        {
            // Rank 0 has no sprite and shows a localized text in place of a number.
            case 0:
                sprRank.spriteName = string.Empty;
                labRank.text = UnitySingleton<DataManager>.Instance.GetString(532263);
                break;
            case 1:
                sprRank.spriteName = "fst_font";
                sprRank.MakePixelPerfect();
                break;
            case 2:
                sprRank.spriteName ="snd_font";
                sprRank.MakePixelPerfect();
                break;
            case 3:
                sprRank.spriteName = "tth_font";
                sprRank.MakePixelPerfect();
                break;
            // Any other rank, for example 7, clears the sprite and writes "7" into the label.
            default:
                sprRank.spriteName = string.Empty;
                labRank.text = info.rank.ToString();
                break;
        }

        // Tinting runs after the switch, so it wraps whichever rank text was chosen.
        labRank.text = (info.serverid == mainID) ? MyColor.GetColor(labRank.text, EMyColor.Green) : MyColor.GetColor(labRank.text, EMyColor.White);

        labName.text = info.isget;
        labName.text = (info.serverid == mainID) ? MyColor.GetColor(labName.text, EMyColor.Green) : MyColor.GetColor(labName.text, EMyColor.White);

        labNum.text = info.boom.ToString();
        labNum.text = (info.serverid == mainID) ? MyColor.GetColor(labNum.text, EMyColor.Green) : MyColor.GetColor(labNum.text, EMyColor.White);
        this.gameObject.SetActive(true);

    }

    public void Hide()
    {
        Init();
        this.gameObject.SetActive(false);
    }
}
