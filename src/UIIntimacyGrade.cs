using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Intimacy window for one friend: the current intimacy value, its grade and the way to the next
/// one, and gift buttons for the flowers in the bag. GetIntimacy asks the server for the value;
/// the reply (NetManager's OnIntimacy, through UpdateInfo) opens the window, and later updates
/// (after a gift) refresh it on the next FixedUpdate.
/// </summary>
public class UIIntimacyGrade : UIWindow
{
    /// <summary>
    /// Gifts sent from this client whose intimacy tip has not come back yet.
    /// </summary>
    public static int numberSent = 0;

    const int GiftSlots = 4;

    static uint friendID = 0;
    static int intimacyValue = 0;
    static bool bWaitOpen = false;
    static bool bRefresh = false;

    UILabel labValue;
    UILabel labGrade;
    UILabel labNext;
    UISprite sprIcon;
    UISlider sliValue;
    IntimacyGiftButton[] gifts = new IntimacyGiftButton[GiftSlots];

    /// <summary>
    /// Asks the server for the intimacy with this friend; the window opens when the value arrives.
    /// </summary>
    public static void GetIntimacy(uint pid)
    {
        friendID = pid;
        bWaitOpen = true;
        MSGC2S_NRELATION_INTIMACY msg = new MSGC2S_NRELATION_INTIMACY();
        msg.nID = pid;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>
    /// A new intimacy value for the friend shown: opens the window if it was asked for, otherwise
    /// refreshes it if it is open.
    /// </summary>
    public static void UpdateInfo(int value)
    {
        intimacyValue = value;
        if (bWaitOpen)
        {
            bWaitOpen = false;
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIIntimacyGrade))
                bRefresh = true;
            else
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIIntimacyGrade);
        }
        else
        {
            bRefresh = true;
        }
    }

    public override void InitUI()
    {
        base.InitUI();
        labValue = transform.FindChild("Lab_Value").GetComponent<UILabel>();
        labGrade = transform.FindChild("Lab_Grade").GetComponent<UILabel>();
        labNext = transform.FindChild("Lab_Next").GetComponent<UILabel>();
        sprIcon = transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        sliValue = transform.FindChild("Slider_Value").GetComponent<UISlider>();
        for (int i = 0; i < GiftSlots; i++)
        {
            gifts[i] = transform.FindChild("Gifts/Item_Gift" + (i + 1)).GetComponent<IntimacyGiftButton>();
        }
    }

    public override void Show()
    {
        base.Show();
        bRefresh = false;
        ShowInfo();
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            ShowInfo();
        }
    }

    void ShowInfo()
    {
        List<IntimacyInfo> all = UnitySingleton<DataManager>.Instance.GetAllIntimacyInfo();
        if (all != null && all.Count > 0)
        {
            IntimacyInfo current;
            IntimacyInfo next;
            UnitySingleton<DataManager>.Instance.GetIntimacy(intimacyValue, out current, out next);
            labGrade.text = UnitySingleton<DataManager>.Instance.GetString(current.descId);
            sprIcon.spriteName = current.iconName;
            if (next != null)
            {
                labValue.text = intimacyValue + "/" + next.minPoint;
                labNext.text = UnitySingleton<DataManager>.Instance.GetString(next.descId);
                // The bar fills across the current grade's span, from its MinPoint to the next one's.
                int span = next.minPoint - current.minPoint;
                sliValue.value = span > 0 ? Mathf.Clamp01((float)(intimacyValue - current.minPoint) / span) : 1f;
            }
            else
            {
                labValue.text = intimacyValue.ToString();
                labNext.text = string.Empty;
                sliValue.value = 1f;
            }
        }
        else
        {
            labValue.text = intimacyValue.ToString();
        }
        ShowGifts();
    }

    /// <summary>
    /// One button per kind of gift flower in the bag, in bag order; spare buttons are hidden.
    /// </summary>
    void ShowGifts()
    {
        List<int> flowers = new List<int>();
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player != null)
        {
            for (int i = 0; i < player.PackegGoods.Count && flowers.Count < GiftSlots; i++)
            {
                if (player.PackegGoods[i] == null)
                    continue;
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(player.PackegGoods[i].OrgName);
                if (gd == null || flowers.Contains(gd.GoodIndex))
                    continue;
                if (UnitySingleton<DataManager>.Instance.Gift(gd.GoodIndex) != null)
                    flowers.Add(gd.GoodIndex);
            }
        }
        for (int i = 0; i < GiftSlots; i++)
        {
            if (i < flowers.Count)
            {
                gifts[i].gameObject.SetActive(true);
                gifts[i].SetData(friendID, flowers[i], UnitySingleton<DataManager>.Instance.Gift(flowers[i]).addValue);
            }
            else
            {
                gifts[i].gameObject.SetActive(false);
            }
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }
}
