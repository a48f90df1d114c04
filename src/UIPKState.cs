/*
 * A window showing the main player's attack mode and PK value and letting the player pick a new
 * mode. Show refreshes both before base.Show makes the window visible. A mode button click sends a
 * change request only when it differs from the stored mode, then redraws the toggles from the
 * stored mode. Every method reads MainPlayer without a null check, so it must exist whenever the
 * window is used.
 */
using UnityEngine;

public class UIPKState : UIWindow
{

    public override void Show()
    {
        UpdatePKState();
        UpdatePKvalue();
        base.Show();
    }

    /// <summary>
    /// Colours the value by thresholds from the PK table, e.g. with white 10 and yellow 50 a value
    /// of 30 shows orange and 50 shows red.
    /// </summary>
    public void UpdatePKvalue()
    {
        int pkvalue = UnitySingleton<PlayerManager>.Instance.MainPlayer.nPKValue;
        string str = string.Empty;
        if (pkvalue < UnitySingleton<DataManager>.Instance.pkInfo.pkInfo.white)
        {
            str = MyColor.GetColor(pkvalue.ToString(), EMyColor.White);
        }
        else if (pkvalue < UnitySingleton<DataManager>.Instance.pkInfo.pkInfo.yellow)
        {
            str = MyColor.GetColor(pkvalue.ToString(), EMyColor.Orange);
        }
        else
        {
            str = MyColor.GetColor(pkvalue.ToString(), EMyColor.Red);
        }
        transform.FindChild("Label_pkvalue").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150833) + str;
    }

    /// <summary>
    /// All four markers are reset first, so only the current mode's button shows its marker; a mode
    /// outside the four cases leaves all of them cleared and no toggle set.
    /// </summary>
    public void UpdatePKState()
    {
        EPKState pkstate = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;
      
        transform.FindChild("Btn_Peace/state").GetComponent<UISprite>().spriteName = "none_zhuantai";
        transform.FindChild("Btn_Free/state").GetComponent<UISprite>().spriteName =   "none_zhuantai";
        transform.FindChild("Btn_Trade/state").GetComponent<UISprite>().spriteName =  "none_zhuantai";
        transform.FindChild("Btn_Shan_E/state").GetComponent<UISprite>().spriteName = "none_zhuantai";
        switch (pkstate)
        {
            case EPKState.PKSTATE_IDLE:
                transform.FindChild("Btn_Peace/state").GetComponent<UISprite>().spriteName = "heping_zhuantai";
                transform.FindChild("Btn_Peace").GetComponent<UIToggle>().Set(true);   
                break;
            case EPKState.PKSTATE_FAMILY:
                transform.FindChild("Btn_Trade/state").GetComponent<UISprite>().spriteName = "gonghui_zhuantai";
                transform.FindChild("Btn_Trade").GetComponent<UIToggle>().Set(true);   
                break;
            case EPKState.PKSTATE_FREE:
                transform.FindChild("Btn_Free/state").GetComponent<UISprite>().spriteName = "ziyou_zhuantai";
                transform.FindChild("Btn_Free").GetComponent<UIToggle>().Set(true);   
                break;
            case EPKState.PKSTATE_EVIL:
                transform.FindChild("Btn_Shan_E/state").GetComponent<UISprite>().spriteName = "shane_zhuantai";
                transform.FindChild("Btn_Shan_E").GetComponent<UIToggle>().Set(true);   
                break;
        }
    }

    /// <summary>
    /// The integers passed here are compared with the cast of eAttackModel, so each must equal the
    /// EPKState value of that button's mode.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Peace":
                ChangePKState(0);
                break;
            case "Btn_Trade":
                ChangePKState(4);
                break;
            case "Btn_Free":
                ChangePKState(3);
                break;
            case "Btn_Shan_E":
                ChangePKState(5);
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }

    /// <summary>
    /// Re-drawing from eAttackModel after sending means the highlighted button tracks the player's
    /// stored mode at this moment, not the clicked button.
    /// </summary>
    public void ChangePKState(int state)
    {
        if ((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel != state)
        {
            MSGC2S_PKDATA_SETPKSTATE setstate = new MSGC2S_PKDATA_SETPKSTATE();
            setstate.cPKState = (byte)state;
            setstate.cClientForce = 0;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(setstate));
        }
        UpdatePKState();
    }
}
