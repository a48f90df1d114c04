/*
 * Edits offline auto-play settings: HP and MP percentage sliders, auto buy, relive, sell and eat
 * toggles, and seven pickup toggles. Show builds the control references once, fills the controls
 * from the shared settingMsg and shows the remaining offline time. Hide compares the controls with
 * settingMsg and sends a settings message only when something differs. Other code can set
 * bRefreshSetting, and the next FixedUpdate then reloads the controls from settingMsg.
 */
using UnityEngine;
public class UIOffLineSetting : MonoBehaviour {
    /// <summary>
    /// Last settings received, shared by all instances. InitAll creates an empty one if none has
    /// arrived yet, and TrySendSettingToServer compares the controls against it.
    /// </summary>
    public static MSGS2C_SETOFFLINEAF settingMsg;
    /// <summary>
    /// Set elsewhere to request a reload. FixedUpdate consumes it only after Init, so it stays
    /// pending until the panel has been built.
    /// </summary>
    public static bool bRefreshSetting = false;
    UILabel labOffTime;
    UISlider sliderHP;
    UILabel sliderHPValue;
    UISlider sliderMP;
    UILabel sliderMPValue;

    bool bInit = false;
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

		// Expects Panels and LabOffTime under this object, plus the slider and toggle paths listed
		// below.
		Transform p = transform.FindChild("Panels");

		sliderHP = p.FindChild("SliderHP").GetComponent<UISlider>();
		sliderHPValue = sliderHP.transform.FindChild("labValue").GetComponent<UILabel>();
		sliderMP = p.FindChild("SliderMP").GetComponent<UISlider>();
		sliderMPValue = sliderMP.transform.FindChild("labValue").GetComponent<UILabel>();
		labOffTime = transform.FindChild("LabOffTime").GetComponent<UILabel>();

