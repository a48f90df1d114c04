/*
 * Drives one clickable building tile on the trade map. SetData positions and sizes the tile from
 * its config and level-1 info, shows its localized name and decides whether its red-dot tip is
 * lit. RefreshRed reruns only the tip rules, using the stored name and BuildType. A click stores
 * the tile's slot in the static UITradeActive.ClickBuildPos, which that panel reads on its next
 * FixedUpdate. Hide sets pos and BuildType back to 0, so a hidden tile counts as empty.
 */
using UnityEngine;

public class Item_TradeBuild : MonoBehaviour {

    public int BuildType = 0;

    private int pos = 0;

    private int IconHigh = 0;

    private GameObject objRed = null;

    private string strName = "";

    private UILabel labName = null;

    private bool bInit = false;

    /// <summary>
    /// Looks up the tip child objects once. SetData and RefreshRed both call it first, so either
    /// one may run first.
    /// </summary>
    private void Init()
    {
        if (bInit == true)
        {
            return;
        }
        bInit = true;
        objRed = gameObject.transform.FindChild("ObjTip/sprRedTip").gameObject;
        labName = gameObject.transform.FindChild("ObjTip/LabName").GetComponent<UILabel>();
    }

    public int GetIconHigh()
    {
        return IconHigh;
    }

    public void InitPos(int Pos)
    {
        pos = Pos;
    }

    private void OnClick()
    {
        // Only records the slot. UITradeActive.FixedUpdate treats any value above 0 as a pending
        // click, which is why InitPos numbers slots from 1.
        UITradeActive.ClickBuildPos = pos;
    }

    private void _SetActiveState()
    {
        labName.text = strName;
    }

    public void SetData(TradeBuildConfig tbc)
    {
        Init();
        gameObject.SetActive(true);
        if (tbc == null)
        {
            Hide();
            return;
        }
        gameObject.transform.localPosition = new Vector3(tbc.posX, tbc.posY, 0);
        strName = UnitySingleton<DataManager>.Instance.GetString(tbc.nameindex);
        labName.text = strName;
        // Layout comes from level-1 info only. A config without level-1 info hides the tile.
        TradebuildLevelInfo tli = tbc.GetTradeBuildLevelInfo(1);
        if (tli == null)
        {
            Hide();
            return;
        }
        BuildType = tbc.type;
        gameObject.transform.FindChild("ObjTip").localPosition = new Vector3(tli.TipX, tli.TipY, 0);
        // Stored so the parent panel can place the level-up effect half this height above the
        // tile.
        IconHigh = tli.OutSideSizeY;
        UIWidget upWight = GetComponent<UIWidget>();
        upWight.SetDimensions(tli.OutSideSizeX, tli.OutSideSizeY);
        // Cleared before the switch, so any BuildType not listed (for example 0, 2 or 5) ends with
        // no red dot.
        objRed.SetActive(false);
        bool bJinJing = false;
        switch (BuildType)
        {
            case 1:
                bJinJing = TradeManager.CheckTradeBuildUp && UnitySingleton<TradeManager>.Instance.GetMianTradeJob() > 1;
                break;
            case 3:
                // Type 3 lights only for players at level 160 or above whose familyDQ count is
                // still below the configured QuestCount. For example 2 of 5 lights the dot; 5 of 5
                // does not.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160)
                {
                    break;
                }

                int dqCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
                int maxQCount = UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount;
                bJinJing = dqCount < maxQCount;
                break;
            case 4:
                bJinJing = TradeManager.SkillRedTip;
                if (bJinJing == true)
                {
                    labName.text += "\n" + UnitySingleton<DataManager>.Instance.GetString(94571);
                }
                break;
            //boss
            case 9:
                bJinJing = TradeManager.HaveBossTip;
                break;
        }
        _SetActiveState();
        objRed.SetActive(bJinJing);
    }

    /// <summary>
    /// Repeats SetData's tip rules without touching layout. It depends on the BuildType from an
    /// earlier SetData, so a hidden tile (BuildType 0) just clears its dot.
    /// </summary>
    public void RefreshRed()
    {
        Init();
        // Restores the plain name first, so the extra type-4 line below is appended at most once
        // per refresh.
        labName.text = strName;
        objRed.SetActive(false);
        bool bJinJing = false;
        switch (BuildType)
        {
            case 1:
                bJinJing = TradeManager.CheckTradeBuildUp && UnitySingleton<TradeManager>.Instance.GetMianTradeJob() > 1;
                break;
            case 3:
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160)
                {
                    break;
                }

                int dqCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
                int maxQCount = UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount;
                bJinJing = dqCount < maxQCount;
                break;
            case 4:
                bJinJing = TradeManager.SkillRedTip;
                if (bJinJing == true)
                {
                    labName.text += "\n" + UnitySingleton<DataManager>.Instance.GetString(94571);
                }
                break;
            //boss
            case 9:
                bJinJing = TradeManager.HaveBossTip;
                break;
        }
        objRed.SetActive(bJinJing);
    }

    public void Hide()
    {
        // Zeroing BuildType makes later RefreshRed calls on this hidden tile clear its dot rather
        // than reuse the old type.
        pos = 0;
        BuildType = 0;
        gameObject.SetActive(false);
    }
}
