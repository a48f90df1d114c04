/*
 * A window that lists the configured maps. Show rebuilds one cloned entry per map record and
 * selects the first. Selecting a map, at start or when an entry writes Click_MapID, updates the
 * check marks, whether the player's level allows entry, the script ID and up to three reward
 * slots. SendCX sends a teleport request with that script ID and then blocks further sends for
 * about two seconds, while FixedUpdate polls the click field and runs this cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActiveUnchar : UIWindow
{
    /// <summary>
    /// Written by entry clicks and used up by FixedUpdate. 0 means no click is pending.
    /// </summary>
    public static uint Click_MapID;

    bool canEnter = false;

    uint curShowMJID = 0;
    int curMJSID = 0;

    /// <summary>
    /// Three fixed reward slots, found by the names Item_Goods1 to Item_Goods3.
    /// </summary>
    Item_Good[] itemG = new Item_Good[3];

    List<Item_ActiveUnChar> items = new List<Item_ActiveUnChar>();

    bool bInit = false;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < 3; ++i)
        {
            itemG[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

    public override void Show()
    {
        base.Show();
        InitComponent();

        // Each Show resets the send cooldown, so sending is allowed again at once.
        ClickTime = 2f;

        bCanClick = true;

        SetUIData();
    }

    /// <summary>
    /// Clones the template once per configured map; clones from a previous call are destroyed
    /// and removed from items first.
    /// </summary>
    void SetUIData()
    {
        for (int i = 0; i < items.Count; i++)
        {
            GameObject.Destroy(items[i].gameObject);
        }
        items.Clear();
        // The template child stays in place. Clones are parented beside it and reset to unit
        // scale.
        GameObject objChaos = transform.FindChild("Item_Unchared").gameObject;
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.miscConfig.mjInfos.Count; i++)
        {
            Item_ActiveUnChar char2 = GameObject.Instantiate(objChaos).GetComponent<Item_ActiveUnChar>();
            items.Add(char2);
            char2.transform.parent = objChaos.transform.parent;
            char2.transform.localScale = Vector3.one;
            char2.SetData(UnitySingleton<DataManager>.Instance.miscConfig.mjInfos[i]);
        }

        // With no map records nothing is selected, and the reward slots keep whatever they showed
        // before.
        if (UnitySingleton<DataManager>.Instance.miscConfig.mjInfos.Count > 0)
        {
            ShowMJInfo(UnitySingleton<DataManager>.Instance.miscConfig.mjInfos[0].mapID);
        }
    }

    void ShowMJInfo(uint mjID)
    {
        // The check marks and curShowMJID change even when GetMijingInfo finds no record. In that
        // case canEnter, the script ID and the rewards keep the previous map's values.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetCheck(mjID);
        }

        curShowMJID = mjID;

        MiJingInfo minfo = UnitySingleton<DataManager>.Instance.GetMijingInfo(mjID);
        if (minfo != null)
        {
            canEnter = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= minfo.EnterLv;
            curMJSID = minfo.scriptID;
            for (int i = 0; i < 3; ++i)
            {
                // Maps with fewer than three main rewards empty the remaining slots: two rewards
                // fill slots 0 and 1 and clear slot 2.
                if (i < minfo.mainG.Count)
                {
                    SPPK_GOODS sp = minfo.mainG[i];
                    itemG[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(sp.Index), sp.num);
                }
                else
                {
                    itemG[i].ShowEmpty();
                }
            }
        }
    }
    public void SendCX()
    {
        // The level check comes before the cooldown. A player below the level gets string 150219,
        // and a repeat within the cooldown gets string 100119.
        if (canEnter)
        {
            if (!bCanClick)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100119));
            }
            else
            {
                // The flag is cleared before sending, so the cooldown starts whatever the network
                // does next.
                bCanClick = false;
                MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
                msg.type = curMJSID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150219));
        }
    }

    float ClickTime = 2f;
    bool bCanClick = true;

    void FixedUpdate()
    {
        if (Click_MapID > 0)//点击
        {
            // A click on the map already shown is used up without redrawing.
            if (curShowMJID != Click_MapID)
            {
                ShowMJInfo(Click_MapID);
            }
            Click_MapID = 0;
        }

        if (!bCanClick)
        {
            // The cooldown counts down by the fixed step. Two seconds at a 0.02 s step takes about
            // 100 fixed updates.
            ClickTime -= Time.fixedDeltaTime;
            if (ClickTime <= 0.01f)
            {
                ClickTime = 2f;
                bCanClick = true;
            }
        }
    }
}
