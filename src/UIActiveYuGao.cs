/*
 * Window listing up to six activities worth a reminder: Show binds the six slots, rebuilds the
 * list with CheckShow and pushes it into the slots with SetData. Three public static fields act as
 * mailboxes polled each FixedUpdate: bRefresh rebuilds the list, CloseMe hides the window, and a
 * non-empty isDeathStr is handed to every slot.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIActiveYuGao : UIWindow
{
    const int MaxItemNum = 6;

    private bool bInit;
    Item_ActiveYuGao[] items = new Item_ActiveYuGao[MaxItemNum];

    private List<ActiveInfo> showList = new List<ActiveInfo>();

    public UIActiveYuGao()
    {
    }

    public static bool bRefresh = false;
    public static bool CloseMe = false;

    public override void Show()
    {
        base.Show();
        InitComponent();
        CheckShow();
        SetData();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        for (int i = 0; i < MaxItemNum; ++i)
            items[i] = transform.FindChild("Grid/Item_activeYuGao" + (i + 1).ToString()).GetComponent<Item_ActiveYuGao>();
    }

    void SetData()
    {
        for (int i = 0; i < MaxItemNum; ++i)
        {
            if (i < showList.Count)
                items[i].SetData(showList[i]);
            else
                items[i].Hide();
        }
    }

    void CheckShow()
    {
        InitComponent();
        int count = UnitySingleton<ActiveManager>.GetInstance().actives.Count;
        int myLevel = UnitySingleton<PlayerManager>.GetInstance().MainPlayer.byLevel;
        showList.Clear();
        for (int i = 0; i < count; ++i)
        {
            ActiveInfo tmpActive = UnitySingleton<ActiveManager>.GetInstance().actives[i];
            // An activity is kept only if its app function is enabled, the player meets
            // LevelLimit, its state is 3 or 4 and NeedTips is 1; entries past the sixth are never
            // shown.
            if (tmpActive.AppFID > 0 && !DataManager.AppConfig.FunctionCanUse(tmpActive.AppFID))
                continue;
            if (myLevel < tmpActive.LevelLimit) continue;
            if (tmpActive.ActiveState == 3 || tmpActive.ActiveState == 4)
            {
                if (tmpActive.NeedTips == 1)
                    showList.Add(UnitySingleton<ActiveManager>.GetInstance().actives[i]);
            }
        }
    }

    void CheckItemDeath()
    {
        if(!string.IsNullOrEmpty(isDeathStr))
        {
            for(int i=0; i<items.Length; ++i)
            {
                items[i].SetActiveEnd(isDeathStr);
            }
            // Clearing it makes each value reach the slots only once.
            isDeathStr = string.Empty;
        }
    }

    public static string isDeathStr = string.Empty;

    void FixedUpdate()
    {
        if (bRefresh)
        {
            CheckShow();
            SetData();
            bRefresh = false;
        }
        if(CloseMe)
        {
            CloseMe = false;
            Hide();
        }
        CheckItemDeath();
    }
}
