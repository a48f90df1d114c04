/*
 * Shows the progress and rewards of the currently selected elder activity and keeps a static list
 * of activity messages that other code queries for red dots and reward flags. Incoming server
 * messages are added or updated by sid in MsgList. Show reads CurrElder, looks up its message and
 * config, fills the header, sorts the config entries and hands five pooled rows to the wrap
 * content, which calls OnInitializeItem as rows scroll. Setting bRefresh makes the next
 * FixedUpdate redraw the header and rows. Hide clears CurrElder, so it must be set again before
 * the next Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIElderActive : MonoBehaviour
{
    /// <summary>
    /// Lookups run once; Show calls Init first so every cached reference exists before use.
    /// </summary>
    private bool bInit = false;
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labDes = transform.FindChild("LabNum").GetComponent<UILabel>();
        objYesRe = transform.FindChild("YesGet").gameObject;
        objNoRe = transform.FindChild("NoGet").gameObject;
        btnGet = transform.FindChild("Btn_Get").gameObject;
        eldIcon = transform.FindChild("ElderIcon").GetComponent<UISprite>();
        eldDes = transform.FindChild("ElderDes").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel_Achieve").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel_Achieve").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel_Achieve").GetComponent<UIPanel>();
        // The five rows must be named Item_Elder1 to Item_Elder5; the wrap content recycles only
        // these five, however long the list is.
        for (int i = 0; i < 5; ++i)
        {
            item_ElderAc[i] = transform.FindChild("Panel_Achieve/Item_Elder" + (i + 1).ToString()).GetComponent<Item_ElderActive>();
        }
        // From here on the wrap content calls OnInitializeItem whenever a row is repositioned
        // during scrolling.
        uiWrap.onInitializeItem = OnInitializeItem;
    }
    private Item_ElderActive[] item_ElderAc = new Item_ElderActive[5];
    private UILabel labDes;
    GameObject objYesRe;
    GameObject objNoRe;
    GameObject btnGet;
    UISprite eldIcon;
    UILabel eldDes;
    private UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    /// <param name="realIndex">0-(0-showlist.count)</param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The slot comes from the row's name, not from wrapIndex: "Item_Elder3" gives nIndex 3 and
        // slot 2. realIndex runs from 0 down to minIndex, so its absolute value is the position in
        // showList.
        if (go.name.StartsWith("Item_Elder"))
        {
            int nIndex = 0;
            int.TryParse(go.name.Replace("Item_Elder", string.Empty), out nIndex);
            int index = Mathf.Abs(realIndex);
            // Example: with 3 entries, minIndex is -2; a realIndex of -3 gives index 3, which is
            // past the end, so that row is hidden instead of filled.
            if(index > showList.Count - 1)
            {
                item_ElderAc[nIndex-1].Hide();
            }
            else
            {
                item_ElderAc[nIndex - 1].SetData(showList[index], currMsg.GetInfoByID(showList[index].did), CurrElder);
            }
        }
    }

    //记录当前老者活动的信息列表
    public static List<MSGS2C_MC_SCRIPTUREINFO> MsgList = new List<MSGS2C_MC_SCRIPTUREINFO>();
    public static bool bHaveActive = false; //这个是为了红点
    public static bool bHaveReword;
    //当前老者
    public static int CurrElder = 0;

    /// <summary>
    /// Adds a message only if no stored message has the same sid; a duplicate is dropped and the
    /// first one received is kept.
    /// </summary>
    public static void GetElderActiveMsg(MSGS2C_MC_SCRIPTUREINFO msg)
    {
        if (MsgList == null || MsgList.Count == 0)
        {
            MsgList.Add(msg);
        }
        else
        {
            for (int i = 0; i < MsgList.Count; i++)
            {
                if (MsgList[i].sid == msg.sid)
                {
                    return;
                }
            }
            MsgList.Add(msg);
        }
    }

    /// <summary>
    /// Every stored message with a matching sid is updated in place; a sid that was never added is
    /// ignored.
    /// </summary>
    public static void UpdateElderActiveMsg(MSGS2C_MC_SYNCSCRIPTURE msg)
    {//更新需要领取奖励个数
        if(MsgList == null || MsgList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (MsgList[i].sid == msg.sid)
            {
                MsgList[i].UpdateValue(msg);
            }
        }

    }

    /// <summary>
    /// Returns the stored object itself, so later UpdateElderActiveMsg calls change what currMsg
    /// points to and UpdateShowList can read the new values.
    /// </summary>
    public MSGS2C_MC_SCRIPTUREINFO GetMsgByID(int id)
    {
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (MsgList[i].sid == id)
            {
                return MsgList[i];
            }
        }
        return null;
    }

    //获取是否激活
    public static int GetElderActiveState(int id)
    {
        // An empty list or an unknown id gives 1; only a matching entry with sstate 2 gives 0.
        if (MsgList == null || MsgList.Count == 0)
        {
            return 1;
        }
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (MsgList[i].sid == id)
            {
                if (MsgList[i].sstate == 2)
                {
                    return 0;
                }
            }
        }
        return 1;
    }

    //获取列表红点
    public static int GetElderActiveRedTip(int id)
    {
        if (MsgList == null || MsgList.Count == 0)
        {
            return 0;
        }
        for (int i = 0; i < MsgList.Count; i++)
        {
            if (MsgList[i].sid == id)
            {
                if (MsgList[i].sstate == 1)//这个状态表示可以领取
                {
                    return 1;
                }
                else if (MsgList[i].sstate == 0)
                {
                    // With sstate 0, the entry still counts as having a reward if any of its
                    // sub-items has dstate 1; any other sstate skips this check.
                    if (MsgList[i].data == null)
                    {
                        return 0;
                    }
                    for (int j = 0; j < MsgList[i].data.Length; j++)
                    {
                        if (MsgList[i].data[j].dstate == 1)
                        {
                            return 1;
                        }
                    }
                }
            }
        }
        return 0;
    }

    public static void ClearData()
    {
        MsgList.Clear();
    }

    /// <summary>
    /// True if any stored entry has an sstate other than 2. It stays false while function 10027 is
    /// unavailable, whatever the list holds.
    /// </summary>
    public static void CheckHaveActive()
    {
        bHaveActive = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(10027, false))
        {
            return;
        }
        if (MsgList == null || MsgList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < MsgList.Count; i++)
        {
            if(MsgList[i].sstate != 2)
            {
                bHaveActive = true;
            }
        }
    }

    /// <summary>
    /// Unlike GetElderActiveRedTip, this checks sub-items for dstate 1 whatever the entry's sstate
    /// is, and it stops at the first hit.
    /// </summary>
    public static void CheckHaveReword()
    {
        bHaveReword = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(10027, false))
        {
            return;
        }
        if (MsgList == null || MsgList.Count == 0)
        {
            return;
        }
        for(int i=0;i<MsgList.Count;i++)
        {
            if(MsgList[i].sstate == 1)//这个状态表示可以领取
            {
                bHaveReword = true;
                return;
            }
            else
            {
                if(MsgList[i].data == null)
                {
                    continue;
                }
                for(int j=0;j<MsgList[i].data.Length;j++)
                {
                    if(MsgList[i].data[j].dstate == 1)
                    {
                        bHaveReword = true;
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Holds the message shown for CurrElder; Hide sets it to null, which makes UpdateShowList do
    /// nothing.
    /// </summary>
    MSGS2C_MC_SCRIPTUREINFO currMsg = new MSGS2C_MC_SCRIPTUREINFO();
    List<AeElderDist> showList = new List<AeElderDist>();
    public void Show()
    {
        Init();
        // Any failed lookup leaves the panel unchanged and not activated.
        if (CurrElder == 0 || MsgList == null || MsgList.Count == 0)
        {
            return;
        }
        currMsg = GetMsgByID(CurrElder);
        if(currMsg == null)
        {
            return;
        }
        AeElderInfo dataAe = UnitySingleton<DataManager>.Instance.GetAeElderInfoByID(CurrElder);
        if(dataAe == null)
        {
            return;
        }
        ElderInfo dataElder = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)CurrElder);
        if(dataElder == null)
        {
            return;
        }
        eldIcon.spriteName = dataElder.BIconName;
        eldDes.text = UnitySingleton<DataManager>.Instance.GetString(dataAe.tipid);
        string sNum = string.Empty;
        // States 1 and 2 show num out of num in green; any other state shows GetAGetNum out of num
        // in red.
        if(currMsg.sstate == 1 || currMsg.sstate == 2)
        {
            sNum = MyColor.GetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(531129), currMsg.num, currMsg.num), EMyColor.Green);
        }
        else
        {
            sNum = MyColor.GetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(531129), currMsg.GetAGetNum, currMsg.num), EMyColor.Red);
        }

        labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531128), UnitySingleton<DataManager>.Instance.GetString(dataElder.ElderNameIndex), sNum);
        // States 0, 1 and 2 each turn on exactly one of the three widgets; any other value leaves
        // all three off.
        objYesRe.SetActive(currMsg.sstate == 2);
        objNoRe.SetActive(currMsg.sstate == 0);
        btnGet.SetActive(currMsg.sstate == 1);
        showList = dataAe.AeElderInfoList;
        // Compare reads currMsg, so currMsg must be assigned before sorting.
        showList.Sort(Compare);
        // Example: 8 entries give minIndex -7, so realIndex can reach -7, the last entry.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > 5)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; ++i)
            {
                item_ElderAc[i].SetData(showList[i], currMsg.GetInfoByID(showList[i].did), CurrElder);
                // Rows are stacked 155 units apart going down, so row 2 sits at y -310.
                item_ElderAc[i].transform.localPosition = new Vector3(0f, 0 - i * (155), 0f);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; ++i)
            {
                item_ElderAc[i].transform.localPosition = new Vector3(0f, 0 - i * (155), 0f);
                if(i >= showList.Count)
                {
                    item_ElderAc[i].Hide();
                }
                else
                {
                    item_ElderAc[i].SetData(showList[i], currMsg.GetInfoByID(showList[i].did), CurrElder);
                }
            }
        }
        // Stops any spring motion, then resets the scroll view and puts back the panel's position
        // and clip offset so the list starts at the top.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(457f, 223f, 0f);
        panelSe.clipOffset = new Vector2(0f, 26f);
        gameObject.SetActive(true);
    }

    //排序
    int Compare(AeElderDist a, AeElderDist b)
    {
        // With no current message every pair compares as 1.
        if(currMsg == null)
        {
            return 1;
        }
        // Claimable entries (dstate 1) come first, then unfinished (0) before done (2), with
        // ascending did within the same state. Example: did 3 in state 2, did 1 in state 0 and did
        // 2 in state 1 sort as 2, 1, 3.
        int astate = currMsg.GetInfoByID(a.did).dstate;
        int bstate = currMsg.GetInfoByID(b.did).dstate;
        if(astate == 1 && bstate != 1)//可以领取的放前面
        {
            return -1;
        }
        if(astate == 0 && bstate == 2)//未达成的优先级,排在均已达成之前
        {
            return -1;
        }
        if (astate == 0 && bstate == 0)
        {
            if(a.did < b.did)
            {
                return -1;
            }
        }
        else if(astate == 1 && bstate == 1)
        {
            if (a.did < b.did)
            {
                return -1;
            }
        }
        else if(astate == 2 && bstate == 2)
        {
            if(a.did < b.did)
            {
                return -1;
            }
        }
        // All other pairs, including equal dids, put a after b.
        return 1;
    }


    public void Hide()
    {
        // Clearing CurrElder means a caller must choose an elder again before Show will display
        // anything.
        currMsg = null;
        CurrElder = 0;
        gameObject.SetActive(false);
    }

    public static bool bRefresh = false;
    /// <summary>
    /// bRefresh is static and set from outside. Unity does not call FixedUpdate on an inactive
    /// object, so the flag waits until the panel is active and is then used once.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            UpdateShowList();
        }
    }

    void UpdateShowList()
    {
        // Redraws the header from the same currMsg without re-sorting; the rows only refresh their
        // own data.
        if (currMsg == null)
        {
            return;
        }
        ElderInfo dataElder = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)CurrElder);
        if (dataElder == null)
        {
            return;
        }
        string sNum = string.Empty;
        if (currMsg.sstate == 1 || currMsg.sstate == 2)
        {
            sNum = MyColor.GetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(531129), currMsg.num, currMsg.num), EMyColor.Green);
        }
        else
        {
            sNum = MyColor.GetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(531129), currMsg.GetAGetNum, currMsg.num), EMyColor.Red);
        }
        labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531128), UnitySingleton<DataManager>.Instance.GetString(dataElder.ElderNameIndex), sNum);
        objYesRe.SetActive(currMsg.sstate == 2);
        objNoRe.SetActive(currMsg.sstate == 0);
        btnGet.SetActive(currMsg.sstate == 1);
        for (int i = 0; i < 5; ++i)
        {
            item_ElderAc[i].UpdateData();
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Get":
                // Asks for the reward of the whole elder (did 0) for CurrElder; button names not
                // listed here are ignored.
                MSGC2S_MC_GETSCRIPTUREREWARD msg = new MSGC2S_MC_GETSCRIPTUREREWARD();
                msg.sid = CurrElder;
                msg.did = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
        }
    }
}
