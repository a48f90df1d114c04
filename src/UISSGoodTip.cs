/*
 * Drives the tip window for a beast equipment piece, in one of two views. The detail view can sit
 * beside the piece already worn in the same slot; the plain view offers only a sale button. Both
 * show methods store the record in curShowGD, which the buttons later read to build equip, unequip
 * and sell messages or to start strengthening. Button visibility and stacking come from
 * SetAllButtonState. Sale, and unequip for an assisting beast, go through a confirmation box that
 * calls back into OnMessageEvent, and closing can also be requested through the static HideMe flag
 * checked in FixedUpdate.
 */
using UnityEngine;

public class UISSGoodTip : MonoBehaviour
{
    private bool bInit = false;
    private UISSEqShow uiSSEC;
    private UISSEqShow uiSSshow;
    private UISSNormal uiSSnl;

    /// <summary>
    /// Static so that child panels can ask this tip to close without holding a reference to it.
    /// </summary>
    public static bool HideMe = false;
    private Item_SSGoods myItems;

    private Transform tranBtns;

    private GameObject btnSale;
    private GameObject btnEq;
    private GameObject btnQh;
    private GameObject btnUnEq;
    private SSEquipServer curShowGD = null;

    /// <summary>
    /// Looks up the three content panels, the button container and its four buttons by child name.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        uiSSEC = this.transform.FindChild("objSSEqCompare").GetComponent<UISSEqShow>();
        uiSSshow = this.transform.FindChild("objSSEquip").GetComponent<UISSEqShow>();

        uiSSnl = this.transform.FindChild("objNormal").GetComponent<UISSNormal>();


        tranBtns = this.transform.FindChild("Buttons");

