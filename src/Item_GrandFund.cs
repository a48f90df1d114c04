/*
 * Shows one level-fund tier. SetData stores the tier level, whether the fund was bought and the
 * tier's total gem reward, and fills the description and tip texts. SetBtnState then works out the
 * remaining amount from what the data manager reports as already received at this level. If the
 * fund is not bought or the player is below the tier level, only the locked button shows;
 * otherwise the claim, top-up and claimed markers follow the received and remaining amounts.
 * TrySendGetMsg requests the reward for the stored level.
 */
using UnityEngine;

public class Item_GrandFund : MonoBehaviour
{
    UILabel labDesc;
    UILabel labTip;
    Item_Good item;

    GameObject objIsGet;
    GameObject btnGet;
    GameObject objCannotGet;
    GameObject objZJGet;

    bool bInit;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labDesc = transform.FindChild("Label_Des").GetComponent<UILabel>();
        labTip = transform.FindChild("Label_Des2").GetComponent<UILabel>();
        item = transform.FindChild("Item_Goods").GetComponent<Item_Good>();

        objIsGet = transform.FindChild("sprIsGet").gameObject;
        btnGet = transform.FindChild("btn_Get").gameObject;
        objCannotGet = transform.FindChild("btn_NoBuy").gameObject;
        objZJGet = transform.FindChild("btn_Replacement").gameObject;
    }

    int myLevel;
    bool isBuy;
    int TotalGem;
    public void SetData(GrandFund gf,bool bBuy)
    {
        InitComponent();
        myLevel = gf.level;
        isBuy = bBuy;

        TotalGem = gf.RewardGem;

        // A level of 0 or below gives the format string only the description argument; otherwise
        // the level comes first.
        if(gf.level <= 0)
        {
            labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(gf.DescID),gf.DescStr);
        }
        else
        {
            labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(gf.DescID),gf.level,gf.DescStr);
        }
        // A tip index of 0 or below leaves the tip empty.
        if(gf.TipIndex <= 0)
        {
            labTip.text = string.Empty;
        }
        else
        {
            labTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(gf.TipIndex), gf.TipStr);
        }
        SetBtnState();
    }
    public void SetBtnState()
    {
        int getedNum = UnitySingleton<DataManager>.Instance.GetGrandFundGetedGemNum(myLevel);
        int leftNum = TotalGem - getedNum;
        // When nothing is left, the goods icon shows the full total rather than 0, e.g. total 500
        // and received 500 show 500.
        if(leftNum == 0)
        {
            item.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_COUPONS)), TotalGem, false);
        }
        else
        {
            item.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_COUPONS)), leftNum, false);
        }
        if(isBuy == false || UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < myLevel)
        {
            objIsGet.SetActive(false);
            btnGet.SetActive(false);
            objCannotGet.SetActive(true);
            objZJGet.SetActive(false);
        }
        else
        {
            // Example: total 500 and received 200 leave 300, so the top-up button shows; received
            // 0 shows the claim button; received 500 shows the claimed marker.
            objIsGet.SetActive(leftNum <= 0);
            btnGet.SetActive(getedNum == 0);
            objCannotGet.SetActive(false);
            objZJGet.SetActive(getedNum > 0 && leftNum > 0);
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void TrySendGetMsg()
    {
        MSGC2S_MISC_REWARDLVFUND msg = new MSGC2S_MISC_REWARDLVFUND();
        msg.nLevel = myLevel;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
}
