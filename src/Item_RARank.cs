/*
 * Shows one ranking row: the role name, a gem value, and the rank as a sprite for places 1 to 3 or
 * as a number from 4 on.
 */
using UnityEngine;

public class Item_RARank : MonoBehaviour 
{
    private UISprite sprRank;
    private UILabel labRank;
    private UILabel labName;
    private UILabel labNum;

    bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        sprRank = transform.FindChild("sprRank").GetComponent<UISprite>();
        labRank = transform.FindChild("LabRank").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labNum = transform.FindChild("LabGem").GetComponent<UILabel>();
    }

    public void SetData(MyRECRankI myInfo)
    {
        InitComponent();

        gameObject.SetActive(true);

        labName.text = myInfo.rolename;
        labNum.text = myInfo.gem.ToString();

        // Rank 1–3 shows only the sprite and rank 4 or more shows only the label. A rank of 0 or
        // below hides both. Example: rank 2 shows sprite snd_font and hides the number.
        sprRank.enabled = myInfo.rank <= 3 && myInfo.rank > 0;
        labRank.enabled = myInfo.rank > 3;

        if (myInfo.rank > 3)
        {
            labRank.text = myInfo.rank.ToString();
        }
        else if (myInfo.rank > 0)
        {
            switch (myInfo.rank)
            {
                case 1: sprRank.spriteName = "fst_font"; break;
                case 2: sprRank.spriteName = "snd_font"; break;
                case 3: sprRank.spriteName = "tth_font"; break;
                default: break;
            }
        }
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