        btnSale = tranBtns.FindChild("Btn_SSSale").gameObject;
        btnEq = tranBtns.FindChild("Btn_SSEquip").gameObject;
        btnQh = tranBtns.FindChild("Btn_SSQH").gameObject;
        btnUnEq = tranBtns.FindChild("Btn_SSUnEquip").gameObject;
    }

    public void ShowCurEq(SSEquipServer myEQ)
    {
        Init();
        curShowGD = myEQ;

        uiSSshow.ShowThisUI(myEQ);
        uiSSnl.Hide();
        uiSSEC.Hide();

        // Default position for a single panel; it moves right below when a comparison panel is
        // shown.
        uiSSshow.transform.localPosition = new Vector3(0, 87);
        // For an unequipped piece, whatever the current beast wears in the same slot is shown in
        // the comparison panel, and the main panel shifts right.
        if (!myEQ.IsEquip)
        {
            ShenShouServerInfo SSif = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(UISSInfo.CurSSid);
            SSEquipServer CurEq = SSif.GetEquipByPos(myEQ.EquipPos);
            if (CurEq!=null)
            {
                uiSSshow.transform.localPosition = new Vector3(170, 87);
                uiSSEC.ShowThisUI(CurEq);
            }
        }
       
        // All buttons are reset first, so a CurGType other than 0, 1 or 2 leaves none visible.
        btnEq.SetActive(false);
        btnSale.SetActive(false);
        btnUnEq.SetActive(false);
        btnQh.SetActive(false);
        // In mode 0 a worn piece offers unequip and strengthen. A loose piece offers equip and
        // sale, with the buttons moved right when the comparison panel is open.
        if (UIShenShou.CurGType == 0)
        {
            if (myEQ.IsEquip)
            {
                tranBtns.transform.localPosition = new Vector3(236, -261, 0);
                SetAllButtonState(tranBtns.transform.localPosition, false, false, true, true);
            }
            else
            {
                ShenShouServerInfo SSif = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(UISSInfo.CurSSid);
                SSEquipServer CurEq = SSif.GetEquipByPos(myEQ.EquipPos);
                if (CurEq!=null)
                    tranBtns.transform.localPosition = new Vector3(406, -261, 0);
                else     
                    tranBtns.transform.localPosition = new Vector3(236, -261, 0);
                SetAllButtonState(tranBtns.transform.localPosition, true, true, false, false);
            }
        }
        // Modes 1 and 2 both offer unequip and strengthen, whether or not the piece is worn.
        if (UIShenShou.CurGType == 1)
        {
            tranBtns.transform.localPosition = new Vector3(236, -261, 0);
            SetAllButtonState(tranBtns.transform.localPosition, false, false, true,true);  
        }
        if (UIShenShou.CurGType == 2)
        {
            tranBtns.transform.localPosition = new Vector3(236, -261, 0);
            SetAllButtonState(tranBtns.transform.localPosition, false, false, true, true);  
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stacks visible buttons upward in the fixed order sale, equip, unequip, strengthen, each 70
    /// units above the previous. For example, unequip and strengthen alone land at y 0 and 70.
    /// Hidden buttons keep their old positions.
    /// </summary>
    private void SetAllButtonState(Vector3 pos, bool bShowEQ, bool bShowSale, bool bShowUnEQ, bool bShowQH)
    {
        int SNum = 0;
        btnEq.SetActive(bShowEQ);
        btnSale.SetActive(bShowSale);
        btnUnEq.SetActive(bShowUnEQ);    
        btnQh.SetActive(bShowQH);
        if (bShowSale)
        {
            btnSale.transform.localPosition = GetButtonPos(SNum);
            SNum++;
        }

        if (bShowEQ)
        {
            btnEq.transform.localPosition = GetButtonPos(SNum);
            SNum++;
        }

        if (bShowUnEQ)
        {
            btnUnEq.transform.localPosition = GetButtonPos(SNum);
            SNum++;
        }
        if (bShowQH)
        {
            btnQh.transform.localPosition = GetButtonPos(SNum);
            SNum++;
        }

        tranBtns.localPosition = pos;
    }

    private Vector3 GetButtonPos(int sNum)
    {
        return new Vector3(0, sNum * (70));
    }

    //Button
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_SSSale":
                // When the player's SafeFlag is 1 and the goods is marked locked, the unlock
                // window opens instead of the sale prompt.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && UnitySingleton<GoodsManager>.Instance.GetGoods((int)curShowGD.baseIndex).isSafeLcok == 1)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                    break;
                }
                if (curShowGD != null)
                {
                    // The prompt text is formatted with a count of 1 and the goods name.
                    string skillname = string.Format(UnitySingleton<DataManager>.Instance.GetString(100168), 1, UnitySingleton<GoodsManager>.Instance.GetGoodsName(curShowGD.baseIndex, true));
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, skillname, MessageDisposType.SaleGood, OnMessageEvent);
                }
                break;
            case "Btn_SSEquip":
                //装备
                SendEquipMsg();
                break;
            case "Btn_SSUnEquip":
                //卸下
                int shenshouid = (int)curShowGD.SSID;
                // Only a positive beast id on the piece proceeds, and an assisting beast asks for
                // confirmation before the request is sent.
                if (shenshouid > 0)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSIsAssist(shenshouid))
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 900148, MessageDisposType.UISSUnEQ, OnMessageEvent);
                    }
                    else
                    {
                        SendUnEquipMsg();
                    }
                }
                break;
            case "Btn_SSQH":
                //强化
                int curssid = (int)curShowGD.SSID;
                // For an assisting beast, the piece is handed to UIShenShou through a static
                // field; otherwise a system tip is shown. The tip closes in both cases.
                if (curssid > 0)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSIsAssist(curssid))
                    {
                        UIShenShou.IsOpenSSQHUI = curShowGD;
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900150));
                    }
                }
                this.Hide();
                break;
        }
    }

    /// <summary>
    /// Confirmation callback; only an OK press sends the sale or unequip request.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.SaleGood:
                if (Event == EBtnType.OK)
                {
                    SendSale();
                }
                break;
            case MessageDisposType.UISSUnEQ:
                if (Event == EBtnType.OK)
                {
                    SendUnEquipMsg();
                }
                break;
        }
    }

    //出售神兽装备
    private void SendSale()
    {
        MSGC2S_MA_SELL_GOODS msg = new MSGC2S_MA_SELL_GOODS();
        msg.nID = curShowGD.EquipID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        this.Hide();
    }

    //装备神兽
    private void SendEquipMsg()
    {
        MSGC2S_MA_EQUIP_UP sendMsg = new MSGC2S_MA_EQUIP_UP();
        // The target beast is the one selected in UISSInfo, not the SSID stored on the piece.
        sendMsg.nMAID = (uint)UISSInfo.CurSSid;
        sendMsg.nPos = curShowGD.EquipPos;
        // The piece is identified by its EquipID.
        sendMsg.nGoodsIndex = curShowGD.EquipID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
        this.Hide();
    }
    //卸下神兽
    private void SendUnEquipMsg()
    {
        MSGC2S_MA_EQUIP_DOWN sendMsg = new MSGC2S_MA_EQUIP_DOWN();
        // Unequipping needs only the beast and the slot.
        sendMsg.nMAID = (uint)UISSInfo.CurSSid;
        sendMsg.nPos = curShowGD.EquipPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
        this.Hide();
    }

    public void ShowGoods(SSEquipServer myEQ)
    {
        Init();
        uiSSnl.SetData(myEQ);
        uiSSEC.Hide();
        uiSSshow.Hide();
        curShowGD = myEQ;
        // The plain view shows only the sale button, placed lower than in the detail view.
        tranBtns.transform.localPosition = new Vector3(236, -179, 0);
        SetAllButtonState(tranBtns.transform.localPosition, false, true, false, false);
        this.gameObject.SetActive(true);
    }
    void FixedUpdate()
    {
        if (HideMe)
        {
            // The flag is cleared before hiding, so one request closes the tip only once.
            HideMe = false;
            Hide();
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
