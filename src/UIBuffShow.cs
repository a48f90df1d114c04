/*
 * Shows the player's buffs in a scrolling list. UIBuffShow keeps a static list built from the
 * server reply, keeping only buffs with config data, and adds local VIP and flying-pet buffs. It
 * sorts the list by begintime and sets up_data, and Update then resizes the wrap. OnInitializeItem
 * maps wrap indices onto the list in reverse and hands each entry to an Item_BuffShow row. Each
 * row counts down its remaining seconds itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Item_BuffShow : MonoBehaviour
{
    UISprite sprIcon;
    UILabel labTime;
    UILabel labDesc;
    UILabel labName;
    bool bInit = false;

    /// <summary>
    /// Remaining seconds shown by this row; the countdown stops at zero or below.
    /// </summary>
    int lastTime = 0;
    uint begintime = 0;
    float time = 0;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        labDesc = transform.FindChild("labDesc").GetComponent<UILabel>();
        labName = transform.FindChild("labName").GetComponent<UILabel>();
    }
    public void Hide()
    {
        time = 0;
        lastTime = 0;
        gameObject.SetActive(false);
    }
    public void SetData(BuffInfoMsg bInfo) 
    {
        InitComponent();
        // GetBuffData is used without a null check; a null level hides the row.
        BuffLevel BL =UnitySingleton<DataManager>.Instance.GetBuffData((int)bInfo.id).GetLevel(bInfo.Level);
        time = 0;
        lastTime = 0;
        if(BL!=null)
        {
            if (BL.VipBuff == 1)
            {
                // VIP buffs count down to the player's VIP expiry instead of using the message
                // times.
                lastTime = (int)(UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime - Global.ServerTimeForSecond);
            }
            else
            {
                // For the flying-pet buff, begintime is the server time when the list was built,
                // so this is the time left from then.
                lastTime = (int)(bInfo.lastTime - bInfo.begintime);
            }
            
            gameObject.SetActive(true);
            sprIcon.spriteName = BL.IconName;
            if (!string.IsNullOrEmpty(BL.OverlayPara) && bInfo.OverLayIndex >= 0)
            {
                // Splits on the full-width comma. If OverLayIndex is past the end, labDesc keeps
                // whatever text this recycled row had before.
                string[] layArr = BL.OverlayPara.Split('，');
                if (layArr != null && layArr.Length > bInfo.OverLayIndex)
                {
                    labDesc.text = UnitySingleton<DataManager>.Instance.GetStringFormat(BL.DescriptionID, layArr[bInfo.OverLayIndex]);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(BL.DescPara))
                {
                    labDesc.text = UnitySingleton<DataManager>.Instance.GetString(BL.DescriptionID);
                }
                else
                {
                    labDesc.text = UnitySingleton<DataManager>.Instance.GetStringFormat(BL.DescriptionID, BL.DescPara);
                }
            }
            labName.text = UnitySingleton<DataManager>.Instance.GetString(BL.NameID);
            labTime.text = Helper.TimeToString(lastTime);

        }
        else
        {
            Hide();
        }
        
    }

    void UpdateTime()
    {
        labTime.text = Helper.TimeToString(lastTime);
    }

    void Update()
    {
        if (lastTime <= 0)
            return;
        // Ticks about once per second; resetting time to 0 drops any fraction over one second.
        if (time >= 1)
        {
            time = 0;
            lastTime -= 1;
            UpdateTime();
        }
        time += Time.deltaTime;
    }
}

public class UIBuffShow : MonoBehaviour {
    private UIMyWrapContent uiWrap;
    private UIMyPanel uiP;
    private bool bInit = false;
    private Item_BuffShow item;

    /// <summary>
    /// Static, so the list and flag outlive the panel; SetData fills them even while the panel is
    /// hidden.
    /// </summary>
    private static List<BuffInfoMsg> buff_list = new List<BuffInfoMsg>();
    private static bool up_data = false;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        uiWrap = transform.FindChild("List/Wrap").GetComponent<UIMyWrapContent>();
        uiP = UIMyPanel.Create(transform.FindChild("List").GetComponent<UIPanel>());
         
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    public void Show() 
    {
        gameObject.SetActive(true);

        InitComponent();
        // The list arrives later through SetData, and Update then refreshes the wrap.
        SendRequestBuff();
        uiP.ResetPosition();
    }
    //请求服务器发送buff列表
    public static void SendRequestBuff()
    {
        MSGC2S_BUFFSHOW msg = new MSGC2S_BUFFSHOW();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public static int BuffCount
    {
        get
        {
            return buff_list.Count;
        }
    }

    //收到CS发来buff列表设置数据
    public static void SetData(MSGS2C_BUFFSHOW buffMsg)
    {
        // Rebuilds the list from scratch on each reply. Only buffs with config data are kept
        // before the local VIP and pet buffs are added.
        buff_list.Clear();
        for (int i = 0; i < buffMsg.num; i++)
        {
            BuffData bD = UnitySingleton<DataManager>.Instance.GetBuffData((int)buffMsg.buffdatas[i].id);
            if (bD != null) //server发来的buff是否错误
            {
                buff_list.Add(buffMsg.buffdatas[i]);
            }
        }
        AddVipBuff();
        AddSpriteBuff();

        buff_list.Sort(SortBuff);
        up_data = true;
        UITopLeft_New.up_buffcount = true; 
    }

    /// <summary>
    /// A buff matches only when both its id and its level are equal.
    /// </summary>
    public static bool CheckPlayerHaveBuffByID(int buffID, int bufflv)
    {
        for (int i = 0; i < buff_list.Count; ++i)
        {
            if (buff_list[i].id == buffID && buff_list[i].Level == bufflv)
            {
                return true;
            }
        }
        return false;
    }

    //加载vip buff
    static void AddVipBuff()
    {
        List<VipBuffInfo> list = MyVip.GetVipBuff();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                BuffInfoMsg msg = new BuffInfoMsg();
                // A begintime of 0 sorts VIP buffs after any entry with a later begintime.
                msg.begintime = 0;
                msg.id = list[i].ID;
                msg.Level = list[i].Level;
                buff_list.Add(msg);
            }
        }
    }
    //加载飞宠BUFF
    static void AddSpriteBuff()
    {
        // A pet buff is added only when the equipped fly item is effective and its goods data has
        // a nonzero EquipBuffID.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        Goods g = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_FLY);
        if (g != null && g.GoodsIsEffective)
        {
            GoodsData gD = UnitySingleton<GoodsManager>.Instance.GetGoods(g.OrgName);
            if (gD == null)
            {
                return;
            }
            if (gD.EquipBuffID == 0)
            {
                return;
            }
            BuffInfoMsg msg = new BuffInfoMsg();
            msg.begintime = Global.ServerTimeForSecond;
            msg.lastTime = g.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            msg.Level = 1;
            msg.id = (uint)gD.EquipBuffID;
            buff_list.Add(msg);
        }
    }

    //排序方法
    static int SortBuff(BuffInfoMsg bIA, BuffInfoMsg bIB)
    {
        // Descending by begintime; equal entries compare as 0.
        return bIB.begintime.CompareTo(bIA.begintime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string btnName) 
    {
        switch (btnName)
        {
            case "CloseBuffShow":
                Hide();
                break;
        }
    }

    //实例化一个Item给wrap
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int count = buff_list.Count;
        int index = -realIndex;
        // realIndex runs from minus (count minus 1) up to 0. With count 5, realIndex 0 gives index
        // 4 and realIndex -4 gives index 0.
        index = count - 1 - index;
        item = null;
        item = go.GetComponent<Item_BuffShow>();
        if (index >= 0 && index < count)
        {
            item.SetData(buff_list[index]);
        }
        else
        {
            item.Hide();
        }
    }

    void Update()
    { 
        if (up_data)
        {
            up_data = false;
            // The panel hides when the list is empty, but the wrap is still updated.
            if (BuffCount <= 0)
            {
                Hide();
            }
            InitComponent();
            int count = buff_list.Count;
            uiWrap.minIndex = -(count - 1);
            uiWrap.MyUpdate();
        }
    }
}
