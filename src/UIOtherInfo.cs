using UnityEngine;

/// <summary>
/// Another player's information (UI_ID_NAME.UIOtherInfo): CheckInfo asks the server for the player
/// (MSGC2S_PLAYER_INFO); when the reply has filled PlayerManager.CheckPlayer, SetUpdateInfo opens the
/// window or, if it is open, has it redraw on the next FixedUpdate. Shows the name, level and job, guild,
/// combat power and the thirteen equipment slots.
/// </summary>
public class UIOtherInfo : UIWindow
{
    private Item_Good[] itemEquip = new Item_Good[13];
    private UILabel labName;
    private UILabel labLvOcc;
    private UILabel labTrade;
    private UILabel labFP;
    private bool bInit = false;
    /// <summary>
    /// Set by SetUpdateInfo when new check-player data arrived while the window is open.
    /// </summary>
    public static bool bRefresh = false;

    /// <summary>
    /// Asks the server for the player's information; the window opens when it arrives.
    /// </summary>
    public static void CheckInfo(uint playerID)
    {
        if (playerID == 0)
            return;
        MSGC2S_PLAYER_INFO msg = new MSGC2S_PLAYER_INFO();
        msg.playerid = (int)playerID;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PLAYER_INFO>(msg);
    }

    /// <summary>
    /// Called once the reply has been applied to PlayerManager.CheckPlayer.
    /// </summary>
    public static void SetUpdateInfo()
    {
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIOtherInfo))
        {
            bRefresh = true;
        }
        else
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOtherInfo);
        }
    }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLvOcc = transform.FindChild("LabLvOcc").GetComponent<UILabel>();
        labTrade = transform.FindChild("LabTrade").GetComponent<UILabel>();
        labFP = transform.FindChild("Label_FP").GetComponent<UILabel>();
        // Slot i holds EQUIP_POS value i + 1, as in UIRoleEquip.
        for (int i = 0; i < 13; i++)
        {
            itemEquip[i] = transform.FindChild("Items/Item_Eq" + (i + 1).ToString()).GetComponent<Item_Good>();
            itemEquip[i].Init(GoodsPosType.CheckInfo, i + 1);
        }
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        Init();
        bRefresh = false;
        SetInfo();
    }

    void SetInfo()
    {
        Player other = UnitySingleton<PlayerManager>.Instance.CheckPlayer;
        if (other == null)
            return;
        labName.text = other.DisName;
        labLvOcc.text = "Lv." + other.byLevel.ToString() + "  " + Occupation.GetOccName(other.byOccupation, other.OccStage);
        labTrade.text = UnitySingleton<TradeManager>.Instance.GetTradeNameByPlayerID(other.ID);
        labFP.text = other.PowerValue.ToString();
        for (EQUIP_POS epos = EQUIP_POS.EPOS_WEAPON; (int)epos < 13; epos++)
        {
            Goods equip = other.GetEquipment(epos);
            if (equip != null)
            {
                itemEquip[(int)epos - 1].SetData(equip);
            }
            else
            {
                itemEquip[(int)epos - 1].ShowEmpty();
            }
        }
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetInfo();
        }
    }
}
