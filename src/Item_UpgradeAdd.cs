/*
 * Shows one property line as a name, the current value, an optional upper range value and an
 * optional green upgrade gain.
 */
using UnityEngine;

public class Item_UpgradeAdd : MonoBehaviour
{
    private UILabel labProName;
    private UILabel labProAddInfo;

    private bool bInit = false;
    
    void InitComponent()
    {
        if (bInit)//only init once
            return;
        bInit = true;

        labProName = transform.FindChild("LabPName").GetComponent<UILabel>();
        labProAddInfo = transform.FindChild("LabPValue").GetComponent<UILabel>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Example: 10, 15, 3 gives "10-15  [96ff00]+3[-]", where the brackets are NGUI color markup.
    /// Zero for nowValue2 or upValue leaves that part out.
    /// </summary>
    public void SetData(int proIndex, int nowValue,int nowValue2, int upValue)
    {
        InitComponent();
        labProName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ": ";
        labProAddInfo.text = nowValue.ToString();
        if (nowValue2 > 0)
            labProAddInfo.text += "-" + nowValue2.ToString();
        if (upValue > 0)
        {
            labProAddInfo.text += "  [96ff00]+" + upValue.ToString()+"[-]";
        }
        // Places the value label right after the name's printed width, so it follows names of any
        // length.
        labProAddInfo.transform.localPosition = labProName.transform.localPosition + new Vector3(labProName.printedSize.x, 0, 0);
        gameObject.SetActive( true );
    }
}
