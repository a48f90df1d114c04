/*
 * Shows one arena rank reward row. Init caches three child widgets once, then SetData fills the
 * two labels from text ids and sets the icon sprite name directly.
 */
using UnityEngine;

public class Item_ArenaPRank : MonoBehaviour
{


    private bool bInit = false;
    private UILabel lab;
    private UILabel labName;
    private UISprite Icon;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lab = transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Icon = transform.FindChild("Icon").GetComponent<UISprite>();
    }
    public void SetData(ArenaRewardList info)
    {
        Init();
        // Both labels are filled from table text ids, not from literal text.
        lab.text = UnitySingleton<DataManager>.Instance.GetString(info.stringID);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.nameStringID);
        Icon.spriteName = info.Icon;
    }
}
