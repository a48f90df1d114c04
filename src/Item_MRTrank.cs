/*
 * Renders one row of a ranking list from a KFZCWORLDTOP100 entry: rank, role name, occupation
 * name, fight power, server name and score. Ranks 1 to 3 show a rank sprite and a highlight
 * background and leave the number label blank, while other ranks show the number as text. A null
 * entry or rank 0 hides the row instead of filling it.
 */
using UnityEngine;

public class Item_MRTrank : MonoBehaviour  
{

    bool bInit;
    UILabel labRank;
    UISprite iconRank;
    UILabel labName;
    UILabel labOcc;
    UILabel labFight;
    UILabel labServer;
    UILabel labScore;

    GameObject[] bg = new GameObject[3];



    /// <summary>
    /// Runs once per instance; the three highlight backgrounds must be children named 1BG to 3BG.
    /// </summary>
    void Init()
    {
        if (bInit) return;
        bInit = true;

        labRank = transform.FindChild("Lab_Num").GetComponent<UILabel>();

        iconRank = transform.FindChild("Icon_Num").GetComponent<UISprite>();

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();

        labOcc = transform.FindChild("Lab_Occ").GetComponent<UILabel>();

        labFight = transform.FindChild("Lab_Fight").GetComponent<UILabel>();

        labServer = transform.FindChild("Lab_Server").GetComponent<UILabel>();

        labScore = transform.FindChild("Lab_Inte").GetComponent<UILabel>();

        for (int i = 0; i < 3; i++)
        {
            bg[i] = transform.FindChild((i + 1).ToString() + "BG").gameObject;
        }
    }


    public void SetData(KFZCWORLDTOP100 info)
    {
        Init();

        if (info == null)
        {
            Hide();
            return;
        }

        // Rank 0 hides the row, the same as a null entry.
        if (info.rank == 0)
        {
            Hide();
            return;
        }

        // All highlights are cleared first so a reused row ends with at most one active.
        for (int i = 0; i < 3; i++)
        {
            bg[i].SetActive(false);
        }

        labRank.text = string.Empty;

        // Rank 1 uses fst_font and 1BG; rank 12 clears the sprite name and writes "12" in the
        // label.
        switch (info.rank)
        {
            case 1:
                iconRank.spriteName = "fst_font";
                bg[0].SetActive(true);
                break;
            case 2:
                iconRank.spriteName = "snd_font";
                bg[1].SetActive(true);
                break;
            case 3:
                iconRank.spriteName = "tth_font";
                bg[2].SetActive(true);
                break;
            default:
                iconRank.spriteName = string.Empty;
                labRank.text = info.rank.ToString();
                break;
        }
        

        labName.text = info.rolename;

        // occstage is narrowed to a byte for the name lookup.
        labOcc.text = Occupation.GetOccName(info.occ, (byte)info.occstage);

        labFight.text = info.fightpower.ToString();

        labServer.text = info.servername;

        labScore.text = info.score.ToString();

        gameObject.SetActive(true);
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
