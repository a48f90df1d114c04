/*
 * Shows one day of a monthly-card reward. SetData stores the day, writes the description (with a
 * separate text for day 0) and the coupon amount. _SetBtnState then picks the markers from the
 * reward state that the shared month-card message reports for that day. Refresh re-reads that
 * state without redrawing the rest, and SendGet sends a claim request that carries no day value.
 */
using UnityEngine;

public class Item_MonthRecharge : MonoBehaviour
{
    bool bInit;
    UILabel labDesc;
    GameObject objIsGet;
    GameObject objIsNotGet;
    GameObject objNoBuy;
    GameObject btnGet;
    Item_Good items = new Item_Good();
    int curDay;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labDesc = transform.FindChild("Label_Des").GetComponent<UILabel>();
        objIsGet = transform.FindChild("sprIsGet").gameObject;
        objIsNotGet = transform.FindChild("ObjIsNotGet").gameObject;
        objNoBuy = transform.FindChild("btn_NoBuy").gameObject;
        btnGet = transform.FindChild("btn_Get").gameObject;
        items = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    }

    public void SetData(MonthCardReward mcr)
    {
        InitComponent();

        curDay = mcr.day;

        this.gameObject.SetActive(true);

        if(curDay == 0)
        {
            labDesc.text = UnitySingleton<DataManager>.Instance.GetString(503007);
        }
        else
        {
            labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(503008), curDay);
        }
        items.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_COUPONS)), mcr.Coupon, false);
        _SetBtnState();
    }
    void _SetBtnState()
    {
        // Mapping used here: 1 is claimed, 2 is claimable, 4 shows the not-claimed marker, and 0
        // or 3 show the not-bought button; any other value hides all four.
        int rewMark = UIRechargeSyetem.monthCardMsg.GetRewardState(curDay);
        objIsGet.SetActive(rewMark == 1);
        objIsNotGet.SetActive(rewMark == 4);
        objNoBuy.SetActive(rewMark == 0 || rewMark == 3);
        btnGet.SetActive(rewMark == 2);
    }
    public void Refresh()
    {
        _SetBtnState();
    }
    public void SendGet()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_REWARDMCARD>();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