        togBuy = p.FindChild("ObjTipBuyDrag/Toggle_B").GetComponent<UIToggle>();
        togAutoRelive = p.FindChild("ObjTipAutoRelive/Toggle_B").GetComponent<UIToggle>();
        togAutoSell = p.FindChild("ObjTipAutoSell/Toggle_B").GetComponent<UIToggle>();
        togAutoEat = p.FindChild("ObjTipAutoEat/Toggle_E").GetComponent<UIToggle>();
		togPick = p.FindChild("ObjTipAutoPick/Toggle_SQ").GetComponent<UIToggle>();
		togPickWhite = p.FindChild("ObjTipAutoPick/Toggle_S_0").GetComponent<UIToggle>();
		togPickBlue = p.FindChild("ObjTipAutoPick/Toggle_S_1").GetComponent<UIToggle>();
		togPickDrug = p.FindChild("ObjTipAutoPick/Toggle_S_2").GetComponent<UIToggle>();
		togPickMaterial = p.FindChild("ObjTipAutoPick/Toggle_S_3").GetComponent<UIToggle>();
		togPickGold = p.FindChild("ObjTipAutoPick/Toggle_S_4").GetComponent<UIToggle>();
		togPickOther = p.FindChild("ObjTipAutoPick/Toggle_S_5").GetComponent<UIToggle>();
    }


    public void Show()
    {
        Init();
        InitAll();
		// Shows the player's remaining offline time as formatted by Helper.SetHourTimeShow.
		labOffTime.text = MySingleton<Helper>.Instance.SetHourTimeShow(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OFFLINEAF_TIME"));
        this.gameObject.SetActive(true);
	}

    /// <summary>
    /// Any changed settings are sent before the panel hides.
    /// </summary>
    public void Hide()
    {
        TrySendSettingToServer();
        this.gameObject.SetActive(false);
    }

    void InitAll()
    {
        if (settingMsg == null)
        {
            settingMsg = new MSGS2C_SETOFFLINEAF();
        }
        SetSlider(sliderHP, sliderHPValue, settingMsg._autohp_prop);
        SetSlider(sliderMP, sliderMPValue, settingMsg._automp_prop);
        togBuy.value = settingMsg._autobuy == 1 ? true : false;
        togAutoRelive.value = settingMsg._autorelive == 1 ? true : false;
        togAutoSell.value = settingMsg._autosell == 1 ? true : false;
        togAutoEat.value = settingMsg._autodevour == 1 ? true : false;
        // Pickup list positions 0 to 6 map to the seven pickup toggles in this order;
        // TrySendSettingToServer uses the same order.
        togPick.value = settingMsg._autopickuplist[0] == 1 ? true : false;
        togPickWhite.value = settingMsg._autopickuplist[1] == 1 ? true : false;
        togPickBlue.value = settingMsg._autopickuplist[2] == 1 ? true : false;
        togPickDrug.value = settingMsg._autopickuplist[3] == 1 ? true : false;
		togPickMaterial.value = settingMsg._autopickuplist[4] == 1 ? true : false;
		togPickGold.value = settingMsg._autopickuplist[5] == 1 ? true : false;
		togPickOther.value = settingMsg._autopickuplist[6] == 1 ? true : false;
    }
    public void showNoTimeTip()
    {
        //只有离线狂暴时间少于一分钟才会弹出，故直接弹一分钟不足提示
        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(700101, 0);
    }

    #region UI
    /// <summary>
    /// Percentages of 0 or less are shown as 1; e.g. 0 gives the label 1% and slider 0.01.
    /// </summary>
    void SetSlider(UISlider slider, UILabel lab, int value)
    {
        if(value <= 0)
        {
            value = 1;
        }
        if(lab != null)
        {
            lab.text = value + "%";
        }
        if(slider != null)
        {
            slider.value = (float)value / 100;
        }
    }
    public void ChangeHp()
    {
        // Rounds up, so a slider at 0.333 shows 34%. The slider argument is null, so only the
        // label changes and the slider's own value is not written back.
        int value = Mathf.CeilToInt(sliderHP.value * 100);
        SetSlider(null, sliderHPValue, value);
    }
    public void ChangeMp()
    {
		int value = Mathf.CeilToInt(sliderMP.value * 100);
        SetSlider(null, sliderMPValue, value);
    }
    UIToggle togBuy;
	UIToggle togPick;
	UIToggle togPickWhite;
	UIToggle togPickBlue;
	UIToggle togPickDrug;
	UIToggle togPickMaterial;
	UIToggle togPickGold;
	UIToggle togPickOther;
    UIToggle togAutoSell;
    UIToggle togAutoRelive;
    UIToggle togAutoEat;

    void TrySendSettingToServer()
    {
        // Hide can run before Show has built the controls; in that case there is nothing to
        // compare.
        if(!bInit)
        {
            return;
        }

        bool bSend = false;
        // Slider values are rounded to the nearest whole percent by adding 0.005 before
        // truncating, e.g. 0.344 gives 34 and 0.346 gives 35; the same expression fills the
        // outgoing message.
        bSend = bSend || ((int)((sliderHP.value + 0.005f) * 100) != settingMsg._autohp_prop);
        bSend = bSend || ((int)((sliderMP.value + 0.005f) * 100) != settingMsg._automp_prop);
        // The chain stops checking once any field differs; a message is sent only if at least one
        // does.
        bSend = bSend || ((settingMsg._autobuy == 1) != togBuy.value);
        bSend = bSend || ((settingMsg._autorelive == 1) != togAutoRelive.value);
        bSend = bSend || ((settingMsg._autosell == 1) != togAutoSell.value);
        bSend = bSend || ((settingMsg._autodevour == 1) != togAutoEat.value);
        bSend = bSend || ((settingMsg._autopickuplist[0] == 1) != togPick.value);
        bSend = bSend || ((settingMsg._autopickuplist[1] == 1) != togPickWhite.value);
        bSend = bSend || ((settingMsg._autopickuplist[2] == 1) != togPickBlue.value);
        bSend = bSend || ((settingMsg._autopickuplist[3] == 1) != togPickDrug.value);
        bSend = bSend || ((settingMsg._autopickuplist[4] == 1) != togPickMaterial.value);
        bSend = bSend || ((settingMsg._autopickuplist[5] == 1) != togPickGold.value);
        bSend = bSend || ((settingMsg._autopickuplist[6] == 1) != togPickOther.value);

        if (bSend)
        {
            MSGC2S_SETOFFLINEAF msg = new MSGC2S_SETOFFLINEAF();
			msg._autohp_prop = (int)((sliderHP.value+0.005f) * 100);
			msg._automp_prop = (int)((sliderMP.value+0.005f) * 100);
            msg._autobuy = togBuy.value == true ? (byte)1 : (byte)0;
            msg._autorelive = togAutoRelive.value == true ? (byte)1 : (byte)0;
            msg._autosell = togAutoSell.value == true ? (byte)1 : (byte)0;
            msg._autodevour = togAutoEat.value == true ? (byte)1 : (byte)0;
            msg._autopickuplist[0] = togPick.value == true ? (byte)1 : (byte)0;
            msg._autopickuplist[1] = togPickWhite.value == true ? (byte)1 : (byte)0;
            msg._autopickuplist[2] = togPickBlue.value == true ? (byte)1 : (byte)0;

			msg._autopickuplist[3] = togPickDrug.value == true ? (byte)1 : (byte)0;
			msg._autopickuplist[4] = togPickMaterial.value == true ? (byte)1 : (byte)0;
			msg._autopickuplist[5] = togPickGold.value == true ? (byte)1 : (byte)0;
			msg._autopickuplist[6] = togPickOther.value == true ? (byte)1 : (byte)0;
            // settingMsg is left as it is here.
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
	}
    #endregion
	private void FixedUpdate()
	{
        // Any refresh request waits until Init has run, because InitAll writes to the controls.
        if(!bInit)
        {
            return;
        }
        if(bRefreshSetting)
        {
            bRefreshSetting = false;
            InitAll();
        }
	}
}
