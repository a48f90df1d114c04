/*
 * Popup for a titled, scrollable help text. Show looks up the tip text by string ID and passes it
 * to ShowTip, which fills the labels, resets the scroll panel and activates the window.
 */
using UnityEngine;

public class UIHelp : UIWindow
{
    bool bInit = false;
    UILabel labTitle;
    UILabel labTip;
    UIScrollView scrollV;
    UIPanel uiPa;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labTitle = transform.FindChild("LabTitle").GetComponent<UILabel>();

        scrollV = transform.FindChild("Panel").GetComponent<UIScrollView>();
        uiPa = scrollV.gameObject.GetComponent<UIPanel>();

        labTip = scrollV.transform.FindChild("LabTip").GetComponent<UILabel>();
    }


    public void CloseHelpUI()
    {
        gameObject.SetActive(false);
    }

    public void ShowTip(string strTip, int titleID, NGUIText.Alignment labType)
    {
        InitComponent();

        labTitle.text = UnitySingleton<DataManager>.Instance.GetString(titleID);

        labTip.text = strTip;
        labTip.alignment = labType;

        // Rebuilds the tip label's collider so it matches the size of the new text.
        NGUITools.UpdateWidgetCollider(labTip.gameObject);
        // The fixed clip offset and panel position restore the panel's view, and ResetPosition
        // then moves the scroll view back to its start. Each tip therefore opens from the top
        // instead of where the last one was left.
        uiPa.clipOffset = new Vector2(2f, -6f); ;

        uiPa.transform.localPosition = new Vector3(0f, -25f, 0f);

        scrollV.DisableSpring();
        scrollV.ResetPosition();

        gameObject.SetActive(true);
    }

    public void Show(int tipID, int titleID, NGUIText.Alignment labType)
    {
        InitComponent();

        ShowTip(UnitySingleton<DataManager>.Instance.GetString(tipID), titleID, labType);

    }
}
