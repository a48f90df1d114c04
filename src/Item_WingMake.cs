/*
 * Drives one slot in wing crafting, with its mode held in curType: 1 locked, 2 a material stack
 * with a have/need count, 3 a wing slot that accepts one of the wings listed in wingIndex.
 * isEnough reports whether the slot is satisfied. A locked slot reads as satisfied, a material
 * slot is satisfied when the player holds enough, and a wing slot once a wing is put in.
 * ShowNoGoods explains a shortfall, AutoPutIn fills a wing slot with the first match, and
 * GetWingID reports the placed wing only in wing mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_WingMake : MonoBehaviour
{
    UILabel labNeedName; //需要的道具
    UISprite sprIcon;   //图标
    UISprite sprQuan;   //边框
    GameObject objLock; //上锁
    GameObject btnPutOut;   //脱装备
    public bool isEnough = false;
    UILabel labNum; //数量显示

    int goodIndex = 0;  //道具的id
    public Goods gs = null; //放入的翅膀
    bool bInit = false;
    int curType = 0;
    int itemPos = 0;   //道具在左侧的位置
    string strWingTip = string.Empty;
    List<int> wingIndex = new List<int>();  //可放入的翅膀列表

    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    void InitComponent()
    {
        if (bInit) {return;}
        bInit = true;

        labNeedName = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        objLock = transform.FindChild("SprLock").gameObject;
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();

        btnPutOut = transform.FindChild("PutEquipOut").gameObject;
    }

    public void ShowLock()
    {
        InitComponent();

        // isEnough is set to true, so a locked slot reads as satisfied.
        curType = 1;
        isEnough = true;
        objLock.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = labNum.enabled = labNeedName.enabled = false;
        btnPutOut.SetActive(false);

        goodIndex = 0;
        gs = null;
        // With wingIndex null, AutoPutIn and the wing branch of ShowNoGoods do nothing for this
        // slot.
        wingIndex = null;
    }

    public void ShowWingInfo(int generation, List<int> wingList)
    {
        InitComponent();
        curType = 3;
        gs = null;
        goodIndex = 0;
        objLock.SetActive(false);
        wingIndex = wingList;
        labNum.enabled = false;
        btnPutOut.SetActive(false);
        // strWingTip is kept because ShowNoGoods later embeds it in the shortage message.
        strWingTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501717),generation);
        sprIcon.enabled = sprQuan.enabled = false;
        labNeedName.enabled = true;
        labNeedName.text = strWingTip;
        isEnough = false;
    }

    public void ShowNoGoods()
    {
        // goodIndex above 0 means material mode and shows the missing-item tip for that ID.
        // Otherwise the wing-list prompt is used. Nothing is shown once isEnough is true.
        if (!isEnough)
        {
            if (goodIndex > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(goodIndex, 0);
            }
            else if (wingIndex != null && wingIndex.Count > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(501731), strWingTip));
            }
        }
    }

    public void ShowGoodStuff(int StuffID,int stuffCount)
    {
        InitComponent();
        curType = 2;
        gs = null;
        objLock.SetActive(false);
        btnPutOut.SetActive(false);
        labNeedName.enabled = false;

        wingIndex = null;
        isEnough = false;
        goodIndex = StuffID;
        GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
        // If no item data exists for StuffID, the icon and count are not updated and isEnough
        // stays false.
        if (good != null)
        {
            labNum.enabled = true;
            sprIcon.enabled = sprQuan.enabled = true;
            uint uum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(StuffID);
            sprIcon.spriteName = good.IconName;
            Helper.SetGoodQualityName(sprQuan, good.Quality);
            // Example: holding 3 of 5 gives isEnough false and the label "[ff0000]3[-]/5", which
            // shows the held part in red through NGUI colour tags. Holding 5 gives "5/5".
            isEnough = uum >= stuffCount;
            if (uum < stuffCount)
            {
                labNum.text = "[ff0000]"+uum + "[-]/" + stuffCount;
            }
            else
            {
                labNum.text = uum + "/" + stuffCount;
            }
        }
    }

    public void PutOut()
    {
        InitComponent();
        gs = null;
        goodIndex = 0;
        labNum.enabled = false;
        btnPutOut.SetActive(false);
        sprIcon.enabled = sprQuan.enabled = false;
        labNeedName.enabled = true;
        isEnough = false;
        // Sets the shared static flag UIWingMake.bRefreshRatio after the slot changes. Showing
        // labNeedName again brings back the prompt text set by ShowWingInfo.
        UIWingMake.bRefreshRatio = true;
    }

    public void AutoPutIn()
    {
        // Material slots, which have goodIndex set, are skipped. Only a wing slot with a candidate
        // list is filled, using the first wing that GetWingMakeNeedW returns.
        if (goodIndex > 0) { return; }
        if (wingIndex != null && wingIndex.Count > 0)
        {
            List<Goods> wingG = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingMakeNeedW(wingIndex);

            if (wingG.Count > 0)
            {
                PutWingIn(wingG[0]);
            }
        }
    }

    public void PutWingIn(Goods good)
    {
        // gs and isEnough are set before the data lookup, so the slot counts as filled even when
        // no item data is found and the icon is left unchanged.
        if (good == null) { return; }
        gs = good;
        isEnough = true;
        btnPutOut.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = true;
        labNeedName.enabled = false;
        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (goodData == null)
        {
            return;
        }
        sprIcon.spriteName = goodData.IconName;
        Helper.SetGoodQualityName(sprQuan, goodData.Quality);
    }

    public uint GetWingID()
    {
        // Material and locked slots return 0 even if gs were set.
        if (curType == 3 && gs != null)
        {
            return gs.ID;
        }

        return 0;
    }

    void OnClick()
    {
        // In mode 2 the material's data tip is shown. In mode 3 the placed wing's tip is shown,
        // or, if no wing is placed, the picker opens with the wings from wingIndex and this slot's
        // itemPos.
        if (curType == 2 && goodIndex > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex));
        }

        if (curType == 3)
        {
            if (gs != null)
            {
                UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs);
            }
            else if (wingIndex != null)
            {
                UIWingSystem.ShowOperate(UIWingOpera.opType.WingMake_Material, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingMakeNeedW(wingIndex), itemPos);
            }
        }
    }
}
