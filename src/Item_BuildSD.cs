/*
 * Fills one list entry with a skill's name, level text and formatted description for a skill ID
 * and level, taken from the matching DataManager level record. The entry hides itself when no
 * record exists. Child labels are looked up lazily on the first SetData call.
 */
using UnityEngine;

public class Item_BuildSD : MonoBehaviour
{
    private UILabel labName;
    private UILabel labDesc;
    private UILabel labLv;
    private bool bInit;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labName = transform.FindChild("labName").GetComponent<UILabel>();
        labLv = transform.FindChild("labLv").GetComponent<UILabel>();
        labDesc = transform.FindChild("labDesc").GetComponent<UILabel>();
    }

    public void SetData(int sID, int sLv)
    {
        InitComponent();
        gameObject.SetActive(true);
        Skill_Lv sLvInfo = UnitySingleton<DataManager>.Instance.GetSkillLVInfo(sID, sLv);
        if (sLvInfo == null)
        {
            Hide();
            return;
        }

        // The level label shows only when the record's ShowInBuilingHelp flag is 1, so sLv 3 gives
        // "LV3". Any other flag value clears the label.
        if (sLvInfo.ShowInBuilingHelp == 1)
        {
            labLv.text = "LV" + sLv.ToString();
        }
        else
        {
            labLv.text = string.Empty;
        }
        labName.text = UnitySingleton<DataManager>.Instance.GetString(sLvInfo.NameIndex);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetStringFormat(sLvInfo.LevelDesc, sLvInfo.DescInfo);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
