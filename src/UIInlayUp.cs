/*
 * Stone upgrade confirmation panel showing the current stone, the target stone, their properties
 * and the gem cost. The data arrives through the static SetShowData, which an upgrade row calls
 * before UIInlay calls Show, so it survives even if the panel object has not been initialized yet.
 * Show fills the panel only when that data is present; TryToUp then either sends the upgrade
 * request or shows a missing-gem tip, and Hide clears the static data so the next opening needs a
 * fresh SetShowData.
 */
using UnityEngine;

public class UIInlayUp : MonoBehaviour
{
    UILabel labCurInfo;
    UILabel labTargetInfo;
    Item_Good ItemCur;
    Item_Good ItemTarget;
    UILabel labCost;
    bool bInit = false;
    /// <summary>
    /// 0 when the player has enough gems for the upgrade, 1 when not; computed in SetUIData and
    /// read by TryToUp.
    /// </summary>
    int ErrorType;
    static InlayUpInfo iui;
    static uint GoodID = 0;
    static int stonePos;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labCurInfo = transform.FindChild("Lab_CurInfo").GetComponent<UILabel>();
        labTargetInfo = transform.FindChild("Lab_TargetInfo").GetComponent<UILabel>();
        ItemCur = transform.FindChild("ItemCurGood").GetComponent<Item_Good>();
        ItemCur.Init(GoodsPosType.OtherDefault);
        ItemTarget = transform.FindChild("ItemTargetGood").GetComponent<Item_Good>();
        ItemTarget.Init(GoodsPosType.OtherDefault);
        labCost = transform.FindChild("Lab_GemCost").GetComponent<UILabel>();
    }
    
    /// <summary>
    /// Stores the upgrade record, equipment id and hole position for the next Show; may be called
    /// before the panel has been initialized.
    /// </summary>
    public static void SetShowData(InlayUpInfo iu, uint gID, int sPos)
    {
        iui = iu;
        GoodID = gID;
        stonePos = sPos;
    }

    public void Show() 
    {
        InitComponent();

        // Without data the panel stays in its current state; neither the labels nor its visibility
        // change.
        if (iui == null || GoodID <= 0)
        {
            return;
        }

        SetUIData();
        
        this.gameObject.SetActive(true);
    }

    void SetUIData()
    {
        ErrorType = 0;
        GoodsData goodA = UnitySingleton<GoodsManager>.Instance.GetGoods(iui.Sourse);
        GoodsData goodB = UnitySingleton<GoodsManager>.Instance.GetGoods(iui.Target);

        labCost.text = iui.Gem.ToString();
        string goodStr = string.Empty;

        if (goodA != null)
        {
            ItemCur.SetData(goodA, 1);
            // All addition properties are listed, with no type filter, one per line.
            for (int i = 0; i < goodA.addInfo.Count; ++i)
            {
                if (!string.IsNullOrEmpty(goodStr))
                {
                    goodStr += "\n";
                }
                goodStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(goodA.addInfo[i].Type, goodA.addInfo[i].Value);
            }
            labCurInfo.text = goodStr;
        }

        if (goodB != null)
        {
            goodStr = string.Empty;
            ItemTarget.SetData(goodB, 1);
            for (int i = 0; i < goodB.addInfo.Count; ++i)
            {
                if (!string.IsNullOrEmpty(goodStr))
                {
                    goodStr += "\n";
                }
                goodStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(goodB.addInfo[i].Type, goodB.addInfo[i].Value);
            }
            labTargetInfo.text = goodStr;
        }
       
        // Example: a cost of 50 with 40 gems gives ErrorType 1 and a red cost label; with 50 gems
        // it is 0 and white.
        ErrorType = GameCurrency.Gem >= iui.Gem ? 0 : 1;
        labCost.color = ErrorType == 1 ? Color.red : Color.white;
    }

    public void TryToUp()
    {
        // The decision uses the gem check from when the panel was last filled, not the current
        // balance.
        switch (ErrorType)
        {
            case 0:
                MSGC2S_UPGRADESTONE msg = new MSGC2S_UPGRADESTONE();
                msg.nEquipID = GoodID;
                msg.nHolePos = (byte)stonePos;
                msg.nTargetID = (uint)iui.Target;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                Hide();
                break;
            case 1:
                // Shows the missing-item tip for the gem currency's goods index; the panel stays
                // open.
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
                break;
            default:
                break;
        }
    }

    #region function called
    public void Hide()
    {
        // Clearing the statics makes a later Show without SetShowData return early.
        iui = null;
        GoodID = 0;
        stonePos = 0;
        this.gameObject.SetActive(false);
    }
    #endregion
}
