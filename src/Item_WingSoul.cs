/*
 * Shows one wing soul feed entry and decides whether feeding it is allowed. SetData checks the
 * required material against the player's count, the uses so far against the cap, and the wing
 * level gate. It records the result in errorType: 0 usable, 1 cap reached, 2 not enough material,
 * 3 wing level too low. TryToUse then either sends a feed message for mySoulID or shows the
 * matching tip. RefreshByID reloads the entry from DataManager only when the soul ID matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_WingSoul : MonoBehaviour
{
    Item_Good itemG;
    UILabel labPro;
    UILabel labNum;
    UISlider barNum;

    bool bInit = false;
    uint mySoulID = 0;
    int errorType = 0;
    string strErrorTip = string.Empty;

    GameObject objRedTip = null;

    int goodIndex = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        barNum = transform.FindChild("ProgressNum").GetComponent<UISlider>();

        labPro = transform.FindChild("LabProA").GetComponent<UILabel>();
        labNum = transform.FindChild("LabUseNum").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objRedTip = transform.FindChild("Btn_Use/objRed").gameObject;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(WingSoulInfo rs)
    {
        InitComponent();
        // A stuff ID of 0 or less hides the entry and keeps mySoulID and errorType from the
        // previous data.
        if (rs.Stuffid <= 0)
        {
            Hide();
            return;
        }

        errorType = 0;
        strErrorTip = string.Empty;
        mySoulID = rs.SoulID;

        uint haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rs.Stuffid);    //自己有的道具
        goodIndex = rs.Stuffid;
        itemG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rs.Stuffid));
        itemG.SetNumShow(rs.StuffCount, (int)haveNum);

        // The checks run in order and later ones overwrite errorType, so a level gate (3) beats a
        // full cap (1), which beats a material shortage (2). Example: too few materials with the
        // cap reached gives 1.
        if (haveNum < rs.StuffCount)    //道具不够
        {
            errorType = 2;
        }

        uint ALLUseNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingSoulUseNum(rs.SoulID);    //当前总的使用数量

        labNum.text = ALLUseNum + "/" + rs.MaxUseNum;
        // Example: 3 uses out of a maximum of 10 gives the label "3/10" and a bar at 0.3.
        barNum.value = (float)ALLUseNum / rs.MaxUseNum;
        if (ALLUseNum >= rs.MaxUseNum)
        {
            errorType = 1;
            strErrorTip = UnitySingleton<DataManager>.Instance.GetString(501739);
        }

        // A NeedWingLevel of 0 means there is no gate. While gated, the label shows the required
        // level instead of the bonus list.
        if (rs.NeedWingLevel > 0 && rs.NeedWingLevel > UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel)
        {
            labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501740), rs.NeedWingLevel);
            strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501741), rs.NeedWingLevel);
            errorType = 3;
        }
        else
        {
            _setPropertyInfo(rs.proList, ALLUseNum);
        }

        // The red dot shows only when errorType is 0, meaning no check blocked use.
        objRedTip.SetActive(errorType == 0);

        gameObject.SetActive(true);
    }

    void _setPropertyInfo(List<wingPropInfo> proList, uint CurUseNum)
    {
        string tProStr = string.Empty;

        for (int i = 0; i < proList.Count; i++)
        {
            if (!string.IsNullOrEmpty(tProStr)) { tProStr += " "; }
            string proName = UnitySingleton<DataManager>.Instance.GetAddtionProName(proList[i].Type);
            // Each bonus is scaled by the current use count. Example: value 5 after 3 uses formats
            // 15, then the bonuses are joined with single spaces.
            string proValue = "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proList[i].Type, (int)(proList[i].Value * CurUseNum), 1);
            tProStr += proName + proValue;
        }

        labPro.text = tProStr;
    }

    public void RefreshByID(uint uID)
    {
        // An entry ignores refreshes meant for other souls.
        if (uID != mySoulID) { return; }
        WingSoulInfo rs = UnitySingleton<DataManager>.Instance.GetWingSoulByID(uID);
        if (rs == null) { return; }
        SetData(rs);
    }

    public void RefreshBySelf()
    {
        if (mySoulID != 0)
        {
            RefreshByID(mySoulID);
        }
    }

    public void TryToUse()
    {
        switch (errorType)
        {
            // Only the soul ID is sent, serialized through MySerializer on the game connection.
            case 0:
                {
                    MSGC2S_WING_FEED_SOUL msg = new MSGC2S_WING_FEED_SOUL();
                    msg.nSoulID = mySoulID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501422));  //道具不够
                break;
            // Cases 1 and 3 reuse the tip text that SetData stored, while case 2 uses a fixed
            // string ID.
            case 1:
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
        }
    }
}
