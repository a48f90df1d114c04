/*
 * A slot window for combining items: the player places up to eight items that share one quality
 * and one level limit, and the server is asked to combine them. Other code sets putGoods or outID
 * together with one of the static flags, and FixedUpdate then runs PutGoods, OutGoods, InitData or
 * the result effect and asks the package panel to redraw. PutGoods and OutGoods change putList and
 * putNum, and ShowGoods redraws the slots, tip and cost from them. The tip and cost come from the
 * DrawingCompose row fetched on the first put. SendMsg sends the ids in putList once at least two
 * are placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDrawingCompose : UIWindow
{
    private bool bInit;
    private UILabel labTip;
    private UILabel labCost;
    private GameObject HCgoods;
    private ParticleSystem effect;

    /// <summary>
    /// Eight fixed slots, matching the cap of 8 in PutGoods and the children GoodsList/Goods1 to
    /// Goods8 that Init looks up.
    /// </summary>
    private Item_Good[] goodsList = new Item_Good[8];
    
    /// <summary>
    /// Count of placed items; it bounds the slot loop in ShowGoods and picks the cost row as
    /// curInfo.goodsList[putNum - 2].
    /// </summary>
    private int putNum = 0;
    /// <summary>
    /// Quality and level limit taken from the first item placed; every later item must match both.
    /// They are reset to 0 by InitData, by Hide and when the last item is taken out.
    /// </summary>
    public static int curQuality = 0;
    public static int curLv = 0;
    private DrawingCompose curInfo;
    /// <summary>
    /// Ids of the placed items in placement order; slot i shows putList[i].
    /// </summary>
    public static List<uint> putList = new List<uint>();
    /// <summary>
    /// Request flags that FixedUpdate polls and clears, so setting one from elsewhere defers the
    /// work to the next fixed step.
    /// </summary>
    public static bool bReset = false;
    public static bool bRefreshPut = false;
    public static bool bRefreshOut = false;
    /// <summary>
    /// Item offered to PutGoods when bRefreshPut is handled; when it is null the request does
    /// nothing.
    /// </summary>
    public static Goods putGoods;
    //结算动画提示
    public static bool bResult = false;
    //退下放入物品
    public static uint outID = 0;

    /// <summary>
    /// Runs its lookups once; Show calls it before InitData because InitData writes to these labels
    /// and slots.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labTip = transform.FindChild("lab_Tip").GetComponent<UILabel>();
        labCost = transform.FindChild("lab_Cost").GetComponent<UILabel>();
        HCgoods = transform.FindChild("HCGoods").gameObject;
        effect = transform.FindChild("effect").GetComponent<ParticleSystem>();

        for (int i = 0; i < goodsList.Length; i++)
        {
            // Child names are 1-based, so slot 0 is Goods1.
            goodsList[i] = transform.FindChild("GoodsList/Goods"+(i+1)).GetComponent<Item_Good>();
            goodsList[i].Init(GoodsPosType.DrawingCompose_, true);
        }
    }

    public override void Show()
    {
        Init();
        InitData();
		// Opens the package panel in its DrawingCompose mode; Hide closes that panel again.
		UI_Package.Open(UIPackageUseTYPE.DrawingCompose, PackageTYPE.P_Normal);
        base.Show();
    }

    public override void Hide()
    {
		UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIPackage);
        // Only quality and level are cleared here; putList and the slots are cleared by InitData
        // on the next Show.
        curQuality = 0;
        curLv = 0;
        base.Hide();
    }

    private void InitData()
    {
        for( int i = 0; i < goodsList.Length; i++)
        {
            goodsList[i].ShowEmpty(null);
        }
        
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150562);
        labCost.text = string.Empty;
        HCgoods.SetActive(false);
        putNum = 0;
        curQuality = 0;
        curLv = 0;
        curInfo = null;
        putList.Clear();
    }

    //放上
    private void PutGoods()
    {
        // Does nothing when there is no item or all eight slots are filled.
        if (putGoods == null|| putNum >= 8)
        {
            return;
        }

        // Quality 5 accepts only two items; a third try shows tip 150570 and is refused.
        if (curQuality == 5 && putNum == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150570));
            return;
        }

        //为第一次放入特殊处理
        if (putNum == 0)
        {
            // On the first put, curQuality and curLv keep the new values even when no drawing row
            // is found; putNum stays 0, so the next put overwrites them.
            curQuality = putGoods.GetQuality();
            curLv = putGoods.GetLimitLvl();
            curInfo = UnitySingleton<DataManager>.Instance.GetDrawing(curQuality, curLv);
            if (curInfo == null)
            {
                return;
            }
        }
        else
        {
            // A repeated id is ignored without a tip, while a quality or level mismatch shows tip
            // 150563.
            if (putList.Contains(putGoods.ID))
            {
                return;
            }
            else if (putGoods.GetQuality() != curQuality || putGoods.GetLimitLvl() != curLv)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150563));
                return;
            }
        }

        putList.Add(putGoods.ID);
        putNum++;
        ShowGoods();

    }

    //取下
    private void OutGoods()
    {
        // When only one item is left, quality and level are cleared so the next put starts a new
        // set; curInfo is replaced on that first put.
        if (putList.Count == 0)
        {
            return;
        }
        else if (putList.Count == 1)
        {
            curQuality = 0;
            curLv = 0;
        }
        putList.Remove(outID);
        putNum--;
        ShowGoods();
    }


    /// <summary>
    /// Below two items, only the prompt shows and the combine widget is hidden. From two items on,
    /// the row index is putNum - 2; for example three items read goodsList[1] for the ratio and
    /// cost. Quality 5 shows fixed tip 150569 instead of a ratio.
    /// </summary>
    private void ShowGoods()
    {

        if (putNum < 2)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(150562);
            labCost.text = string.Empty;
            HCgoods.SetActive(false);
        }
        else
        {
            if (curQuality == 5)
            {
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(150569);
            }
            else
            {
                labTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150564), curInfo.goodsList[putNum - 2].upgraderatio);
            }
            
            labCost.text = curInfo.goodsList[putNum - 2].costvalue.ToString();
            HCgoods.SetActive(true);
        }

        // All slots are emptied first, then the first putNum slots are filled from the player's
        // goods by id, so removed items do not linger.
        for (int i = 0; i < goodsList.Length; i++)
        {
            goodsList[i].ShowEmpty(null);
        }
        for (int i = 0; i < putNum; i++)
        {
            goodsList[i].SetData(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(putList[i]), 0, false);
        }
    }

    //进行转换请求
    private void SendMsg()
    {
        // The ids are copied in placement order, with num equal to the array length.
        MSGC2S_DRAWINGCHANGE msg = new MSGC2S_DRAWINGCHANGE();
        msg.num = putNum;
        msg.goodsID = new uint[putNum];
        for (int i = 0; i < putNum; i++)
        {
            msg.goodsID[i] = putList[i];
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_CloseUI":
                Hide();
                break;
            case "btnHC":
                // Combining needs at least two items; otherwise tip 150566 is shown and nothing is
                // sent.
                if (putNum < 2)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150566));
                    return;
                }
                SendMsg();
                break;
            case "btnHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(150565, 100242, NGUIText.Alignment.Left);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When several flags are set in one step, they run in this order: reset, put, out, result. The
    /// result flag plays the effect and clears all slots.
    /// </summary>
    private void FixedUpdate()
    {
        if (bReset)
        {
            bReset = false;
            InitData();
			UI_Package.bRefreshCurShow = true;
        }
        if (bRefreshPut)
        {
            bRefreshPut = false;
            PutGoods();
			UI_Package.bRefreshCurShow = true;
        }
        if (bRefreshOut)
        {
            bRefreshOut = false;
            OutGoods();
			UI_Package.bRefreshCurShow = true;
        }
        if (bResult)
        {
            bResult = false;
            effect.Play();
            InitData();
			UI_Package.bRefreshCurShow = true;
        }
    }
}
