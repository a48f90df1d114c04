/*
 * Displays spirit level data from a MSGS2C_MISC_SPIRIT_INFO message: bonus lines, summed fight
 * power, current and next level, and point progress. It also sends the level-up request. Incoming
 * data goes through the static SetData, which only stores the message and raises flags.
 * FixedUpdate consumes those flags once the component is initialized, redraws through SetUIData
 * and plays the level-up effect. CheckRedTip works from the same static message without any
 * instance, so it can run while the panel is closed.
 */
using UnityEngine;

public class UIShenge : MonoBehaviour
{
    public static MSGS2C_MISC_SPIRIT_INFO MyServerMsg = null;
    static bool up_data = false;
    static bool bShowEffect = false;
    static public bool HaveRedTip = false;

    /// <summary>
    /// HaveRedTip ends true only when the SPIRIT function is usable, a message is stored, the level
    /// config exists with a nonzero LevelUpPoint, and nPoint reaches it. For example, 120 points
    /// against 100 gives true.
    /// </summary>
    static public void CheckRedTip()
    {
        HaveRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(EnumFunction.SPIRIT, false))
        {
            return;
        }
        if (MyServerMsg == null)
        {
            return;
        }
        SpiritlistInfo config = UnitySingleton<DataManager>.Instance.GetSpiritInfo(MyServerMsg.nLevel);
        if (config == null || config.LevelUpPoint == 0)
        {
            return;
        }
        HaveRedTip = MyServerMsg.nPoint >= config.LevelUpPoint;
    }

    bool bInit = false;
    UIPanel Pan_panel;
    UILabel Lab_Exp;
    UISlider Sli_slider;
    UILabel LabPro;
    UILabel Lab_lvCurr;
    UILabel Lab_lvNext;
    UILabel Lab_zhanli;
    GameObject Spr_help;
    ParticleSystem effect;
    GameObject ObjRedPoint;
    bool ExpCanUp = false;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // The panel starts inactive during initialization, and Show activates it right after.
        gameObject.SetActive(false);
        LabPro = transform.Find("LabPro").GetComponent<UILabel>();
        Lab_lvCurr = transform.Find("Lab_LvCurr").GetComponent<UILabel>();
        Lab_lvNext = transform.Find("Lab_LvNext").GetComponent<UILabel>();
        Lab_zhanli = transform.Find("Lab_Fight").GetComponent<UILabel>();
        Lab_Exp = transform.Find("Lab_Exp").GetComponent<UILabel>();
        Sli_slider = transform.Find("Sli_Exp").GetComponent<UISlider>();
        ObjRedPoint = transform.FindChild("Btn_Upgrade/red_point").gameObject;
        Spr_help = transform.FindChild("Help").gameObject;
        Spr_help.gameObject.SetActive(false);
        effect = transform.FindChild("UpEffect").GetComponent<ParticleSystem>();
    }

    public void ShowHelp()
    {
        Spr_help.gameObject.SetActive(true);
    }

    public void CloseHelp()
    {
        Spr_help.gameObject.SetActive(false);
    }

    public void Show()
    {
        InitComponent();
        // Clearing the flag here drops any level-up effect requested before the panel was opened.
        bShowEffect = false;
        gameObject.SetActive(true);
        // Only sends the request; the display changes when SetData next stores a message and
        // FixedUpdate sees up_data.
        AskData();
    }

    static public void AskData()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_SPIRIT_INFO>(); 
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void StringEmpty()
    {
        LabPro.text = string.Empty;
        Lab_lvCurr.text = string.Empty;
        Lab_lvNext.text = string.Empty;
        Lab_zhanli.text = string.Empty;
        Lab_Exp.text = string.Empty;
        Sli_slider.value = 1f;
        ObjRedPoint.SetActive(false);
    }

    private void SetUIData()
    {
        SpiritlistInfo info = UnitySingleton<DataManager>.Instance.GetSpiritInfo(MyServerMsg.nLevel);
        if (info == null)
        {
            StringEmpty();
            return;
        }
        int needponit = info.LevelUpPoint;
        string str_addto = string.Empty;
        float fight = 0;
        ExpCanUp = false;

        int occupationType = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);

        for (int i = 0; i < info.list.Count; i++)
        {
            if (!string.IsNullOrEmpty(str_addto))
            {
                str_addto += "\n";
            }
            str_addto += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(info.list[i].type, info.list[i].value);
            // Each bonus adds one text line and its fight power. The total is rounded up, so 12.3
            // shows as 13.
            fight += MySingleton<Helper>.Instance.GetFightPower(occupationType, info.list[i].type, info.list[i].value, false);
        }

        LabPro.text = str_addto;
        Lab_zhanli.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100610), Mathf.CeilToInt(fight));
        Lab_lvCurr.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531025), MyServerMsg.nLevel);
        // A LevelUpPoint of 0 fills the next-level and points labels with fixed strings, sets a
        // full slider and hides the red point. TryToSendUpMsg then refuses with tip 100102.
        if (needponit == 0)
        {
            Lab_lvNext.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150517));
            Lab_Exp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100102));
            Sli_slider.value = 1f;
            ObjRedPoint.SetActive(false);
        }
        else
        {
            Lab_lvNext.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531025), MyServerMsg.nLevel + 1);
            Lab_Exp.text = MyServerMsg.nPoint + "/" + needponit;
            // Progress is nPoint / needponit, so 30 of 120 gives 0.25. ExpCanUp, which
            // TryToSendUpMsg reads, becomes true once points reach the requirement.
            Sli_slider.value = MyServerMsg.nPoint * 1f / needponit;
            ExpCanUp = MyServerMsg.nPoint >= needponit;
            ObjRedPoint.SetActive(ExpCanUp);
        }
    }

    /// <summary>
    /// Relies on MyServerMsg and on the ExpCanUp value from the last SetUIData; the level-up
    /// request carries no fields.
    /// </summary>
    public void TryToSendUpMsg()
    {
        SpiritlistInfo info = UnitySingleton<DataManager>.Instance.GetSpiritInfo(MyServerMsg.nLevel);
        if (info.LevelUpPoint == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100102));
            return;
        }
        if (!ExpCanUp)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(1000007));
            return;
        }
        MSGC2S_MISC_SPIRIT_LEVEL_UP msg = new MSGC2S_MISC_SPIRIT_LEVEL_UP();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    private void PlayUpEffect()
    {
        effect.Play();
    }

    static public void SetData(MSGS2C_MISC_SPIRIT_INFO server_msg)
    {
        MyServerMsg = server_msg;
        // Only nIsLevelUp equal to 1 requests the effect, and up_data asks FixedUpdate for a
        // redraw.
        bShowEffect = MyServerMsg.nIsLevelUp == 1;
        up_data = true;
    }

    bool bChangeEffectRender = false;

    void FixedUpdate()
    {
        if (!bInit)
        {
            return;
        }

        // Flags that SetData raised before initialization wait here until the first FixedUpdate
        // after InitComponent.
        if (up_data)
        {
            up_data = false;
            if (MyServerMsg != null)
            {
                SetUIData();
            }
        }

        if (bShowEffect)
        {
            bShowEffect = false;
            PlayUpEffect();
        }

        // Runs once per instance, on its first initialized FixedUpdate. Both effect objects get an
        // SZUIRenderQueueToWidget, and UpEffect gets a larger offset (10) than Frame/effect00 (2).
        if (!bChangeEffectRender)
        {
            bChangeEffectRender = true;

            SZUIRenderQueueToWidget sq0 = transform.FindChild("Frame/effect00").gameObject.AddComponent<SZUIRenderQueueToWidget>();
            sq0.changeWithChild = true;
            sq0.renderoffset = 2;

            SZUIRenderQueueToWidget sq1 = transform.FindChild("UpEffect").gameObject.AddComponent<SZUIRenderQueueToWidget>();
            sq1.changeWithChild = true;
            sq1.renderoffset = 10;
        }
    }
}
