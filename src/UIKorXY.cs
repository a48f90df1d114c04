/*
 * Shows an agreement screen with five toggles; the first two must be checked before the OK button
 * turns green and TryHide will close it. Show opens the toggle list, ShowXY1 and ShowXY2 swap it
 * for one of two text pages, and ReturnInfo swaps back. Toggle states live in togs and persist
 * across Show calls; checkmarks are synced from togs in InitComponent and on each toggle click.
 */
using UnityEngine;

public class UIKorXY : MonoBehaviour
{
    GameObject objInfo;
    GameObject objXY;
    /// <summary>
    /// Toggles 1 and 2 are the required ones and start checked; 3 to 5 start unchecked.
    /// </summary>
    bool[] togs = { true, true, false, false, false };
    GameObject[] objTogCheck = new GameObject[5];
    UISprite sprBtn;
    UILabel labXYTitle, labTip;
    UIPanel panelTip;
    bool bInit;
    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        objInfo = transform.FindChild("ObjXYInfo").gameObject;

        for (int i = 0; i < 5; i++)
        {
            objTogCheck[i] = objInfo.transform.FindChild("Togs/Toggle_" + (i + 1) + "/Checkmark").gameObject;
            objTogCheck[i].SetActive(togs[i]);
        }
        objXY = transform.FindChild("ObjXYDetail").gameObject;
        labXYTitle = objXY.transform.FindChild("Label_Tip").GetComponent<UILabel>();
        panelTip = objXY.transform.FindChild("PanelInfo").GetComponent<UIPanel>();
        labTip = panelTip.transform.FindChild("Label_Info").GetComponent<UILabel>();
        sprBtn = objInfo.transform.FindChild("Btn_OK/bg").GetComponent<UISprite>();
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        objInfo.SetActive(true);
        objXY.SetActive(false);
        SetBtnQR();
    }
    public void ShowXY1()
    {
        objXY.SetActive(true);
        objInfo.SetActive(false);
        labXYTitle.text = UnitySingleton<DataManager>.Instance.GetString(503213);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(503214);
        // Resets the scroll so each text page starts at the top.
        panelTip.clipOffset = Vector2.zero;
    }
    public void ShowXY2()
    {
        objXY.SetActive(true);
        objInfo.SetActive(false);
        labXYTitle.text = UnitySingleton<DataManager>.Instance.GetString(503215);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(503216);
        panelTip.clipOffset = Vector2.zero;
    }

    public void ReturnInfo()
    {
        objXY.SetActive(false);
        objInfo.SetActive(true);
    }
    
    public void _OnCheckTog(string btnName)
    {
        switch (btnName)
        {
            case "Toggle_1":
                togs[0] = !togs[0];
                objTogCheck[0].SetActive(togs[0]);
                SetBtnQR();
                break;
            case "Toggle_2":
                togs[1] = !togs[1];
                objTogCheck[1].SetActive(togs[1]);
                SetBtnQR();

                break;
            // Toggles 3 and 4 do not refresh the button, since only toggles 1 and 2 decide its
            // state.
            case "Toggle_3":
                togs[2] = !togs[2];
                objTogCheck[2].SetActive(togs[2]);

                break;
            case "Toggle_4":
                togs[3] = !togs[3];
                objTogCheck[3].SetActive(togs[3]);

                break;
            case "Toggle_5":
                // Toggle_5 acts as select-all: it flips itself and copies its new state to the
                // other four, so turning it on checks all five and turning it off unchecks even
                // the required two.
                togs[4] = !togs[4];
                for (int i = 0; i < 5; i++)
                {
                    if (i != 4)
                        togs[i] = togs[4];
                    objTogCheck[i].SetActive(togs[i]);
                }
                SetBtnQR();
                break;
        }
    }
    public void TryHide()
    {
        // Stores agreement under IsAgreeKORXY, the key UILoginCtrl.SetKorState reads, then closes;
        // if either required toggle is unchecked the click does nothing.
        if (togs[0] && togs[1])
        {
            LocalSetting.SetInt("IsAgreeKORXY", 1);
            gameObject.SetActive(false);
        }
    }
    private void SetBtnQR()
    {
        // Green means both required toggles are on, the same condition TryHide uses.
        if (togs[0] && togs[1])
            Helper.SetBtnSprite(sprBtn, EBTN_TYPE.BTN_GREEN);
        else
            Helper.SetBtnSprite(sprBtn, EBTN_TYPE.BTN_GREY);
    }       
}
