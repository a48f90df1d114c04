/*
 * Runs the invitation-code panel: it shows the player's own code and lets them bind another code,
 * claim the bind reward or open the reward window. The static RedTip, bindRedTip and bRefresh
 * flags are shared with other code; setting bRefresh makes the next FixedUpdate recompute the
 * flags and update the two highlight objects. CheckRedTip combines the bind-reward check here with
 * UIInvitationReward.CheckRedTip.
 */
using UnityEngine;


public class UIInvitation : MonoBehaviour
{
    bool bInit;
    UILabel labCode;
    UIInput input;
    GameObject redTip1;
    GameObject redTip2;

    /// <summary>
    /// Set by CheckRedTip: true when either the bind reward or an invitation reward can be claimed.
    /// </summary>
    public static bool RedTip = false;
    public static bool bindRedTip = false;
    public static bool bRefresh = false;

    void Init()
    {
        if (bInit) return;
        bInit = true;
        labCode = transform.FindChild("Label").GetComponent<UILabel>();
        input = transform.FindChild("Input").GetComponent<UIInput>();
        redTip1 = transform.FindChild("Btn_Reward/RedTip").gameObject;
        redTip2 = transform.FindChild("Btn_Get/shansuo").gameObject;
    }

    public void Show()
    {
        Init();

        labCode.text = (int)UnitySingleton<DataManager>.Instance.selfInviteCode + string.Empty;
        

        UpdateRedTip();    
        gameObject.SetActive(true);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Reward":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIInvitationReward);
                break;
            case "Btn_Get":
                // A bindInviteCode of 0 is taken as no bound code, so a message tip is shown
                // instead of the reward request.
                if (UnitySingleton<DataManager>.Instance.bindInviteCode == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 180279);
                    return;
                }
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NRELATION_BEINVITEREWARD>();
                break;
            case "Btn_Use":
                // Non-numeric, negative or too-large input leaves tempCode at 0.
                uint tempCode = 0;
                uint.TryParse(input.value,out tempCode);

                // Binding is refused at or above LevelLimit: with a limit of 30, level 30 gets the
                // tip and level 29 goes on. With no MainPlayer the level check is skipped.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<DataManager>.Instance.invitationConfig.LevelLimit <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
                {

                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, string.Format(UnitySingleton<DataManager>.Instance.GetString(150870), UnitySingleton<DataManager>.Instance.invitationConfig.LevelLimit));
                    
                    return;
                }

                if (tempCode == UnitySingleton<DataManager>.Instance.selfInviteCode)
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 180276);
                    return;
                }

                // With no code bound (bindInviteCode 0), empty or non-numeric input parses to 0
                // and is stopped here.
                if (tempCode == UnitySingleton<DataManager>.Instance.bindInviteCode )
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 180278);
                    return;
                }
                MSGC2S_NRELATION_INVITEBIND msg = new MSGC2S_NRELATION_INVITEBIND();
                msg.nInviteCode = tempCode;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                

                break;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            
            UpdateRedTip();
        }
    }

    /// <summary>
    /// CheckRedTip updates both static flags before the SetActive calls read them.
    /// </summary>
    void UpdateRedTip()
    {
        CheckRedTip();
        Init();
        redTip1.SetActive(UIInvitationReward.RedTip);
        redTip2.SetActive(bindRedTip);
    }

    /// <summary>
    /// The OR short-circuits: when the bind check is true, UIInvitationReward.CheckRedTip is not
    /// called, so its RedTip and per-type list keep their earlier values.
    /// </summary>
    public static bool CheckRedTip()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            return RedTip = CheckRedTip_() || UIInvitationReward.CheckRedTip();
        else
            return RedTip = false;
    }

    /// <summary>
    /// 是否可以领绑定奖励
    /// </summary>
    /// <returns></returns>
    public static bool CheckRedTip_()
    {
        // True when the player int named by the config's ScriptName is 0 and a code is bound; the
        // result is also stored in bindRedTip. With no MainPlayer, bindRedTip is left unchanged.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            return bindRedTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.invitationConfig.ScriptName) == 0 && UnitySingleton<DataManager>.Instance.bindInviteCode != 0;
        else
            return false;
    }


}
