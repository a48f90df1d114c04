/*
 * Fills one mall shop row from a MallGoods record and then runs its own sale countdown. SetData
 * looks up the goods definition, writes the name, price, limit, flag, VIP and timer labels on
 * named child objects, and arms the timer. FixedUpdate then ticks the stored time down and, when
 * it runs out, asks the open UIMall to update its goods list with this row's check code.
 */
using System;
using UnityEngine;

public class Item_MallGoods : MonoBehaviour
{
    /// <summary>
    /// Kept so the countdown can pass its dwCheckCode to UIMall when time runs out.
    /// </summary>
    public MallGoods curGoods;

    private float limitTime;
    /// <summary>
    /// FixedUpdate does nothing while this is false.
    /// </summary>
    private Boolean countDown;

    public void SetData(MallGoods goods,float time)
    {
        curGoods = goods;

        GoodsData goodData = GoodsManager.Instance.GetGoods((int)goods.lIdx);
        // Returns before the row is activated, so a goods index with no definition leaves the
        // row's visibility unchanged.
        if (goodData == null)
            return;

        transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(goodData, goods.nCount,goods.lType == 5);
        transform.FindChild("LabName").GetComponent<UILabel>().text = goodData.GetName();
        transform.FindChild("LabPrice").GetComponent<UILabel>().text = goods.dwOrigPrice.ToString();
        transform.FindChild("SprCurrency").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(goods.lPriceType);

        gameObject.SetActive(true);

        //现价
        if (goods.dwOrigPrice == goods.dwNowPrice)
        {
            // With no discount only the original price stays visible.
            transform.FindChild("LabPrice_Now").gameObject.SetActive(false);
            transform.FindChild("LabPrice_font").gameObject.SetActive(false);
            transform.FindChild("LabPrice_font_Now").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("LabPrice_Now").gameObject.SetActive(true);
            transform.FindChild("LabPrice_Now").GetComponent<UILabel>().text = goods.dwNowPrice.ToString();
            transform.FindChild("LabPrice_font").gameObject.SetActive(true);
            transform.FindChild("LabPrice_font_Now").gameObject.SetActive(true);
        }

        // Visible only for a limit type above zero; the text uses string 100133 for type 1 and
        // 530028 for any other type.
        transform.FindChild("LabLastNum").gameObject.SetActive(goods.dwLimitType > 0);
        if (goods.dwAmountLimit >= 0)
        {
            if (goods.dwLimitType == 1)
            {
                transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(100133), goods.dwAmountLimit);
            }
            else
            {
                transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(530028), goods.dwAmountLimit);
            }
        }
       
        // Reset to size 22 and hidden on every call, so a reused row drops the previous flag
        // unless a case below turns it on. A limit of zero wins over the discount and lFlag cases.
        UILabel flag = transform.FindChild("LabFlag").GetComponent<UILabel>();
        flag.fontSize = 22;
        flag.gameObject.SetActive(false);
        if (goods.dwAmountLimit == 0)
        {
            flag.gameObject.SetActive(true);
            flag.text = DataManager.Instance.GetString(500158);
        }
        else if (goods.dwAmountLimit != 0)
        {
            if (goods.dwOrigPrice != goods.dwNowPrice)
            {
                // Current price as a truncated percentage of the original: now 80, original 100
                // gives lv 80.
                int lv = (int)((goods.dwNowPrice / (float)goods.dwOrigPrice) * 100.00f);

                flag.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(AppLocalization.Localization))
                {
                    // For localization "3" or "8" the flag shows the amount taken off at size 18,
                    // here 100 - 80 = 20. Every other setting, including an empty one, shows lv /
                    // 10, here 8.
                    if (AppLocalization.Localization == "3" || AppLocalization.Localization == "8")
                    {
                        flag.fontSize = 18;
                        flag.text = string.Format(DataManager.Instance.GetString(500208), 100 - lv);
                    }
                    else
                    {                        
                        flag.text = string.Format(DataManager.Instance.GetString(500156), (float)lv / 10);
                    }
                }
                else
                {                
                    flag.text = string.Format(DataManager.Instance.GetString(500156), (float)lv / 10);
                }

            }
            else if (goods.lFlag > 0)
            {
                flag.gameObject.SetActive(true);
                switch (goods.lFlag)
                {
                    case (int)MallGoods.Flag.SUPPLYING:
                        flag.text = DataManager.Instance.GetString(500157);
                        break;
                }
            }            
        }
        

        transform.FindChild("LabVip").gameObject.SetActive(goods.dwVipLimit > 0);

        if (goods.dwVipLimit > 0)
        {
            transform.FindChild("LabVip").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(150281), goods.dwVipLimit);

            // Green when the player's real VIP level meets the requirement, red otherwise.
            transform.FindChild("LabVip").GetComponent<UILabel>().color = goods.dwVipLimit <= MyVip.VipRealLV ? Color.green : Color.red;
        }


        // A limit of 3600 with time 600 starts the countdown at 3000. A result of zero or less
        // hides the timer and leaves countDown off.
        limitTime = goods.dwTimeLimit;
        limitTime -= time;

        if (limitTime > 0)
        {
            countDown = true;
            transform.FindChild("LabTime").gameObject.SetActive(true);
            transform.FindChild("LabTime").GetComponent<UILabel>().text = MySingleton<Helper>.Instance.SetLastTimeShow((int)limitTime,(int)Helper.TimerMode.BY_DAY);
        }
        else
        {
            countDown = false;
            transform.FindChild("LabTime").gameObject.SetActive(false);
        }
    }

    private int index;
    void FixedUpdate()
    {
        if (countDown)
        {
            index++;

            // At Unity's default fixed timestep of 0.02 s, 50 steps make one second.
            if (index == 50)
            {
                index = 0;
                limitTime--;

                if (limitTime > 0)
                {
                    transform.FindChild("LabTime").GetComponent<UILabel>().text = MySingleton<Helper>.Instance.SetLastTimeShow((int)limitTime, (int)Helper.TimerMode.BY_DAY);    
                }
                else
                {
                    countDown = false;
                    // Only when the UIMall window can be found is it asked to update its list.
                    if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMall) != null)
                    {
                        UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMall).GetComponent<UIMall>().UpdateGoodsList(curGoods.dwCheckCode, 0, true);
                    }
                }
            }
        }
    }
}
