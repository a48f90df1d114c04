/*
 * Shows a panel in one of two modes picked by the static ShowId: the sweep section or the reward
 * section. ShowUI binds child widgets once through Init, fills both sections from the level config
 * for the static lv and from the player's count of item 200143, then activates the panel. When the
 * static IsRefrshUI is true, the next FixedUpdate clears it and redraws. _SendMsg checks the item
 * count and a daily entry cap before sending a sweep request, and Hide resets the mode to 0.
 */
using UnityEngine;

public class UIFKSweep : MonoBehaviour {
    bool bInit;

    GameObject objS;

    GameObject objA;

    UILabel labName;
    UILabel labState;
    Item_Good goodXH;
    UILabel labVaule;
    Item_Good[] goodList = new Item_Good[2];
    UILabel labVaule1;
    UILabel labVaule2;
    UILabel labNum;




    public static int ShowId = 0; //0--sweep,1--Award

    public static int lv = 0;
    int neednum = 2; //扫荡门票消耗道具数量


    public static bool IsRefrshUI = false;



    uint xhValue = 0; //消耗道具数量

    /// <summary>
    /// Runs its lookups only on the first call; later calls return at once. Each path must exist,
    /// since a missing child makes the chained .gameObject or GetComponent call throw.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        objS = this.transform.FindChild("obj_Sweep").gameObject;
        objA = this.transform.FindChild("obj_Award").gameObject;

        labName = this.transform.FindChild("Lab_name").GetComponent<UILabel>();

        labState = this.transform.FindChild("Lab_State").GetComponent<UILabel>();

        goodXH = objS.transform.FindChild("Item_XHGoods").GetComponent<Item_Good>();

        labVaule = goodXH.transform.FindChild("Lab_value").GetComponent<UILabel>();

        for (int i = 0; i < 2; i++)
        {
            goodList[i] = objA.transform.FindChild("GoodsList/Item_Goods"+(i+1)).GetComponent<Item_Good>();

        }

        labVaule1 = objA.transform.FindChild("Lab_value1").GetComponent<UILabel>();

        labVaule2 = objA.transform.FindChild("Lab_value2").GetComponent<UILabel>();

        labNum = objA.transform.FindChild("Lab_num").GetComponent<UILabel>();
    }



    public void ShowUI()
    {
        Init();

        objS.SetActive(ShowId == 0);
        objA.SetActive(ShowId == 1);

        if (ShowId == 0)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900322);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900325);
        }
        else if (ShowId == 1)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900323);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900324);

        }

        // A level of 0 is treated as level 1 before the config lookup.
        if (lv == 0)
            lv = 1;
        FlySkyOneInfo fsinfo = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSCurInfoByLv(lv);
        GoodsData gdXH = UnitySingleton<GoodsManager>.Instance.GetGoods(200143);//门钥匙
        goodXH.SetData(gdXH, 0, false);

        // Cached for _SendMsg, which therefore checks the count read at the last ShowUI call.
        xhValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(gdXH.GoodsName);

        // With 5 items owned this gives "5/2". The text has no format placeholders, so
        // string.Format returns it unchanged.
        labVaule.text = string.Format(xhValue + "/" + neednum, "");

        GoodsData gdHB = UnitySingleton<GoodsManager>.Instance.GetGoods(fsinfo.hbGoodId);
        GoodsData gdExp = UnitySingleton<GoodsManager>.Instance.GetGoods(fsinfo.expGoodId);

        goodList[0].SetData(gdHB, 0, false);
        goodList[1].SetData(gdExp, 0, false);

        labVaule1.text = Helper.GetNumShowString((ulong)fsinfo.hbValue);

        labVaule2.text = Helper.GetNumShowString(fsinfo.expValue);

        labNum.text = string.Format(xhValue + "/" + neednum, "");


        this.gameObject.SetActive(true);

    }

    public void _SendMsg()
    {
        // Needs at least neednum (2) of item 200143. Otherwise it shows the missing-item tip and a
        // system message, and sends nothing.
        if (xhValue < neednum)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(200143, 0);
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900326));
            return;
        }  

        // The daily cap is 2 plus the purchased count. With buycount_4202 at 1, a
        // day_entercount_room_4202 of 3 or more blocks the request and closes the panel.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("day_entercount_room_4202") >= (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("buycount_4202")+2))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900329));
            Hide();
            return;

        }

        MSGC2S_FUBEN_SAODANG msg = new MSGC2S_FUBEN_SAODANG();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

    }

    public void Hide()
    {
        // Resetting the mode means the next ShowUI opens the sweep section unless a caller sets
        // ShowId again.
        ShowId = 0;
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if(IsRefrshUI)
        {
            // The flag is cleared before the redraw, so one request gives one redraw.
            IsRefrshUI = false;
            ShowUI();
        }
    }

    
}
