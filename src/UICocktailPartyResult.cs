/*
 * Window that shows a wine party's final result: accumulated experience, plus localized lines for
 * the join count and the reward factor. A message written to the static resultMsg is applied on
 * the next FixedUpdate and then cleared, so each arrival is shown once.
 */
using UnityEngine;

public class UICocktailPartyResult : UIWindow {

    public static MSGS2C_FAMILY_WINERESULT resultMsg = null;

    UILabel labExp = null;

    UILabel labJoinNum = null;

    UILabel labRNum = null;

    UILabel labTime = null;

    bool binit = false;

    /// <summary>
    /// Finds the four labels by child name. SetData calls this every time, before any label is
    /// written.
    /// </summary>
    private void InitComponent()
    {
        if (binit == true)
        {
            binit = true;
        }

        labExp = gameObject.transform.FindChild("LabExp").GetComponent<UILabel>();
        labJoinNum = gameObject.transform.FindChild("Lab_JoinNum").GetComponent<UILabel>();
        labRNum = gameObject.transform.FindChild("Lab_RNum").GetComponent<UILabel>();
        labTime = gameObject.transform.FindChild("Lab_Time").GetComponent<UILabel>();
    }

    public void SetData(MSGS2C_FAMILY_WINERESULT msgInfo)
    {
        InitComponent();
        labExp.text = msgInfo.cumuexp.ToString();
        labJoinNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100381),
                                        msgInfo.maxplayernum.ToString());
        labRNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100382),
                                        msgInfo.maxrewardfactor.ToString());
        // The time label is blanked on every result.
        labTime.text = "";
    }

    /// <summary>
    /// Entry point for a close control. It delegates to the inherited UIWindow Hide.
    /// </summary>
    public void CloseUI()
    {
        Hide();
    }

    void FixedUpdate()
    {
        if (resultMsg != null)
        {
            SetData(resultMsg);
            resultMsg = null;
        }
    }
}
