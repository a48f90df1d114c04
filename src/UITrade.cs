/*
 * Top-level trade window. It shows the group list when GetMainTradeID returns 0 and the UIMyTrade
 * panel otherwise, hiding whichever is not used. Other code sets the static disType to ask for
 * this choice to be rebuilt.
 */
using UnityEngine;
using System.Text;

public class UITrade : UIWindow 
{
    public static int disType = 0;

    UITradeList uiTradeList;
    UIMyTrade uiMyTrade;

    /// <summary>
    /// Shows a tip and returns false while the player is in a cross-server battlefield.
    /// </summary>
    public static bool TryOpen()
    {
        if (SceneManager.NowInCrossBattlefield)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170039));
        }
        return (!SceneManager.NowInCrossBattlefield);
    }

    bool bInit = false;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        uiTradeList = transform.FindChild("UITradeList").GetComponent<UITradeList>();
        uiMyTrade = transform.FindChild("UITradeManage").GetComponent<UIMyTrade>();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        ReDoUI();
    }

    void ReDoUI()
    {
        if (UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
        {
            uiTradeList.ShowThis();
            uiMyTrade.Hide();
        }
        else
        {
            uiMyTrade.Show();
            uiTradeList.Hide();
        }
    }


    void FixedUpdate()
    {
        // Any positive disType calls _Dispose, but only value 1 does anything. The value is reset
        // to 0 after either.
        if (disType > 0)
        {
            _Dispose();
            disType = 0;
        }
    }
    void _Dispose()
    {
        switch (disType)
        {
            case 1:
                ReDoUI();
                break;
        }
    }

    public override void Hide()
    {
        // InitComponent is called here too so that Hide works even if Show never ran.
        InitComponent();
        uiMyTrade.Hide();
        uiTradeList.Hide();
        base.Hide();
    }
}
