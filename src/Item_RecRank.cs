/*
 * Shows one rank-band reward row for a recharge ranking (ctype 0) or a spend ranking (ctype 1). It
 * shows the band's rank range, five goods, and buttons that depend on the player's rank and claim
 * state. RefreshMyReward can run again later to update the buttons, but it does nothing before the
 * first SetData has found the widgets.
 */
using UnityEngine;

public class Item_RecRank : MonoBehaviour 
{
    private bool bInit = false;
    private UILabel labInfo;
    private GameObject objIsGet;
    private GameObject objRecharge;
    private GameObject objGet;
    private GameObject objGoMall;
    private bool isGet = false;
    private int mytype = 0;

    private int maxRank = 0;
    private int minRank = 0;

    Item_Good[] items = new Item_Good[5];

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labInfo = transform.FindChild("LabRechargeInfo").GetComponent<UILabel>();
        objIsGet = transform.FindChild("IsGet").gameObject;
        objRecharge = transform.FindChild("Btn_Recharge").gameObject;
        objGet = transform.FindChild("Btn_GetReward").gameObject;
        objGoMall = transform.FindChild("Btn_GoMall").gameObject;
        for (int i = 0; i < 5; i++)
        {
            items[i] = transform.FindChild("ItemRW_" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(MyRecRankActiveInfo ai, int ctype,int rank, int state)
    {
        InitComponent();

        // Any nonzero ctype uses text 502215, and 0 uses 503013.
        string str = ctype != 0 ? UnitySingleton<DataManager>.Instance.GetString(502215) :
                                UnitySingleton<DataManager>.Instance.GetString(503013);
        // A single-rank band uses 502223 with one number. A range, such as 4 to 10, uses 502224
        // with both ends.
        if(ai.nMinRank == ai.nMaxRank)
        {
            labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502223), str, ai.nMinRank);
        }
        else
        {
            labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502224),
                                        str, ai.nMinRank, ai.nMaxRank);
        }

        // Other ctype values hide both navigation buttons.
        objGoMall.SetActive(ctype == 1);
        objRecharge.SetActive(ctype == 0);

        mytype = ctype;

        objIsGet.SetActive(false);
        objGet.SetActive(false);

        // The bounds must be stored before RefreshMyReward below. Otherwise it would test the rank
        // against the previous band's range.
        minRank = ai.nMinRank;
        maxRank = ai.nMaxRank;

        // -1 skips the refresh, which leaves the navigation button showing. With a real rank,
        // RefreshMyReward hides it.
        if(rank != -1)
        {
            RefreshMyReward(rank, state);
        }

        for (int i = 0; i < 5; i++)
        {
            if (ai.goods[i].index == 0)
            {
                items[i].ShowEmpty();
            }
            else
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)ai.goods[i].index), ai.goods[i].count,false);
            }
        }

        gameObject.SetActive(true);
    }

    public void SendGetMsg()
    {
        // Neither message has a payload. A ctype other than 0 or 1 sends nothing.
        if(mytype == 0)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_RECHARGERANK_GETREWARD>();
        }

        if(mytype == 1)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_COSTRANK_GETREWARD>();
        }
    }

    public void RefreshMyReward(int myRank,int state)
    {
        if (!bInit)
            return;
        objRecharge.SetActive(false);
        objGoMall.SetActive(false);

        // Both bounds are inclusive. Example: band 4–10, rank 7, state 0 shows the claim button,
        // and state 1 shows the claimed marker. A rank outside the band hides both, and the
        // navigation buttons stay hidden too.
        if(minRank <= myRank && myRank <= maxRank)
        {
            objIsGet.SetActive(state == 1);
            objGet.SetActive(state == 0);
        }
        else
        {
            objIsGet.SetActive(false);
            objGet.SetActive(false);
        }
    }

    public void GoToMall()
    {
        UIManager.SetUIReOpenData(UI_ID_NAME.UIRecActives, UI_ID_NAME.UIMall);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
    }

    public void GoTorecharge()
    {
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE;
        UIManager.SetUIReOpenData(UI_ID_NAME.UIRecActives, UI_ID_NAME.UIRechargeSystem);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
