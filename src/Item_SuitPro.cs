/*
 * Shows one bonus step of a suit: the piece count it needs, its property lines joined by newlines,
 * and green text once ThisSuitCount reaches the needed count, grey before that.
 */
using UnityEngine;

public class Item_SuitPro : MonoBehaviour
{
    private bool bInit = false;
    
    private UILabel labSuitCount;
    private UILabel labPro;  
    void InitComponent()
    {
        if (bInit)//only init once
            return;
        bInit = true;
        labSuitCount = transform.FindChild("Label_Num").GetComponent<UILabel>();
        labPro = transform.FindChild("Label_Pro").GetComponent<UILabel>();

    }
    public void SetData(SuitCollectInfoList scil, int ThisSuitCount)
    {
        InitComponent();
        labSuitCount.text = string.Format( UnitySingleton<DataManager>.Instance.GetString(501756),scil.Count);
        string strProInfo = string.Empty;
        for (int i = 0; i < scil.proList.Count; i++)
        {
            if (!string.IsNullOrEmpty(strProInfo))
                strProInfo += "\n";
            strProInfo += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(scil.proList[i].Type, scil.proList[i].Value);
        }
        labPro.text = strProInfo;
        // Example: 2 pieces equipped and 3 needed gives grey; 3 or more gives green. The same test
        // colors both labels.
        labPro.color = ThisSuitCount < scil.Count ? Color.grey : Color.green;
        labSuitCount.color = ThisSuitCount < scil.Count ? Color.grey : Color.green;
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
