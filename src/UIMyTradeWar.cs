/*
 * Shows the trade war league screen in one of three layouts: normal (type 0), fight rounds (types
 * 1 and 2) or result (type 3). Show resets to an empty normal layout, prints the server time and
 * requests league info. The reply lands in the static UIDataMsg, and FixedUpdate hands it to
 * DisposMyUIData. That method groups entries by nFlag into uiData, takes the layout type from the
 * message, clears the message and redraws. FixedUpdate also refreshes the server clock about once
 * a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMyTradeWar : MonoBehaviour
{
    /// <summary>
    /// Entries are keyed by their nFlag value. Slot i reads key i + 1, for keys 1 to 4 in the
    /// normal layout and 1 to 5 in the other two.
    /// </summary>
    private Dictionary<int, List<TradeWarServerInfo>> uiData = new Dictionary<int, List<TradeWarServerInfo>>();

    private Item_MyTradeWarInfo[] items = new Item_MyTradeWarInfo[4];

    private Item_MyTradeWarInfo[] itemFights = new Item_MyTradeWarInfo[5];

    private Item_MyTradeWarInfo[] itemResults = new Item_MyTradeWarInfo[5];

    /// <summary>
    /// Static inbox for the league info message; FixedUpdate processes it and sets it back to null.
    /// </summary>
    public static MSGS2C_NEWFVF_LEAGUEINFO UIDataMsg;

    private int CurShowType;

    private bool bInit;

    private GameObject objNormal;

    private GameObject objFight;

    private UILabel labTime1;

    private UILabel labRoundTime;

    private GameObject objResult;

    private UILabel labWinner;

    private UILabel labSysTime;

    /// <summary>
    /// Seconds left until the next refresh of the clock label.
    /// </summary>
    private float useTime = 1f;

    /// <summary>
    /// Format string for the server time label, loaded once in InitComponent.
    /// </summary>
    private string strBase = string.Empty;

    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.objNormal = base.transform.FindChild("Normal").gameObject;
        for (int i = 0; i < 4; i++)
        {
            this.items[i] = this.objNormal.transform.FindChild("WInfo/Item_War_Info_" + (i + 1)).GetComponent<Item_MyTradeWarInfo>();
        }
        this.objFight = base.transform.FindChild("Fight").gameObject;
        for (int j = 0; j < 5; j++)
        {
            this.itemFights[j] = this.objFight.transform.FindChild("WInfo/Item_War_Info_" + (j + 1)).GetComponent<Item_MyTradeWarInfo>();
        }
        this.labTime1 = this.objFight.transform.FindChild("Lab_Time1").GetComponent<UILabel>();
        this.labRoundTime = this.objFight.transform.FindChild("Lab_FIght_RoundTime").GetComponent<UILabel>();
        this.labSysTime = this.objFight.transform.FindChild("LabSysTime").GetComponent<UILabel>();
        this.strBase = UnitySingleton<DataManager>.Instance.GetString(100489);
        this.objResult = base.transform.FindChild("Result").gameObject;
        for (int k = 0; k < 5; k++)
        {
            this.itemResults[k] = this.objResult.transform.FindChild("WInfo/Item_War_Info_" + (k + 1)).GetComponent<Item_MyTradeWarInfo>();
        }
        this.labWinner = this.objResult.transform.FindChild("LabWinner").GetComponent<UILabel>();
    }

    private void ShowEmptyUI()
    {
        this.objNormal.SetActive(true);
        this.objFight.SetActive(false);
        this.objResult.SetActive(false);
        // With uiData cleared, every slot draws from an empty list.
        this.uiData.Clear();
        this.SetNomalData();
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
        this.InitComponent();
        // Until a league info message is processed, the screen stays on the empty normal layout.
        this.CurShowType = 0;
        this.ShowEmptyUI();
        DateTime serverUTCTime = Helper.GetServerUTCTime();
        this.labSysTime.text = string.Format(this.strBase, serverUTCTime.ToString("HH:mm:ss"));
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWFVF_QUESTFVFINFO>();
    }

    public void GoBattleWarUI()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBattle);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void ShowHellp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(502089, 100242, NGUIText.Alignment.Left);
    }

    private void SetShowUIData()
    {
        this.InitComponent();
        this.objNormal.SetActive(this.CurShowType == 0);
        this.objFight.SetActive(this.CurShowType == 1 || this.CurShowType == 2);
        this.objResult.SetActive(this.CurShowType == 3);
        // For a type outside 0 to 3, the SetActive calls above hide all three layouts, and
        // ShowEmptyUI then brings back the normal one with no data.
        switch (this.CurShowType)
        {
            case 0:
                this.SetNomalData();
                break;
            case 1:
            case 2:
                this.SetFightData();
                break;
            case 3:
                this.SetResultData();
                break;
            default:
                this.ShowEmptyUI();
                break;
        }
    }

    private void SetNomalData()
    {
        for (int i = 0; i < 4; i++)
        {
            // A missing key gets a new empty list, so each slot is redrawn even when the server
            // sent nothing for it.
            if (this.uiData.ContainsKey(i + 1))
            {
                this.items[i].SetData(this.uiData[i + 1], false);
            }
            else
            {
                this.items[i].SetData(new List<TradeWarServerInfo>(), false);
            }
        }
    }

    private void SetFightData()
    {
        for (int i = 0; i < 5; i++)
        {
            if (this.uiData.ContainsKey(i + 1))
            {
                this.itemFights[i].SetFightData(this.uiData[i + 1], true);
            }
            else
            {
                this.itemFights[i].SetFightData(new List<TradeWarServerInfo>(), true);
            }
        }
        // The round label uses the layout type itself, 1 or 2, as the round number.
        this.labRoundTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502083), this.CurShowType);
        this.labTime1.text = ((this.CurShowType == 1) ? UnitySingleton<DataManager>.Instance.GetString(502054) : UnitySingleton<DataManager>.Instance.GetString(502069));
    }

    private void SetResultData()
    {
        for (int i = 0; i < 5; i++)
        {
            if (this.uiData.ContainsKey(i + 1))
            {
                this.itemResults[i].SetData(this.uiData[i + 1], true);
            }
            else
            {
                this.itemResults[i].SetData(new List<TradeWarServerInfo>(), true);
            }
        }
        // The winner shown is the first entry under key 1, in message order.
        if (this.uiData.ContainsKey(1) && this.uiData[1].Count > 0)
        {
            this.labWinner.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502084), this.uiData[1][0].szFamilyName);
        }
        else
        {
            this.labWinner.text = string.Empty;
        }
    }

    public void UpdateServerTime()
    {
        this.useTime -= Time.deltaTime;
        // The 0.01 margin absorbs float drift in the countdown, so the label updates about once
        // per second of accumulated tick time.
        if (this.useTime <= 0.01f)
        {
            this.useTime = 1f;
            DateTime serverUTCTime = Helper.GetServerUTCTime();
            this.labSysTime.text = string.Format(this.strBase, serverUTCTime.ToString("HH:mm:ss"));
        }
    }

    private void DisposMyUIData()
    {
        if (UIMyTradeWar.UIDataMsg == null)
        {
            return;
        }
        // A message with no data empties the screen rather than keeping the old entries.
        if (UIMyTradeWar.UIDataMsg.data == null)
        {
            UIMyTradeWar.UIDataMsg = null;
            this.ShowEmptyUI();
            return;
        }
        this.uiData.Clear();
        this.CurShowType = UIMyTradeWar.UIDataMsg.type;
        UIMyTradeWar.UIDataMsg.DisposData();
        // Entries that share an nFlag keep their message order within that key's list.
        for (int i = 0; i < UIMyTradeWar.UIDataMsg.twsi.Count; i++)
        {
            if (this.uiData.ContainsKey(UIMyTradeWar.UIDataMsg.twsi[i].nFlag))
            {
                this.uiData[UIMyTradeWar.UIDataMsg.twsi[i].nFlag].Add(UIMyTradeWar.UIDataMsg.twsi[i]);
            }
            else
            {
                this.uiData[UIMyTradeWar.UIDataMsg.twsi[i].nFlag] = new List<TradeWarServerInfo>();
                this.uiData[UIMyTradeWar.UIDataMsg.twsi[i].nFlag].Add(UIMyTradeWar.UIDataMsg.twsi[i]);
            }
        }
        UIMyTradeWar.UIDataMsg = null;
        this.SetShowUIData();
    }

    public void GoToFIght()
    {
        // Entering the battle map is allowed only while a fight round (type 1 or 2) is shown;
        // otherwise a system tip appears.
        if (this.CurShowType == 1 || this.CurShowType == 2)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWFVF_ENTERBATTLEMAP>();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100449));
        }
    }

    private void FixedUpdate()
    {
        // Before Show has run InitComponent the labels don't exist, so both message handling and
        // the clock wait.
        if (!this.bInit)
        {
            return;
        }
        if (UIMyTradeWar.UIDataMsg != null)
        {
            this.DisposMyUIData();
        }
        this.UpdateServerTime();
    }
}
