/*
 * Shows a goods list that the server puts in the static info. Setting the static bUpdate makes the
 * next FixedUpdate call UpdateData, which fills up to ten grid slots at zero scale. A timer then
 * plays each slot's TweenScale in turn. If info.selfIndex names an item the player holds, that
 * item and the Use button replace the OK button. Hide jumps to the UI named in the message through
 * GoWayInfo when one is given.
 */
using System;
using UnityEngine;

/// <summary>
/// 服务器发来的道具列表
/// </summary>
public class UIServerGoods : UIWindow
{
    bool bInit;
    /// <summary>
    /// Ten fixed slots; tsGoods[i] is the tween on itemGoods[i].
    /// </summary>
    Item_Good[] itemGoods = new Item_Good[10];
    TweenScale[] tsGoods = new TweenScale[10];

    UILabel labTitle;
    UILabel labTip;
    UILabel labBottomTip;
    UIGrid uiGrid;
    Item_Good itemUseG;
    GameObject objGo;
    GameObject objUse;

    /// <summary>
    /// When true, UseGood leaves the window open. UpdateData sets it true, then false when a
    /// self-use item is held only once. For example, holding 3 keeps it open and holding 1 closes
    /// it.
    /// </summary>
    bool bNotAutoCloseUI;

    public static MSGS2C_SCRIPT_GETGOODSTIP info;

    public static bool bUpdate;

    int myUIID;
    int UISpecialID;

    /// <summary>
    /// 需要显示滚动次数
    /// </summary>
    int needShowNum;
    int nowShowNum;
    bool bTimeGo;
    float useTime = 0.1f;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labTitle = transform.FindChild("Lab_Title").GetComponent<UILabel>();
        labTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labBottomTip = transform.FindChild("Lab_BottomTip").GetComponent<UILabel>();
        objGo = transform.FindChild("Btn_OK").gameObject;
        objUse = transform.FindChild("Btn_Use").gameObject;
        itemUseG = transform.FindChild("Item_UseGood").GetComponent<Item_Good>();

        uiGrid = transform.FindChild("Grid").GetComponent<UIGrid>();

        for (int i = 0; i < 10; ++i)
        {
            itemGoods[i] = uiGrid.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            tsGoods[i] = itemGoods[i].GetComponent<TweenScale>();
        }
    }

    public override void Hide()
    {
        // A nonzero UI ID from the message opens that UI before the window closes.
        if (myUIID != 0)
        {
            GoWayInfo goWay = new GoWayInfo();
            goWay.OpenType = 1;//0为跳转 
            goWay.UIID = myUIID;
            goWay.SpecialType = UISpecialID;
            goWay.GoWay(0, null);
        }
        base.Hide();
    }

    public void UpdateData()
    {
        Init();
        // The this check covers a destroyed window, since Unity overloads null comparison.
        if (info == null || this == null)
        {
            return;
        }

        // Stops any pop-in still running from a previous update before restarting.
        StopMySpecialEffect();

        bNotAutoCloseUI = true;

        myUIID = info.nUIID;
        UISpecialID = info.nUISpecialID;

        labTitle.text = UnitySingleton<DataManager>.Instance.GetString(info.nTitleID, info.szTitle);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(info.nDescID, info.szDesc);
        if (info.nBottomDescID != 0)
        {
            labBottomTip.text = UnitySingleton<DataManager>.Instance.GetString(info.nBottomDescID);
        }
        else
        {
            labBottomTip.text = string.Empty;
        }
        int i = 0;
        if (info.data != null)
        {
            for (i = 0; i < 10; ++i)
            {
                if (i < info.data.Length)
                {
                    itemGoods[i].gameObject.SetActive(true);
                    itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.data[i].nGoodsIndex), info.data[i].nGoodsNum, false);
                    // Starts at zero scale so each item appears only when its tween plays.
                    itemGoods[i].transform.localScale = Vector3.zero;
                }
                else
                {
                    itemGoods[i].gameObject.SetActive(false);
                }
            }
            // The count may exceed ten; UpdateShowEffect guards the index.
            needShowNum = info.data.Length;
            nowShowNum = 0;
            // The first item pops after 0.2 s, and the rest follow every 0.1 s.
            useTime = 0.2f;
            bTimeGo = true;
            uiGrid.repositionNow = true;
        }

        bool bShowUse = false;

        if (info.selfIndex > 0)//自己使用的道具
        {
            UInt32 num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)info.selfIndex);
            if (num > 0)
            {
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.selfIndex);
                if (gd != null)
                {
                    bShowUse = true;
                    itemUseG.SetData(gd, num, false);
                }
            }

            bNotAutoCloseUI = (bShowUse && num > 1);
        }

        itemUseG.gameObject.SetActive(bShowUse);
        objUse.SetActive(bShowUse);
        objGo.SetActive(!bShowUse);
    }

    void StopMySpecialEffect()
    {
        needShowNum = 0;
        nowShowNum = 0;
        useTime = 0.2f;
        bTimeGo = false;
    }

    public void UseGood()
    {
        // Uses one copy; the count shown on itemUseG is not refreshed here.
        if (info.selfIndex > 0)//自己使用的道具
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods((int)info.selfIndex, 1, false);
        }

        if (!bNotAutoCloseUI)
        {
            Hide();
        }
    }

    void UpdateShowEffect()
    {
        if (!bInit)
        {
            return;
        }
        if (!bTimeGo)
        {
            return;
        }
        useTime -= Time.fixedDeltaTime;
        if (useTime <= 0.001f)
        {
            useTime = 0.1f;
            // With 12 entries, ticks 11 and 12 play nothing and only advance the counter until it
            // reaches 12. With 3 entries the tweens start near 0.2, 0.3 and 0.4 s and the timer
            // then stops.
            if (nowShowNum < 10)
            {
                tsGoods[nowShowNum].ResetToBeginning();
                tsGoods[nowShowNum].PlayForward();
            }
            nowShowNum++;
            if (nowShowNum >= needShowNum)
            {
                bTimeGo = false;
                nowShowNum = 0;
            }
        }
    }

    void FixedUpdate()
    {
        if (bUpdate)
        {
            // The flag is cleared first, so each set causes exactly one refresh.
            bUpdate = false;
            UpdateData();
        }
        UpdateShowEffect();
    }
}
