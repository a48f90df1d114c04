/*
 * Shows one magic reward slot for a ShapePos. With data, it shows a title that depends on the type
 * and up to three reward goods. Without data, it shows a countdown tip that drops by one second at
 * a time. SetData runs Init first, which caches the child objects and the three Item_Good slots.
 * SetData also sets the countdown state in strTip, refreshTime and bStart, and FixedUpdate
 * rewrites the tip from it until the time drops below zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Magic : MonoBehaviour
{
    private Item_Good[] goods = new Item_Good[3];
    private bool bInit;
    private UILabel labName;
    private string strTip = string.Empty;
    private UILabel labTime;
    private GameObject objGoods;
    private GameObject objTip;

    private float updateTime = 1;
    private int refreshTime;
    private bool bStart;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labTime = transform.FindChild("objTip/LabTime").GetComponent<UILabel>();
        objGoods = transform.FindChild("GoodsList").gameObject;
        objTip = transform.FindChild("objTip").gameObject;
        for (int i = 0; i < 3; ++i)
        {
            goods[i] = transform.FindChild("GoodsList/Item_Goods" + i).GetComponent<Item_Good>();
        }
    }

    public void SetData(ShapePos info, int time = 0)
    {
        Init();
        if (info == null)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(150661);
            strTip = UnitySingleton<DataManager>.Instance.GetString(150716);
            labTime.text = string.Format(strTip, Helper.GetTimeShow(time));
            objGoods.SetActive(false);
            objTip.SetActive(true);
            refreshTime = time;
            bStart = true;
            return;
        }
        // Stops any countdown left from an earlier null call before the goods view is shown.
        bStart = false; 
        objGoods.SetActive(true);
        objTip.SetActive(false);
        // A type other than 2, 3 or 4 leaves labName with its previous text.
        switch (info.nType) 
        {  
            case 2:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(92219);
                break;
            case 3:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(92220);
                break;
            case 4:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(92221);
                break;
        }
        List<MagicGoods> magicInfo = UnitySingleton<DataManager>.Instance.GetMagicReward(info.nType);
        if (magicInfo == null)
        {
            return;
        }
        // Slots past the end of the reward list are shown empty, so a two-entry list fills slots 0
        // and 1 and empties slot 2. Entries past the third are not shown.
        for (int i = 0; i < 3; ++i)
        {
            if (i < magicInfo.Count)
            {
                goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(magicInfo[i].orgName));
            }
            else
            {
                goods[i].ShowEmpty();
            }
        }
    }

    void FixedUpdate()
    {
        if (bStart)
        {
            // updateTime counts frame time down from 1. Once it is under 0.01 it resets, and
            // refreshTime loses one. With time 3 the label goes 2, 1, 0 on the next three ticks,
            // and the fourth tick stops the countdown.
            updateTime -= Time.deltaTime;
            if (updateTime < 0.01f)
            {
                updateTime = 1;
                refreshTime--;
                if (refreshTime >= 0)
                {
                    labTime.text = string.Format(strTip, Helper.GetTimeShow(refreshTime));
                }
                else
                {
                    bStart = false;
                }
            }
        }
    }
}
