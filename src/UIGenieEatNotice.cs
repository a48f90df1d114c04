/*
 * A notice window that accumulates consume results over any number of SetEatInfo calls and shows
 * the combined count and experience once.
 */
using UnityEngine;

public class UIGenieEatNotice : UIWindow
{
    //吞噬
    static int NowEatNum = 0;
    /// <summary>
    /// These static totals persist across windows until Show displays and clears them.
    /// </summary>
    static ulong NowEatExp = 0;

    bool bInit = false;
    UILabel labNum;
    UILabel labExp;

    public static void SetEatInfo(int num, ulong exp)
    {
        NowEatNum += num;
        NowEatExp += exp;
    }

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;


        labNum = this.transform.FindChild("LabEquipNum").GetComponent<UILabel>();
        labExp = this.transform.FindChild("LabAddExp").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();

        // If either total is zero, the window hides at once and the counters are left as they are.
        if (NowEatNum == 0 || NowEatExp == 0)
        {
            Hide();
            return;
        }

        labExp.text = NowEatExp.ToString();
        labNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500136), NowEatNum);

        // Reset after display so the next notice counts only new results.
        NowEatNum = 0;
        NowEatExp = 0;
    }


    public override void Hide()
    {
        base.Hide();
    }
}
