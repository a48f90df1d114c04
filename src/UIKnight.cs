/*
 * Shows the knight rank panel. It has a wrapped scroll list of knightInfoList rows placed around
 * the player's KnightID, and a requirements block for the next rank, KnightID + 1, covering fight
 * power, material and a red badge. ShowNextKnight records in ErrorType which requirement fails,
 * and TryToSendUp uses that value to either send activation or show a matching tip. CheckRed
 * repeats the same checks statically to set HaveRedTip without needing the panel. Setting bUpdate
 * makes FixedUpdate rebuild the list and the requirements once. Show must run first, because it
 * binds the children and loads dataList.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKnight : MonoBehaviour
{

    private bool bInit = false;
    static public bool HaveRedTip = false;
    /// <summary>
    /// HaveRedTip is cleared first. It becomes true only when function 33 is usable, a next rank
    /// exists, power meets NeedFightPower, and, when Stuffid is above 0, the owned count reaches
    /// StuffCount.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false))
        {
            return;
        }
        int KID = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
        KnightInfo info = UnitySingleton<DataManager>.Instance.GetKnightInfo(KID + 1);
        if (info == null)
        {
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue < info.NeedFightPower)
        {
            return;
        }
        if (info.Stuffid > 0)
        {
            uint ownValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.Stuffid);
            if (ownValue < info.StuffCount)
            {
                return;
            }
        }
        HaveRedTip = true;
    }
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panel = transform.FindChild("Panel").GetComponent<UIPanel>();
        view = transform.FindChild("Panel").GetComponent<UIScrollView>();
        uiWrap = transform.FindChild("Panel/Wrap").GetComponent<UIMyWrapContent>();
        labFP = transform.FindChild("Lab_FP").GetComponent<UILabel>();
        itemG = transform.FindChild("Item_GoodLP").GetComponent<Item_Good>();
        objRed = transform.FindChild("Btn_GoUp/Red").gameObject;
        labItem = transform.FindChild("labItem").GetComponent<UILabel>();
        btnBQ = transform.FindChild("Btn_GoBianQ").gameObject;
        btnUp = transform.FindChild("Btn_GoUp").gameObject;
        for (int ii = 0; ii < 4; ii++)
        {
            // The four pooled rows are named Item_Knight0 to Item_Knight3. OnInitializeItem finds
            // the right row again by parsing that numeric suffix.
            itemList[ii] = transform.FindChild("Panel/Wrap/Item_Knight" + ii.ToString()).GetComponent<Item_Knight>();
        }
        uiWrap.InitThis();
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Knight") == true)
        {
            int itemID = 0;
            // If the suffix does not parse, TryParse leaves itemID at 0.
            int.TryParse(go.name.Replace("Item_Knight", string.Empty), out itemID);
            // The list starts one row before the current rank, with the offset clamped at 0. For
            // example, with KnightID 5 the offset is 4, so realIndex 0 shows row 4.
            int MyKnightID = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID - 1;
            MyKnightID = MyKnightID >= 0 ? MyKnightID : 0;
            int NowRealID = realIndex + MyKnightID;
            // Near the end of the list the index is pulled back so the last rows stay filled. For
            // example, with 10 rows and KnightID 9 the offset is 8, 8+3 exceeds 10 by 1, and
            // realIndex 0 shows row 7.
            if (MyKnightID + 3 > dataList.Count && dataList.Count > 3)
            {
                NowRealID -= MyKnightID + 3 - dataList.Count;
            }
            // Indices outside dataList hide the pooled row instead of filling it.
            if (NowRealID > dataList.Count - 1 || NowRealID < 0)
            {
                itemList[itemID].gameObject.SetActive(false);
                return;
            }
            itemList[itemID].SetData(dataList[NowRealID]);
            return;
        }
    }
    private void ShowNextKnight()
    {
        int KID = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
        // ErrorType is 0 when every requirement is met, 1 for too little fight power, 2 for too
        // little material and 3 when no next rank exists. A power shortfall takes precedence over
        // a material shortfall.
        ErrorType = 0; //无错误
        KnightInfo info = UnitySingleton<DataManager>.Instance.GetKnightInfo(KID + 1);
        btnBQ.SetActive(info != null);
        btnUp.SetActive(info != null);
        if (info == null)
        {
            ErrorType = 3;
            itemG.ShowEmpty(null);
            objRed.SetActive(false);
            labItem.text = string.Empty;
            labFP.text = UnitySingleton<DataManager>.Instance.GetString(500172);
            return;
        }
        int Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue;
        useStuffID = info.Stuffid;
        if (Value < info.NeedFightPower)
        {
            ErrorType = 1;//战功
            // The NGUI colour tags show the current power in red when it falls short and in green
            // when it does not, with [-] ending the colour.
            labFP.text = "[ff0000]" + Helper.GetNumShowString((ulong)Value, 1) + "[-]/" + Helper.GetNumShowString((ulong)info.NeedFightPower, 1);
        }
        else
        {
            labFP.text = "[96ff00]" + Helper.GetNumShowString((ulong)Value, 1) + "[-]/" + Helper.GetNumShowString((ulong)info.NeedFightPower, 1);
        }
        uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.Stuffid);
        if (ownedCount < info.StuffCount && ErrorType != 1)
        {
            ErrorType = 2;//物品
        }

        itemG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.Stuffid), 0, false);
        itemG.SetNumShow(info.StuffCount, (int)ownedCount);
        // A rank that needs no material clears the material label and hides the item slot.
        if (info.StuffCount <= 0)
        {
            labItem.text = string.Empty;
        }
        else
        {
            GoodsData Gdata = UnitySingleton<GoodsManager>.Instance.GetGoods(info.Stuffid);
            labItem.text = Gdata != null ? UnitySingleton<DataManager>.Instance.GetString(Gdata.TextName) + "：" : string.Empty;
        }
        itemG.gameObject.SetActive(info.StuffCount > 0);
        // The red badge is shown only when every requirement is met.
        objRed.SetActive(ErrorType == 0);
    }

    public void Show()
    {
        Init();
        this.gameObject.SetActive(true);
        // dataList takes the DataManager's list object itself, so the panel always reflects that
        // list's current contents.
        dataList = UnitySingleton<DataManager>.Instance.knightInfoList;
        SetData();
        ShowNextKnight();
    }

    public void GoBQ()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBeStrong);
    }

    public void TryToSendUp()
    {
        // When ErrorType is 3 there is no next rank, and the button does nothing.
        switch (ErrorType)
        {
            case 0:
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_KNIGHT_ACTIVATION>();
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500022));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(useStuffID, 0);
                break;
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetData()
    {
        if (dataList == null)
        {
            return;
        }
        if (dataList.Count == 0)
        {
            return;
        }
        // The panel position and clip offset are reset so that the rebuilt list starts from its
        // initial scroll.
        panel.transform.localPosition = new Vector3(0, -25.6f, 0);
        panel.clipOffset = Vector2.zero;
        int minIndex = 0;
        int maxIndex = 0;
        // With KnightID 0 the bounds span every row. Otherwise the minimum is 1-KnightID and the
        // maximum is Count-KnightID, and when the maximum is below 3 both are shifted so it
        // becomes 2. For example, Count 10 with KnightID 9 gives -8 and 1, which become -7 and 2.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID == 0)
        {
            minIndex = 0;
            maxIndex = dataList.Count - 1;
        }
        else
        {
            minIndex = 1 - UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
            maxIndex = dataList.Count - UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
            if (maxIndex < 3)
            {
                minIndex += 2 - maxIndex;
                maxIndex += 2 - maxIndex;
            }
        }
        uiWrap.minIndex = minIndex;
        uiWrap.maxIndex = maxIndex;
        uiWrap.onInitializeItem = OnInitializeItem;
        // The forced wrap lays the rows out again and calls OnInitializeItem for each of them.
        uiWrap.WrapContentForce();
    }

    static public bool bUpdate = false;
    void FixedUpdate()
    {
        if (bUpdate)
        {
            bUpdate = false;
            SetData();
            ShowNextKnight();
        }
    }

    private UIPanel panel;
    private UIScrollView view;
    private UIMyWrapContent uiWrap;
    private Item_Knight[] itemList = new Item_Knight[4];
    private List<KnightInfo> dataList = new List<KnightInfo>();

    private GameObject objRed;
    private GameObject btnBQ;
    private GameObject btnUp;
    private UILabel labFP;
    private Item_Good itemG;
    private UILabel labItem;
    private int ErrorType = 0;
    private int useStuffID;
}
