/*
 * Window that shows the current map's name and, in up to four labels, the remaining count for each
 * DataManager.magicInfo entry. Show fills the labels before showing the window. After that,
 * setting the static bRefresh flag makes the next FixedUpdate refill them once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMagic : UIWindow
{

    private bool bInit;
    public static bool bRefresh;
    private UILabel labName;
    private UILabel[] lab = new UILabel[4];
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        labName = transform.FindChild("Lab_MapName").GetComponent<UILabel>();

        for (int i = 0; i < 4; ++i)
        {
            lab[i] = transform.FindChild("Label" + (i + 1)).GetComponent<UILabel>();
        }
    }

    public override void Show()
    {
        Init();
        SetData();
        base.Show();
    }

    private void SetData()
    {
        labName.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.magicName);
        List<MagicInfo> magicInfo = UnitySingleton<DataManager>.Instance.magicInfo;
        // Entries past the fourth stop the loop. An entry with maxNum of 0 or less hides its
        // label; otherwise the label shows maxNum minus num, so 5 and 2 give 3.
        for (int i = 0; i < magicInfo.Count; ++i)
        {
            if (i >= lab.Length)
            {
                return;
            }
            if (magicInfo[i].maxNum > 0)
            {
                lab[i].gameObject.SetActive(true);
                lab[i].text = (magicInfo[i].maxNum - magicInfo[i].num).ToString();
            }
            else 
            {
                lab[i].gameObject.SetActive(false);
            }
        }
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetData();
        }
    }
}

public class MagicInfo
{
    public int index;
    public int stringid;
    public int num;
    public int maxNum;

}
