/*
 * Fills one row of a camp battle ranking list with a rank number, a name, an exploit value, a camp
 * icon and, for the top three, a medal sprite. Both public methods first resolve the child widgets
 * by path. Clear then blanks the row, while setData fills it and lays out the rank label.
 */
using UnityEngine;

public class Item_campFightMan : MonoBehaviour
{
    private bool bInit;
    private UILabel labRank;
    private UISprite sprRank;
    private UILabel labName;
    private UISprite sprCamp;
    private UILabel labExploit;
    /// <summary>
    /// Looks up each widget under this transform by child path; a renamed child makes FindChild
    /// return null, and the GetComponent call on it then throws.
    /// </summary>
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.labRank = base.transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        this.labExploit = base.transform.FindChild("Lab_Exploitl").GetComponent<UILabel>();
        this.sprCamp = base.transform.FindChild("spr_Camp").GetComponent<UISprite>();
        this.sprRank = base.transform.FindChild("spr_Rank").GetComponent<UISprite>();
    }
    public void Clear()
    {
        this.InitCompent();
        this.labRank.text = string.Empty;
        this.labName.text = string.Empty;
        this.labExploit.text = string.Empty;
        this.sprCamp.gameObject.SetActive(false);
        this.sprRank.gameObject.SetActive(false);
    }
    /// <summary>
    /// Rank above 3 hides the medal and puts the label at x -154; ranks 1 to 3 show the medal and
    /// move the label to x -166 beside it. A rank of 0 or below takes the medal branch but matches
    /// no case, so the medal keeps whatever sprite it last had.
    /// </summary>
    public void setData(string Name, int Rank, uint exploit, uint camp)
    {
        this.InitCompent();
        this.labRank.text = Rank.ToString();
        this.sprCamp.gameObject.SetActive(true);
        this.labName.text = Name;
        this.labExploit.text = exploit.ToString();
        // The camp id is narrowed to a byte before the icon lookup, so values above 255 wrap; for
        // example, 257 becomes 1.
        this.sprCamp.spriteName = MySingleton<Helper>.Instance.GetCampIcon((byte)camp);
        if (Rank > 3)
        {
            this.sprRank.gameObject.SetActive(false);
            this.labRank.transform.localPosition = new Vector3(-154f, 0f, 0f);
            return;
        }
        this.sprRank.gameObject.SetActive(true);
        this.labRank.transform.localPosition = new Vector3(-166f, 0f, 0f);
        switch (Rank)
        {
            case 1:
                this.sprRank.spriteName = "Icon_0139";
                return;
            case 2:
                this.sprRank.spriteName = "Icon_0140";
                return;
            case 3:
                this.sprRank.spriteName = "Icon_0141";
                return;
            default:
                return;
        }
    }
}
