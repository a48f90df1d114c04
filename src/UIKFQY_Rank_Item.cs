/*
 * Draws one row of a ranking list. SetData looks up the label and sprite children, then writes the
 * name, class name and point value. The top three ranks show as sprites and lower ranks as plain
 * numbers.
 */
using UnityEngine;

public class UIKFQY_Rank_Item : MonoBehaviour
{
    UISprite icon_Rank;
    UILabel lab_Rank;
    UILabel lab_Name;
    UILabel lab_Occ;
    UILabel lab_LuckyPoint;

    public UIKFQY_Rank_Item()
    {
    }

    void InitComponent()
    {
        lab_Name = transform.Find("Lab_Name").GetComponent<UILabel>();
        lab_Rank = transform.Find("Lab_Rank").GetComponent<UILabel>();
        lab_Occ = transform.Find("Lab_Occ").GetComponent<UILabel>();
        lab_LuckyPoint = transform.Find("Lab_Value").GetComponent<UILabel>();
        icon_Rank = transform.Find("Icon_Rank").GetComponent<UISprite>();
    }

    public void SetData(uint rankIndex, string playerName, int occ, int occstaage, int luckyPoint)
    {
        InitComponent();
        lab_Name.text = playerName;
        // Both rank widgets are made visible and the number text is emptied on every call, so a
        // reused row ends up showing exactly one of them after the switch.
        lab_Rank.gameObject.SetActive(true);
        lab_Rank.text = string.Empty;
        icon_Rank.gameObject.SetActive(true);

        switch (rankIndex)
        {
            case 1:
                icon_Rank.spriteName = "fst_font";
                break;
            case 2:
                icon_Rank.spriteName = "snd_font";
                break;
            case 3:
                icon_Rank.spriteName = "tth_font";
                break;
            // Rank 0 and ranks from 4 up hide the sprite and print the number, so rank 7 shows
            // "7".
            default:
                icon_Rank.gameObject.SetActive(false);
                lab_Rank.text = rankIndex.ToString();
                break;
        }

        // The int occupation and stage are narrowed to byte for the lookup.
        lab_Occ.text = Occupation.GetOccName((byte)occ, (byte)occstaage);
        lab_LuckyPoint.text = luckyPoint.ToString();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
