/*
 * MyVip keeps static VIP state for the local player. SetData maps a VIP value to a VipInfo and a
 * level, and a level change sends a buff request. VipRealLV reports that level only while the
 * player's VIP time is later than server time. Privilege counts come from vipInfo or, when it is
 * missing, from the type-0 card. BuyVipTip stores cost, count, key type and a callback in static
 * fields, which OnMessageEvent reads when OK is pressed, so only one pending tip is tracked.
 */
using System.Collections.Generic;
using UnityEngine;


public class MyVip
{
    static int _vip = 0;
    public static int vipLV
    {
        get
        {
            return _vip;
        }
        private set
        {
            // The buff request is sent only when the level actually changes, before the new value
            // is stored.
            if (value != _vip)
            {//buff
                UIBuffShow.SendRequestBuff();
            }
            _vip = value;
        }
    }
    /// <summary>
    /// vip
    /// </summary>
    public static int VipRealLV
    {
        get
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                return 0;
            // Once the VIP time is no longer later than server time, the real level drops to 0
            // while vipLV stays as it is.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime > Global.ServerTimeForSecond)
            {
                return vipLV;
            }
            return 0;
        }
    }

    static VipInfo vipInfo;
    public static void SetData(int curVipValue)
    {
        vipInfo = UnitySingleton<DataManager>.Instance.GetVipLevelByValue(curVipValue);
        vipLV = vipInfo != null ? vipInfo.Level : 0;
    }

    /// <summary>
    /// vip
    /// </summary>
    public static List<VipBuffInfo> GetVipBuff()
    {
        // Returns null when there is no VIP info or the VIP time has run out.
        if (vipInfo != null && VipRealLV > 0)
        {//vip
            return vipInfo.buffs;
        }
        return null;
    }

    /// <summary>
    /// vip
    /// </summary>
    public static int GetVipCountByIndex(int index)
    {
        if (vipInfo != null)
        {//vip
            return vipInfo.GetVipCountByIndex(index);
        }
        else
        {
            // With no vipInfo but active VIP time, counts come from the experience values of the
            // type-0 card.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime > Global.ServerTimeForSecond)
            {
                return UnitySingleton<DataManager>.Instance.GetCardInfoByType(0).GetExperVipCount(index);
            }
        }
        return 0;
    }

    /// <summary>
    /// vip
    /// </summary>
    public static void GetNextPrivilegeNum(VIPPrivilege privilege)
    {
        // Scans the VIP list in order for the first level whose count is higher than the current
        // one, and shows i+1 as that level. For example, index 2 is shown as level 3.
        int _count = GetVipCountByIndex((int)privilege);
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.xmlvip.VipList.Count; i++)
        {
            if (UnitySingleton<DataManager>.Instance.xmlvip.VipList[i].GetVipCountByIndex((int)privilege) > _count)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150831), i + 1, UnitySingleton<DataManager>.Instance.xmlvip.VipList[i].GetVipCountByIndex((int)privilege)), MessageDisposType.Recharge);
                return;
            }
        }
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150832, MessageDisposType.NULL);
    }

    public delegate void VoidHandler();
    static VoidHandler onClick;
    static int vip_cost;
    static int vip_num;
    static KeyType vip_KeyType;
    /// <summary>
    /// vip
    /// </summary>
    public static void BuyVipTip(VIPPrivilege privilege, int cost, int num, KeyType keyType, int strid = 0, VoidHandler handler = null)
    {
        // A count of zero means no purchases are left, so the tip for the next privilege is shown
        // instead.
        if (num == 0)
        {
            GetNextPrivilegeNum(privilege);
            return;
        }
        if (strid == 0)
            strid = 150830;

        onClick = handler;

        vip_cost = cost;
        vip_num = num;
        vip_KeyType = keyType;
        // The format arguments are cost, current level and count, in that order.
        string tip = string.Format(UnitySingleton<DataManager>.Instance.GetString(strid), cost, vipLV, num);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, tip, MessageDisposType.VipBuyTip, OnMessageEvent);
    }

    static void TryGoodsTip()
    {
        if (onClick != null)
        {
            onClick();
        }
    }

    static void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.VipBuyTip)
        {
            if (Event == EBtnType.OK)
            {
                // On OK, the stored cost goes to the coupon check, which calls TryGoodsTip and
                // through it the saved handler.
                UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(vip_cost, 160105, vip_KeyType, TryGoodsTip);
            }
        }
    }
}
