/*
 * Diamond recharge list window that rebuilds its items from the recharge config and reacts to
 * static flags set by other code. FixedUpdate polls those flags: wantShowRI opens the detail
 * panel, bRefreshUI rebuilds the list and bShowDianKa opens the card panel. Each flag is cleared
 * after use so it fires once. bWait with waitTime forms a one-second purchase lock that
 * UIRechargeDetail sets after sending a buy request and that this class counts down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 该类主要功能:钻石充值
/// </summary>
public class UIRecharge : MonoBehaviour {
    private bool bInit = false;
    /// <summary>
    /// A non-empty value is passed to the card panel on the next FixedUpdate and then reset to
    /// empty.
    /// </summary>
    public static string bShowDianKa = string.Empty;
    public static bool bRefreshUI = false;
    //等待发送充值消息的标志位
    public static bool bWait = false;
    
    //等待充值成功时间
    public static float waitTime = 1f;
    //刷新VIP状态，mono不会主动刷新,由别的强制调用
    public static bool bRefreshVIP = false;
    //是否开启红点显示
    public static bool HaveRedTip = false;


    private UIGrid grid;
    private GameObject itemGoods;
    private UIdianka objDianKa;


    /// <summary>
    /// 主界面显示flow
    /// </summary>
    public static void  CheckRed()
    {
        // Resets first, so the red tip stays off when there is no main player or the config key is
        // empty; otherwise it is on when the player's stored value for that key is 0.
        HaveRedTip = false;
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer != null && 
            UnitySingleton<DataManager>.Instance.rechargeConfig.showRedTip != string.Empty)
        {
            HaveRedTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.rechargeConfig.showRedTip) == 0;
        }
    }

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        itemGoods = transform.FindChild("Item_goods").gameObject;
        uiRD = transform.FindChild("UIShowRechargeGoods").GetComponent<UIRechargeDetail>();
        objDianKa = transform.FindChild("UIdianka").GetComponent<UIdianka>();
    }

    public static bool TryOpen()
    {
        // When function 2 is disabled, a system tip is shown and false is returned; otherwise a
        // switch request with 100 is sent and true is returned.
        if (!DataManager.AppConfig.FunctionCanUse(2))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
            return false;
        }

        UnitySingleton<NetManager>.Instance.RequestSwich(100);
        return true;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Init must run before uiRD and objDianKa are used below, since it assigns them.
        Init();
        uiRD.Hide();
        objDianKa.Hide();
        InitData();
        UnitySingleton<UIManager>.Instance.GoRechareBtn(false);
        RequestIOSSDKRechargeInfo();
        // Clears any purchase lock left over from an earlier visit.
        bWait = false;
        waitTime = 1;
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }


    private void RequestIOSSDKRechargeInfo()
    {
        if (BaseData.appSDKType == APPSDKType.TW_FishIOSSDK)
        {
            SDKManager.sdk.QuestRechargeInfo();
        }
    }

    private List<GameObject> showList = new List<GameObject>();

    private UIRechargeDetail uiRD;
    private void InitData()
    {
        List<RechargeInfo> rcl = UnitySingleton<DataManager>.Instance.rechargeConfig.GetRechargeList();
        // true表示显示红点
        bool bShowRedTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.rechargeConfig.showRedTip) == 0;
        // List items are pooled: new ones are instantiated only when the config has more entries
        // than showList, so 3 pooled items and 5 entries create two new ones. Existing items are
        // reused with new data.
        for (int i = 0; i < rcl.Count; i++)
        {
            if (i >= showList.Count)
            {
                var go = Instantiate(itemGoods);
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                showList.Add(go);
            }
            showList[i].GetComponent<Item_Recharge>().SetData(rcl[i],bShowRedTip);
        }
        // Lets the grid lay out newly added children.
        grid.repositionNow = true;
        rcl = null;
    }

    public static RechargeInfo wantShowRI = null;
    /// <summary>
    /// UI中按钮响应
    /// </summary>
    /// <param name="name">按钮名称</param>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_VIP":
                // The static is set before Open so it is in place when the recharge system window
                // opens.
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;
        }
    }
	void FixedUpdate () {
        if (bWait)
        {
            waitTime -= Time.deltaTime;
            // The lock lasts waitTime seconds, counted down in fixed steps.
            if (waitTime < 0)
            {
                bWait = false;
            }
        }
        if(wantShowRI!=null)
        {
            uiRD.Show(wantShowRI);
            wantShowRI = null;
        }
        // Requests that need cached widgets wait until Init has run, and they stay set until then.
        if(bRefreshUI && bInit)
        {
            InitData();
            bRefreshUI = false;
        }
        if(!string.IsNullOrEmpty(bShowDianKa) && bInit)
        {
            objDianKa.Show(bShowDianKa);
            bShowDianKa = string.Empty;
        }
	}
}
