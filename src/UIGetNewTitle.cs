/*
 * Presents newly earned titles one at a time from the shared queue DataManager.GetNewTitle, always
 * showing the entry at index 0. ShowTitleInfo renders that title's name or picture, its source
 * text and two property columns, and it picks the button layout from the queue length. Advancing
 * removes the head and re-renders, while closing or viewing clears the queue.
 * UITitleSystem.NewTitleList and newTitleID are kept in step with the title shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGetNewTitle : UIWindow
{
    private UILabel label_TitleName;
    private GameObject title_BG;
    private UISprite titlePicture;
    private RoleTitleInfo titleInfo;
    private UILabel lTitleFrom;
    private bool bInit;
    private GameObject btnLook;
    private GameObject btnLookNext;
    private GameObject[] propListLeft = new GameObject[3];
    private GameObject[] propListRight = new GameObject[3];
    private float useTime = 10f;

    /// <summary>
    /// Resolves the name label, the background, the picture, the source label, both buttons and
    /// three property rows per column, all by child path.
    /// </summary>
    private void Init()
    {
        if (this.bInit)
        {
            return;
        }
        this.label_TitleName = base.transform.FindChild("Label_TitleName").GetComponent<UILabel>();
        this.title_BG = base.transform.FindChild("Title_BG").gameObject;
        this.titlePicture = base.transform.FindChild("TitlePicture").GetComponent<UISprite>();
        this.lTitleFrom = base.transform.FindChild("LTitleFrom").GetComponent<UILabel>();
        this.btnLook = base.transform.FindChild("Btn_Look").gameObject;
        this.btnLookNext = base.transform.FindChild("Btn_LookNext").gameObject;
        for (int i = 0; i < 3; i++)
        {
            this.propListLeft[i] = base.transform.FindChild("PropertyList/InfoLeft" + (i + 1)).gameObject;
            this.propListRight[i] = base.transform.FindChild("PropertyList/InfoRight" + (i + 1)).gameObject;
        }
    }
    /// <summary>
    /// The open tween starts before the empty check, so an empty queue still plays it and then
    /// hides the window instead of showing it.
    /// </summary>
    public override void Show()
    {
        base.transform.GetComponent<TweenScale>().PlayForward();
        this.Init();
        if (UnitySingleton<DataManager>.Instance.GetNewTitle.Count < 1)
        {
            base.Hide();
            return;
        }
        this.ShowTitleInfo((int)UnitySingleton<DataManager>.Instance.GetNewTitle[0]);
        base.Show();
    }
    /// <summary>
    /// A title with a sprite name shows the picture and hides the text name and its background. An
    /// empty sprite name shows the localized name on the background instead.
    /// </summary>
    private void ShowTitleInfo(int id)
    {
        this.titleInfo = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(id);
        this.label_TitleName.gameObject.SetActive(this.titleInfo.SpiritName == string.Empty);
        this.title_BG.SetActive(this.titleInfo.SpiritName == string.Empty);
        this.titlePicture.enabled = (this.titleInfo.SpiritName != string.Empty);
        if (this.titleInfo.SpiritName != string.Empty)
        {
            this.titlePicture.spriteName = this.titleInfo.SpiritName;
        }
        else
        {
            this.label_TitleName.text = UnitySingleton<DataManager>.Instance.GetString(this.titleInfo.NameIndex);
        }
        this.lTitleFrom.text = UnitySingleton<DataManager>.Instance.GetString(this.titleInfo.GainIndex);
        UITitleSystem.newTitleID = this.titleInfo.TitleID;
        // All six property rows are hidden first, so rows left from a previous title do not stay
        // visible when the new one has fewer properties.
        for (int i = 0; i < 3; i++)
        {
            this.propListLeft[i].SetActive(false);
            this.propListRight[i].SetActive(false);
        }
        List<TitleProp> titlePro = new List<TitleProp>();
        // Group 0 fills the right column and group 1 the left; each group must have at most three
        // entries, one per prebuilt row.
        titlePro = this.titleInfo.GetTitlePro(0);
        for (int j = 0; j < titlePro.Count; j++)
        {
            this.propListRight[j].transform.FindChild("Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProName(titlePro[j].type);
            this.propListRight[j].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(titlePro[j].type, titlePro[j].Value, 1);
            this.propListRight[j].SetActive(true);
        }
        titlePro.Clear();
        titlePro = this.titleInfo.GetTitlePro(1);
        for (int k = 0; k < titlePro.Count; k++)
        {
            this.propListLeft[k].transform.FindChild("Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProName(titlePro[k].type);
            this.propListLeft[k].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(titlePro[k].type, titlePro[k].Value, 1);
            this.propListLeft[k].SetActive(true);
        }
        titlePro.Clear();
        // With one title in the queue, only the view button shows, centered at x 0. With more, the
        // next button also shows and the view button moves to x -100 beside it.
        if (UnitySingleton<DataManager>.Instance.GetNewTitle.Count == 1)
        {
            this.btnLook.SetActive(true);
            this.btnLookNext.SetActive(false);
            this.btnLook.transform.localPosition = new Vector3(0f, -235f, 0f);
        }
        else
        {
            this.btnLook.SetActive(true);
            this.btnLookNext.SetActive(true);
            this.btnLook.transform.localPosition = new Vector3(-100f, -235f, 0f);
        }
    }
    private void useTitle()
    {
        this.WhetherOnlyOne();
    }
    /// <summary>
    /// For the title-use prompt, OK closes the window; any other button advances to the next queued
    /// title.
    /// </summary>
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        if (mType == MessageDisposType.TitleUse)
        {
            if (Event == EBtnType.OK)
            {
                this.Hide();
                return;
            }
            this.WhetherOnlyOne();
        }
    }
    /// <summary>
    /// With one title left, this clears both lists and hides the window. Otherwise it drops the
    /// head, removes from NewTitleList the first entry equal to the new head, and renders that
    /// head. For example, queue [7, 9] becomes [9], and one 9 in NewTitleList is removed.
    /// </summary>
    private void WhetherOnlyOne()
    {
        if (UnitySingleton<DataManager>.Instance.GetNewTitle.Count == 1)
        {
            UnitySingleton<DataManager>.Instance.GetNewTitle.Clear();
            UITitleSystem.NewTitleList.Clear();
            base.Hide();
            return;
        }
        UnitySingleton<DataManager>.Instance.GetNewTitle.RemoveAt(0);
        for (int i = 0; i < UITitleSystem.NewTitleList.Count; i++)
        {
            if (UITitleSystem.NewTitleList[i] == UnitySingleton<DataManager>.Instance.GetNewTitle[0])
            {
                UITitleSystem.NewTitleList.RemoveAt(i);
                break;
            }
        }
        this.ShowTitleInfo((int)UnitySingleton<DataManager>.Instance.GetNewTitle[0]);
    }
    /// <summary>
    /// Records the head as the title to focus, drops its entry from NewTitleList and clears the
    /// whole queue. It then opens the title system window and sets its bNewTitle flag.
    /// </summary>
    private void ViewTitle()
    {
        UITitleSystem.newTitleID = (int)UnitySingleton<DataManager>.Instance.GetNewTitle[0];
        for (int i = 0; i < UITitleSystem.NewTitleList.Count; i++)
        {
            if (UITitleSystem.NewTitleList[i] == UnitySingleton<DataManager>.Instance.GetNewTitle[0])
            {
                UITitleSystem.NewTitleList.RemoveAt(i);
                break;
            }
        }
        UnitySingleton<DataManager>.Instance.GetNewTitle.Clear();
        this.Hide();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITitleSystem);
        UITitleSystem.bNewTitle = true;
    }

    /// <summary>
    /// Btn_LookNext is only visible when the queue held more than one title at the last render,
    /// which keeps index 0 valid after RemoveAt.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                UnitySingleton<DataManager>.Instance.GetNewTitle.Clear();
                this.Hide();
                break;
            case "Btn_Look":
                this.ViewTitle();
                break;
            case "Btn_LookNext":
                UnitySingleton<DataManager>.Instance.GetNewTitle.RemoveAt(0);
                this.ShowTitleInfo((int)UnitySingleton<DataManager>.Instance.GetNewTitle[0]);
                break;
        }
    }
}
