/*
 * Pages through the user agreement text. Show takes the page count from DataManager's userXYList
 * and opens page 1. PageUp and PageDown step one page through SetData.
 */
using UnityEngine;

public class UILoginUserXY : MonoBehaviour
{
    UIPanel uPanel;
    UILabel labInfo;
    GameObject objUp;
    GameObject objDown;
    SpringPanel sp;
    bool bInit;

    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        uPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        labInfo = uPanel.transform.FindChild("Label_Tip").GetComponent<UILabel>();
       
        objUp = transform.FindChild("Btn_PageUp").gameObject;
        objDown = transform.FindChild("Btn_PageDown").gameObject;
        sp = uPanel.GetComponent<SpringPanel>();
    }

    public void Show()
    {
        InitComponent();
        curPage = 1;
        gameObject.SetActive(true);
        maxpage = UnitySingleton<DataManager>.Instance.userXYList.Count;
        SetData(1);
    }

    private void SetData(int cPG)
    {
        curPage = cPG;
        labInfo.text = UnitySingleton<DataManager>.Instance.GetUserXYString(cPG);
        // Disabling the spring and resetting position and clip offset makes each new page start at
        // the top instead of keeping the previous page's scroll.
        sp.enabled = false;
        uPanel.transform.localPosition = new Vector3(0, 6, 0);
        uPanel.clipOffset = Vector2.zero;
       
        // A button appears only where another page exists, e.g. with 3 pages, page 1 shows only
        // down and page 3 only up; PageUp and PageDown do not bound curPage themselves, so hiding
        // the buttons keeps it between 1 and maxpage.
        objDown.SetActive(cPG < maxpage);      
        objUp.SetActive(cPG > 1);       
    }

    int maxpage;
    int curPage;
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void PageDown()
    {
        SetData(++curPage);
    }
    public void PageUp()
    {
        SetData(--curPage);
    }
}
