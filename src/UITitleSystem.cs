/*
 * Shows the player's titles as a scrollable list with a detail pane for the selected title and a
 * pane totalling the stats from owned titles. It sends the server requests to set or clear the
 * default title and the shown title. ShowAllTitle is the central pass: it refreshes title data,
 * collects activated titles, sorts the shared list, fills pooled items, selects a title and
 * recomputes totals. Other code signals the window through static flags that FixedUpdate polls,
 * and clicks arrive by widget name through _OnClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class UITitleSystem : UIWindow
{
    #region UGUI组件
    GameObject UITitleList;
    GameObject UITitleDetails;
    GameObject UITitleAll;

    Item_RoleTitle item;
    UIGrid grid;
    GameObject check;

    //总数
    UILabel lab_HaveNum;

    //List
    UIPanel TitListPanel;
    UIGrid uiGrid;

    //个体
    UISprite thisTitle;
    UILabel thisTitleDes;

    UILabel lTitleName;
    UILabel lTitleFrom;
    UILabel lTitleTimeLimit;

    GameObject btn_Use;
    GameObject btn_NoUse;
    GameObject btn_Show;
    GameObject btn_NoShow;

    /// <summary>
    /// Detail-pane stat rows: the right column takes GetTitlePro(0) entries and the left column
    /// GetTitlePro(1) entries, three rows each.
    /// </summary>
    GameObject[] propListLeft = new GameObject[3];
    GameObject[] propListRight = new GameObject[3];

    //全部
    GameObject[] propertyList = new GameObject[8];
    UILabel LabAllDes;

    #endregion

    /// <summary>
    /// Pool of list items. It only grows, and ShowAllTitle refills entries by index on each pass.
    /// </summary>
    List<Item_RoleTitle> itemList = new List<Item_RoleTitle>();
    /// <summary>
    /// Entries of roleTitleIndex whose title record has IsActivation 1. ShowAllTitle rebuilds it,
    /// and ShowNumByID, ShowHaveTitleInfo and ShowUITitleAll read it.
    /// </summary>
    List<RoleTitleInfo> haveTitle = new List<RoleTitleInfo>();
    /// <summary>
    /// Stat totals keyed by property type, filled by ShowHaveTitleInfo.
    /// </summary>
    Dictionary<int, int> haveInfo = new Dictionary<int, int>();

    bool bInit = false;
    /// <summary>
    /// Title shown in the detail pane. Show resets it to 0 so the first sorted title is selected,
    /// while a bRefresh rebuild keeps it.
    /// </summary>
    int curSelectTitleID;
    /// <summary>
    /// Set by _OnClick when a new-title mark is removed; FixedUpdate then calls ShowAllUIRedTip
    /// once and clears it.
    /// </summary>
    bool bOther=false;

    #region UGUI回调接口

    void Init()
    {
        if(bInit)
            return;
        bInit = true;

        UITitleList = transform.FindChild("UITitleList").gameObject;
        UITitleDetails = transform.FindChild("UITitleDetails").gameObject;
        UITitleAll = UITitleDetails.transform.FindChild("UITitleAll").gameObject;

        item = UITitleList.transform.FindChild("Item_RoleTitle").GetComponent<Item_RoleTitle>();
        grid = UITitleList.transform.FindChild("TitleList/Grid").GetComponent<UIGrid>();
        check = UITitleList.transform.FindChild("TitleList/Check").gameObject;

        lab_HaveNum = UITitleList.transform.FindChild("Lab_HaveNum").GetComponent<UILabel>();

        TitListPanel = UITitleList.transform.FindChild("TitleList").GetComponent<UIPanel>();
        uiGrid = UITitleList.transform.FindChild("TitleList/Grid").GetComponent<UIGrid>();

        thisTitle = UITitleDetails.transform.FindChild("ThisTitle").GetComponent<UISprite>();
        thisTitleDes = UITitleDetails.transform.FindChild("ThisTitleDes").GetComponent<UILabel>();
        lTitleName = UITitleDetails.transform.FindChild("LTitleName").GetComponent<UILabel>();
        lTitleFrom = UITitleDetails.transform.FindChild("LTitleFrom").GetComponent<UILabel>();
        lTitleTimeLimit = UITitleDetails.transform.FindChild("LTitleTimeLimit").GetComponent<UILabel>();

        btn_Use = UITitleDetails.transform.FindChild("Btn_Use").gameObject;
        btn_NoUse = UITitleDetails.transform.FindChild("Btn_NoUse").gameObject;
        btn_Show = UITitleDetails.transform.FindChild("Btn_Show").gameObject;
        btn_NoShow = UITitleDetails.transform.FindChild("Btn_NoShow").gameObject;

        LabAllDes = UITitleAll.transform.FindChild("LabAllDes").GetComponent<UILabel>();

        // Rows are named with suffixes 1 to 3, so index i maps to InfoLeft(i+1) and
        // InfoRight(i+1).
        for (int i = 0; i < 3; i++)
        {
            propListLeft[i] = UITitleDetails.transform.FindChild("UITitleNature/PropertyList/InfoLeft"+ (i+1).ToString()).gameObject;
            propListRight[i] = UITitleDetails.transform.FindChild("UITitleNature/PropertyList/InfoRight" + (i + 1).ToString()).gameObject;
        }

        for (int i = 0; i < 8; i++)
        {
            propertyList[i] = UITitleAll.transform.FindChild("PropertyList/Info" + (i + 1).ToString()).gameObject;
        }
    }

    #endregion

    /// <summary>
    /// Static flags let code outside the window request work; FixedUpdate handles each set flag
    /// once and resets it.
    /// </summary>
    public static bool bRefresh = false;
    public static bool bNewTitle = false;
    public static int newTitleID = 0;
    /// <summary>
    /// Resets the statics, which otherwise outlive the window instance.
    /// </summary>
    static public void ClearData()
    {
        bRefresh = false;
        bNewTitle = false;
        newTitleID = 0;
        NewTitleList.Clear();
    }

    /// <summary>
    /// IDs of titles still marked as new; _OnClick removes an ID when its item is clicked.
    /// </summary>
    public static List<int> NewTitleList = new List<int>();

    #region UIWindow的函数
    public override void Show()
    {
        // With the selection reset, ShowAllTitle selects the first title after sorting.
        curSelectTitleID = 0;
        ShowAllTitle();
    }

    void ShowAllTitle()
    {
        Init();

        UnitySingleton<DataManager>.Instance.UpdateTitleInfo();

        List<RoleTitleInfo> allTitle = UnitySingleton<DataManager>.Instance.roleTitleIndex;

        //clear
        if (allTitle != null)
        {
            haveTitle.Clear();
            for (int i = 0; i < allTitle.Count; i++)
            {
                // Activation is read from the record that GetRoleTitleByID returns for the entry's
                // ID, but the list entry itself is what gets stored.
                RoleTitleInfo rt = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(allTitle[i].TitleID);
                if (rt.IsActivation == 1)
                {
                    haveTitle.Add(allTitle[i]);
                }
            }
        }
        // Sorts DataManager's own list in place, so item order, the default selection and any
        // other reader of roleTitleIndex see the sorted order.
        allTitle.Sort(Compare);

        // The format string gets one argument such as "3 / 12": activated titles on the main
        // player over all titles.
        lab_HaveNum.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(190964), UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.Count+" / "+allTitle.Count);

        for (int i = 0; i < allTitle.Count; i++)
        {
            // Items are created only when the list outgrows the pool; each copy comes from the
            // template, is activated and is parented under the grid.
            if (i >= itemList.Count)
            {
                Item_RoleTitle thisItem = Object.Instantiate(item).GetComponent<Item_RoleTitle>();
                thisItem.gameObject.SetActive(true);
                thisItem.transform.parent = grid.transform;
                thisItem.transform.localScale = Vector3.one;
                thisItem.transform.localPosition = Vector3.zero;
                itemList.Add(thisItem);
            }
            itemList[i].SetData(allTitle[i]);
        }

        grid.Reposition();

        //init List
        if (allTitle.Count > 0)
        {
            // A nonzero curSelectTitleID keeps the previous selection across a rebuild.
            if (curSelectTitleID != 0)
            {
                SelectTitle(curSelectTitleID);
            }
            else
            {
                SelectTitle(allTitle[0].TitleID);
            }
        }

        // Totals are recomputed before ShowUITitleAll reads haveInfo.
        ShowHaveTitleInfo();

        ShowUITitleAll();
    }

    /// <summary>
    /// Activated titles sort before inactive ones. Among activated titles, shown ones come first;
    /// among unshown ones, checked ones come first; among unchecked ones, the smaller UseTime and
    /// then the smaller TitleID come first. Inactive titles go by smaller UseTime, then smaller
    /// TitleID. Every pair no rule matches returns 1 and puts a after b; for example, a shown
    /// activated title compared with another shown activated title gives 1.
    /// </summary>
    int Compare(RoleTitleInfo a, RoleTitleInfo b)
    {
        //已开启的排最前，然后是列表缺省显示的（...）
        if(a.IsActivation==1&&b.IsActivation==0)return -1;

        //已开启中：①按UI排列顺序排②生效的排在最前（参看喜爱排序系统）
        if (a.IsActivation == 1 && b.IsActivation == 1)
        {
            if(a.IsShow==1&&b.IsShow==0)return -1;
            if (a.IsShow == 0 && b.IsShow == 0)
            {
                if (a.IsCheck == 1 && b.IsCheck == 0) return -1;
                if (a.IsCheck == 0 && b.IsCheck == 0)
                {
                    if (a.UseTime < b.UseTime)
                        return -1;
                    else if (a.UseTime == b.UseTime)
                    {
                        if(a.TitleID<b.TitleID)return -1;
                    }
                }
            }
        }

        //未开启中：①缺省显示类型头衔排前（UI缺省显示）②其余内容按照UI排序显示，比如任务栏的
        if (a.IsActivation == 0 && b.IsActivation == 0)
        {
            if (a.UseTime < b.UseTime)
                return -1;
            else if (a.UseTime == b.UseTime)
            {
                if (a.TitleID < b.TitleID)
                    return -1;
            }
        }

        return 1;
    }

    /// <summary>
    /// Fills the detail pane for one title and moves the selection marker to its item. An unknown
    /// ID logs an error and returns before anything changes, including curSelectTitleID.
    /// </summary>
    public void SelectTitle(int tID)
    {
        RoleTitleInfo ti = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(tID);
        if (ti == null)
        {
            if (LOG.LogError) Debug.LogError("Not Find This Title ID : " + tID.ToString());
            return;
        }

        curSelectTitleID = tID;
        // A title with a sprite shows it; one with an empty SpiritName shows its colored name text
        // instead, so exactly one of the two is visible.
        thisTitle.enabled = (ti.SpiritName != String.Empty);
        thisTitleDes.gameObject.SetActive((ti.SpiritName == String.Empty));

        
        if (ti.SpiritName != String.Empty)
        {
            thisTitle.spriteName = ti.SpiritName;
        }
        else
        {
            thisTitleDes.text = MyColor.GetColor(ti.NameIndex, (EMyColor)ti.Quality);
        }

        lTitleName.text = MyColor.GetColor(ti.NameIndex, (EMyColor)ti.Quality);

        // Time label: activated with UseTime 0 gets string 150210, activated with a time gets the
        // date from Helper.GetUTCTime, inactive with UseTime 0 gets 150212, and inactive with a
        // time gets 100388.
        if (ti.IsActivation == 1)
        {
            if (ti.UseTime == 0)
            {
                lTitleTimeLimit.text = UnitySingleton<DataManager>.Instance.GetString(150210);
            }
            else
            {
                DateTime d = Helper.GetUTCTime(ti.UseTime);
                lTitleTimeLimit.text = d.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        else
        {
            if (ti.UseTime == 0)
            {
                lTitleTimeLimit.text = UnitySingleton<DataManager>.Instance.GetString(150212);
            }
            else
            {
                lTitleTimeLimit.text = UnitySingleton<DataManager>.Instance.GetString(100388);
            }
        }

        //used
        if (ti.IsActivation == 1)
        {
            // UseTime is compared with Global.ServerTime divided by 1000. With ServerTime
            // 5,000,000 the limit is 5,000, so UseTime 4,999 counts as expired and hides all four
            // buttons, while 5,001 or 0 keeps them.
            if(ti.UseTime!=0&&ti.UseTime<Global.ServerTime/1000)
            {
                lTitleTimeLimit.text = UnitySingleton<DataManager>.Instance.GetString(100388);
                btn_Use.SetActive(false);
                btn_NoUse.SetActive(false);
                btn_Show.SetActive(false);
                btn_NoShow.SetActive(false);
            }else
            {
                // One button of each pair is visible, chosen by IsCheck and by IsShow.
                btn_Use.SetActive(ti.IsCheck == 0);
                btn_NoUse.SetActive(ti.IsCheck == 1);

                btn_Show.SetActive(ti.IsShow == 0);
                btn_NoShow.SetActive(ti.IsShow == 1);
            }
        }
        else
        {
            btn_Use.SetActive(false);
            btn_NoUse.SetActive(false);

            btn_Show.SetActive(false);
            btn_NoShow.SetActive(false);
        }

        lTitleFrom.text = UnitySingleton<DataManager>.Instance.GetString(ti.GainIndex);

        // All rows are hidden first, so rows left over from a title with more properties do not
        // stay visible.
        for (int i = 0; i < 3; i++)
        {
            propListLeft[i].SetActive(false);
            propListRight[i].SetActive(false);
        }

        List<TitleProp> p = new List<TitleProp>();
        p = ti.GetTitlePro(0);
        // Each group fills rows from index 0 and has only the three rows bound in Init.
        for (int i = 0; i < p.Count; i++)
        {
            propListRight[i].transform.FindChild("Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProName(p[i].type);
            propListRight[i].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(p[i].type, p[i].Value);
            propListRight[i].SetActive(true);
        }
        p.Clear();

        p = ti.GetTitlePro(1);
        for (int i = 0; i < p.Count; i++)
        {
            propListLeft[i].transform.FindChild("Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProName(p[i].type);
            propListLeft[i].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(p[i].type, p[i].Value);
            propListLeft[i].SetActive(true);
        }
        p.Clear();

        // The marker is reparented to the item named Item_RTitle_ plus the ID, the same naming
        // _OnClick parses. Zero position and unit scale place it on that item.
        check.transform.SetParent(UITitleList.transform.FindChild("TitleList/Grid/Item_RTitle_" + tID.ToString()));
        check.transform.localPosition = Vector3.zero;
        check.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Gives the row to scroll to for a title. If the owned count is at least the total minus 6, it
    /// returns the total minus 6: with 20 titles and 15 owned, that is 14. Otherwise it counts
    /// owned titles with smaller IDs, plus one when the main player's ShowTitleID exceeds tID.
    /// Owned IDs 3, 7 and 12, tID 10 and ShowTitleID 15 give 3.
    /// </summary>
    int ShowNumByID(int tID)
    {
        if (haveTitle.Count >= (UnitySingleton<DataManager>.Instance.roleTitleIndex.Count-6))
        { 
            return UnitySingleton<DataManager>.Instance.roleTitleIndex.Count - 6;
        }

        int n = 0;
        if ((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID > tID) n++;

        for (int i = 0; i < haveTitle.Count; i++)
        {
            if (haveTitle[i].TitleID < tID)
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>
    /// Sums values by property type over owned titles whose UseTime is 0 or still above
    /// ServerTime/1000, counting only ClassType 0 properties. Two such titles each granting type 5
    /// with value 10 give haveInfo[5] = 20.
    /// </summary>
    void ShowHaveTitleInfo()
    {
        haveInfo.Clear();

        for (int i = 0; i < haveTitle.Count; i++)
        {
            for(int j=0;j<haveTitle[i].titlePro.Count;j++)
            {
                if (haveTitle[i].UseTime == 0 || haveTitle[i].UseTime > Global.ServerTime / 1000)
                {
                    //总属性只计算人物属性类型的
                    if (haveTitle[i].titlePro[j].ClassType == 0)
                    {
                        if (haveInfo.ContainsKey(haveTitle[i].titlePro[j].type))
                        {
                            haveInfo[haveTitle[i].titlePro[j].type] += haveTitle[i].titlePro[j].Value;
                        }
                        else
                        {
                            haveInfo.Add(haveTitle[i].titlePro[j].type, haveTitle[i].titlePro[j].Value);
                        }
                    }
                }
            }
        }
    }

    void ShowUITitleAll()
    {
        // The summary text gets the owned-title count.
        LabAllDes.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(530908), haveTitle.Count);

        // Keys are copied to an array so they can be indexed. They follow the dictionary's
        // enumeration order, and only the first eight types get a row.
        int[] a = new int[haveInfo.Count];
        haveInfo.Keys.CopyTo(a, 0);

        for (int i = 0; i <8; i++)
        {
            if (i < haveInfo.Count)
            {
                propertyList[i].SetActive(true);
                propertyList[i].transform.FindChild("Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProName(a[i]);
                propertyList[i].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(a[i],haveInfo[a[i]]);
            }
            else
            {
                propertyList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Polls the static flags once per physics step, so requests made elsewhere run on this
    /// window's next step.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            ShowAllTitle();
            // Moves the list back to its start with a fixed x and zero clip offset, then lays out
            // the rebuilt items and refreshes their colliders.
            TitListPanel.transform.localPosition = new Vector3(-326.67f, 0, 0);
            TitListPanel.clipOffset = Vector2.zero;
            uiGrid.Reposition();
            NGUITools.UpdateWidgetCollider(uiGrid.gameObject);
        }

        if (bNewTitle)
        {
            bNewTitle = false;
            // The new title is selected first, then the panel scrolls by its row from ShowNumByID.
            SelectTitle(newTitleID);
            int titleRow = ShowNumByID(newTitleID);
            // For example, with titleRow 4 and cellHeight 100, the panel moves up 400 and the clip
            // offset moves down 400 to keep the view aligned.
            TitListPanel.transform.localPosition = new Vector3(-327f, titleRow * uiGrid.cellHeight, 0);
            TitListPanel.clipOffset = new Vector2(0, -titleRow * uiGrid.cellHeight);
            uiGrid.Reposition();
            NGUITools.UpdateWidgetCollider(uiGrid.gameObject);
        }

        if (bOther)
        {
            bOther = false;
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }
    }

    /// <summary>
    /// Asks the server to set the selected title as default only if it is activated; otherwise
    /// shows tip 190965 and sends nothing.
    /// </summary>
    void SendUseTitle()
    {
        RoleTitleInfo ri = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(curSelectTitleID);
        if (ri.IsActivation == 1)
        {
            MSGC2S_TITLE_SETDEFAULT msg = new MSGC2S_TITLE_SETDEFAULT();
            msg.nTitleID = curSelectTitleID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190965));
        }
    }

    /// <summary>
    /// Sends title ID 0 in the set-default message, the same request the Btn_NoUse click sends.
    /// </summary>
    void sendUnloadTitle()
    {
        RoleTitleInfo ri = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(curSelectTitleID);
        MSGC2S_TITLE_SETDEFAULT msg = new MSGC2S_TITLE_SETDEFAULT();
        msg.nTitleID = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    #endregion

    //Click
    public void _OnClick(string name)
    {
        // List items are recognized by the Item_RTitle_ prefix. The rest of the name must be an
        // integer, or int.Parse throws.
        if (name.IndexOf("Item_RTitle_") != -1)
        {
            int tID = int.Parse(name.Replace("Item_RTitle_", string.Empty));
            SelectTitle(tID);
            
            //命名头衔红点隐藏
            if (NewTitleList.Count != 0)
            {
                // Removes only the first matching ID and sets bOther so FixedUpdate refreshes the
                // red tips.
                for (int i = 0; i < NewTitleList.Count; i++)
                {
                    if (NewTitleList[i] == tID)
                    {
                        NewTitleList.RemoveAt(i);
                        bOther = true;
                        break;
                    }
                }
            }
            // The item's Red_Tip is hidden on every click, whether or not its ID was in
            // NewTitleList.
            UITitleList.transform.FindChild("TitleList/Grid/Item_RTitle_" + tID.ToString() +"/Red_Tip").gameObject.SetActive(false);
        }

        // Item names match no case here, so a list click runs only the code above.
        switch (name)
        {
            case "Btn_CloseUI":
                Hide();
                break;
            case "Btn_Use":

                // There is no activation check here, unlike SendUseTitle; SelectTitle shows
                // Btn_Use only for activated, unexpired titles with IsCheck 0.
                MSGC2S_TITLE_SETDEFAULT msg = new MSGC2S_TITLE_SETDEFAULT();
                msg.nTitleID = curSelectTitleID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case "Btn_NoUse":
                MSGC2S_TITLE_SETDEFAULT msg1 = new MSGC2S_TITLE_SETDEFAULT();
                msg1.nTitleID = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg1));
                break;
            case "Btn_Show":
                // The shown-title request is a separate message with an unsigned title ID;
                // Btn_NoShow sends 0 through it.
                MSGC2S_TITLE_SETSHOW msg2 = new MSGC2S_TITLE_SETSHOW();
                msg2.nTitleID = (uint)curSelectTitleID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg2));
                break;
            case "Btn_NoShow":
                MSGC2S_TITLE_SETSHOW msg3 = new MSGC2S_TITLE_SETSHOW();
                msg3.nTitleID = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg3));
                break;
        }
    }

}
