/*
 * Drives the trade skill panel: a detail pane for the selected skill with its current and next
 * property values, upgrade cost and upgrade button, plus a scrolling list that reuses four
 * Item_TradeSkill rows through UIMyWrapContent. Show must run first; it looks up the widgets,
 * takes the skill list from the trade config, shows the first skill and lays out the rows.
 * ShowSkillDetail records in UpErrorType whether an upgrade may be sent, and TryToUp acts on it.
 * Two static IDs act as mailboxes: FixedUpdate redraws for refreshID or switches selection to
 * wantShowID, then clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UITradeSkill : MonoBehaviour
{
    /// <summary>
    /// Number of row objects, named Item_TSkill_1 to Item_TSkill_4, that the wrap content recycles.
    /// </summary>
    private const int MaxItemNum = 4;
    private bool bInit;
    public static int refreshID;
    public static int wantShowID;

    UILabel labName;
    UILabel labCpro;
    UILabel labNPro;
    UILabel labNowBase;
    UILabel labCost;
    UISprite sprIcon;
    GameObject objRed;
    private int CurShowSkillID;
    /// <summary>
    /// 0 lets TryToUp send the upgrade; 1 means max level, 2 too little currency, 3 player level
    /// below the learn level.
    /// </summary>
    private int UpErrorType;
  
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;

    List<TradeSkillInfo> showList = new List<TradeSkillInfo>();
    Item_TradeSkill[] items = new Item_TradeSkill[MaxItemNum];

    void ShowSkillDetail(int sID)
    {
        TradeSkillInfo curTsi = UnitySingleton<TradeManager>.Instance.GetTradeSkillByID(sID);
        // An unknown ID leaves the current selection and UpErrorType unchanged.
        if (curTsi == null)
            return;
        CurShowSkillID = sID;
        UpErrorType = 0;
        int curLv = UnitySingleton<TradeManager>.Instance.GetTradeLevelInServer(curTsi.Skillid);
        string sName = UnitySingleton<DataManager>.Instance.GetString(curTsi.NameIndex);
        string sDeName = UnitySingleton<DataManager>.Instance.GetString(curTsi.SkillNameIndex);
        labName.text = sDeName + "  LV." + curLv;
        sprIcon.spriteName = curTsi.IconName;
        uint myGX = GameCurrency.GetCurrency(EMoneyList.EML_FAMILYCONT);
        labCpro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501631), sName, UnitySingleton<TradeManager>.Instance.GetSkillPro(CurShowSkillID, curLv));
        labNowBase.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501633), sName, UnitySingleton<TradeManager>.Instance.GetTradeSkillBasePro(sID));
        uint needGX = 0;
        // This test is false when curLv equals MaxLevel, and the cost is read for curLv, not
        // curLv+1, as in Item_TradeSkill.
        if (curTsi.MaxLevel > curLv)
        {
            needGX = UnitySingleton<TradeManager>.Instance.GetTradeSkillCost(curTsi.Skillid, curLv);
            labNPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501632), sName, UnitySingleton<TradeManager>.Instance.GetSkillPro(CurShowSkillID, curLv + 1));
            if (!GameCurrency.GetCurrencyEnough(EMoneyList.EML_FAMILYCONT, (int)needGX))
            {
                // The held amount is wrapped in NGUI colour markup so it shows red.
                labCost.text = "[ff0000]" + myGX + "[-]/" + needGX;
                UpErrorType = 2;
            }
            else
                labCost.text = myGX + "/" + needGX;

            // Checked after the currency test, so a too-low player level replaces error 2 with 3.
            if(curTsi.LearnLv > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
            {
                UpErrorType = 3;
            }
        }
        else
        {
            needGX = 0;
            // At max level the next-value label repeats the current value and the cost reads e.g.
            // "500/0".
            UpErrorType = 1;
            labCost.text = myGX + "/0";
            labNPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501632), sName, UnitySingleton<TradeManager>.Instance.GetSkillPro(CurShowSkillID, curLv));
        }
        objRed.SetActive(needGX> 0 && GameCurrency.GetCurrencyEnough(EMoneyList.EML_FAMILYCONT, (int)needGX));

    }

    public void TryToUp()
    {
        // Any value other than 0 to 3 does nothing.
        switch(UpErrorType)
        {
            case 0:
                {
                    MSGC2S_FAMILY_UPGRADESKILL mfu = new MSGC2S_FAMILY_UPGRADESKILL();
                    mfu.skillid = CurShowSkillID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mfu));
                }
                break;
            case 1://满级
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501051));                    
                }
                break;
            case 2:////家族贡献不足
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501630));                  
                }
                break;
            case 3://等级级
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501676));                  
                }
                break;
        }        
    }

    void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos; 
        // Rows count downward from 0: with 10 skills and showItemPos 0 the wrap may index from -9
        // to 0, and OnInitializeItem turns such an index into a list position.
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i + showItemPos < showList.Count)
                    items[i].SetData(showList[i + showItemPos], CurShowSkillID);
            }
            panelView.ResetPosition();
        }
        else
        {
            // With four or fewer skills nothing needs to scroll, so rows are placed and those
            // beyond the list are hidden.
            for (int i = 0; i < MaxItemNum; i++)
            {

                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);

                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], CurShowSkillID);
                }
            }
            panelView.ResetPosition();
        }

        // The panel is put back at its start position with no clip offset, and the spring is
        // disabled so it stops moving the panel.
        uiPanel.transform.localPosition = new Vector3(-150, 135f, 0);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    int curMoveNum;
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With four or fewer skills all fit in the rows and nothing is recycled.
        if (showList.Count < 5 || !bInit)
            return;

        if (go.name.StartsWith("Item_TSkill_"))
        {
            int objId = 0;
            // The row number comes from the name suffix: "Item_TSkill_3" gives 3 and so items[2].
            int.TryParse(go.name.Replace("Item_TSkill_", string.Empty), out objId);
            // With curMoveNum 0, realIndex -6 gives list position 6; a positive offset lies before
            // the first skill and hides the row.
            int offsetData = realIndex - curMoveNum;
            if (offsetData > 0 )
            {
                items[objId - 1].gameObject.SetActive(false);
            }
            else
            {
                int trueDataPos = Mathf.Abs(offsetData);
                if (showList.Count > trueDataPos)
                    items[objId - 1].SetData(showList[trueDataPos],CurShowSkillID);

            }
        }

    }

    void RefreshSKillItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshMe();
        }
    }
    void CheckSKillItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].CheckMe(CurShowSkillID);
        }
    }


    public void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        Transform t_info = transform.FindChild("ObjSkillInfo");

        labName = t_info.FindChild("LabInfo").GetComponent<UILabel>();
        labCpro = t_info.FindChild("LabProC").GetComponent<UILabel>();
        labNPro = t_info.FindChild("LabProN").GetComponent<UILabel>();
        labNowBase = t_info.FindChild("LabProT").GetComponent<UILabel>();
        labCost = t_info.FindChild("LabCost").GetComponent<UILabel>();
        sprIcon = t_info.FindChild("SprIcon").GetComponent<UISprite>();
        objRed = t_info.FindChild("Btn_UpSkill/ObjRed").gameObject;

        panelView = transform.FindChild("PanelSkill").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uiPanel = myWrap.GetComponent<UIPanel>();
        springP = myWrap.GetComponent<SpringPanel>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_TSkill_" + (i + 1)).GetComponent<Item_TradeSkill>();
        }
    }

    public void Show()
    {
        InitComponent();
        showList = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeSkillList.SkillList;
        // The first skill is shown, so the list must not be empty; the detail comes before the
        // rows so they get the selected ID for their check marks.
        ShowSkillDetail(UnitySingleton<TradeManager>.Instance.tradeConfig.tradeSkillList.SkillList[0].Skillid);
        ShowUIListData(0);
        CheckSKillItem();
        gameObject.SetActive(true);
    }



    public void HIde()
    {
        // Clearing the selection lets a later wantShowID for the same skill pass the != test.
        CurShowSkillID = 0;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (refreshID > 0)
        {
            // A refresh also switches the detail pane to refreshID's skill and redraws level, cost
            // and red dot on the rows.
            ShowSkillDetail(refreshID);
            RefreshSKillItem();
            refreshID = 0;           
        }


        if (wantShowID > 0)
        {
            if(wantShowID != CurShowSkillID)
            {
                ShowSkillDetail(wantShowID);
                CheckSKillItem();
            }
            // Cleared even when it matches the current selection, so a click is handled once.
            wantShowID = 0;
        }        
    }



}
