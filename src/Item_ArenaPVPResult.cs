/*
 * Fills one PVP result row with a player's name, server, damage and head icon. It also shows that
 * damage as a share of the total, both on a slider and as a percentage.
 */
using UnityEngine;

public class Item_ArenaPVPResult : MonoBehaviour
{


    private bool bInit = false;

    private UILabel labName;
    private UILabel labServer;
    private UILabel labHurt;
    private UILabel labHurt1;
    private UISprite Icon;
    private UISlider slider;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labServer = transform.FindChild("Lab_Server").GetComponent<UILabel>();
        labHurt = transform.FindChild("Lab_Hurt").GetComponent<UILabel>();
        labHurt1 = transform.FindChild("Lab_Hurt_").GetComponent<UILabel>();
        Icon = transform.FindChild("Icon").GetComponent<UISprite>();
        slider = transform.FindChild("Hurt").GetComponent<UISlider>();
    }
    public void SetData(PVPInfo info, int total)
    {
        Init();
        labName.text = info.szName;
        labServer.text = info.servername;
        labHurt.text = info.hurt.ToString();
        Icon.spriteName = Helper.GetHeadIcon(info.occ, info.gender, info.headpic);
        // A zero total would make the ratio undefined, so the row shows an empty bar and "0%"
        // instead.
        if (total != 0)
        {
            // The 1f factor forces float division: hurt 250 of a total of 1000 gives 0.25, so the
            // slider reads 0.25 and the label reads "25.00%".
            float value = info.hurt * 1f / total;
            slider.value = value;
            labHurt1.text = (value * 100).ToString("#0.00") + "%";
        }
        else
        {
            slider.value = 0;
            labHurt1.text = "0%";
        }
    }
}
