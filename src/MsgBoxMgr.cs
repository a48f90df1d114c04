/*
 * Queues and shows the game's message boxes and bottom tips. Each SHOWMSGBOX_TYPE value owns one
 * reusable ShowMsgBoxPar in MsgList. A Show call resets that slot, fills in text, button captions,
 * callbacks and parameters, then hands it to UI_ShowMessageBox; for bottom tips it instead drives
 * a single persistent tip unit, quest_text, in UI_TipsHolder. MSGUpdate, reached through Update,
 * shows the first pending slot while MsgBoxReady is false and then sets the flag true, and
 * CloseMessageBox clears a slot's type to release it. A slot is overwritten on every Show call, so
 * a second box of the same type replaces one still pending.
 */
using UnityEngine;
using System;

/// <summary>
/// Parameters for one message box. MsgBoxMgr keeps a single instance per box type and rewrites it
/// for each call, and MsgBoxType is NULL while the slot holds nothing waiting to be shown.
/// </summary>
public class ShowMsgBoxPar
{
     public SHOWMSGBOX_TYPE MsgBoxType;
     public string StrText;
     /// <summary>
     /// BtnTip1 and BtnTip2 hold MessageTipType values as ints; SetBtnName also uses BtnTip1 as a
     /// MessageManager id.
     /// </summary>
     public int BtnTip1;
     public int BtnTip2;
     public int tipId3;
     public int tipId4;
     public UILabel UILabelBtn1;
     public UILabel UILabelBtn2;
     public string StrBtn1;
     public string StrBtn2;
    public OnBtnDown OnBtn1;
    public OnBtnDown OnBtn2;

     public int TipId;
     /// <summary>
     /// Extra arguments for the box; ShowTiptopWindow puts its bool check flag at index 0.
     /// </summary>
     public object[] ParArray;
     public TIPS_TYPE TipType;

    public ShowMsgBoxPar()
    {
        Reset();
    }

    /// <summary>
    /// Leaves StrBtn1, StrBtn2, tipId3 and tipId4 as they were. A slot reused after
    /// ShowMessageBoxBtn3 or ShowEx2 therefore still carries that call's third label or extra
    /// button ids until something overwrites them. TipType returns to _Windows, not to 0.
    /// </summary>
    public void Reset()
    {
        StrText = "";
        BtnTip1 = 0;
        BtnTip2 = 0;
        OnBtn1 = null;
        OnBtn2 = null;
        TipId = 0;
        ParArray = null;
        MsgBoxType = SHOWMSGBOX_TYPE.NULL;
        TipType = TIPS_TYPE._Windows;
        UILabelBtn1 = null;
        UILabelBtn2 = null;
    }

    public void SetBtnName(string strBtn1, string strBtn2)
    {
        StrBtn1 = strBtn1;
        // The second label becomes the text of message BtnTip1 followed by strBtn2, so BtnTip1 has
        // to be set before this call.
        StrBtn2 = MessageManager.Get((uint)BtnTip1).text+strBtn2;
    }
}
public class MsgBoxMgr : BaseCtrl
{
    /// <summary>
    /// A countdown in MSGUpdate calls, not in seconds; when it reaches zero the common box is
    /// hidden and the queue is released.
    /// </summary>
    int waittime = 0;
    /// <summary>
    /// Indexed by (int)SHOWMSGBOX_TYPE, so the length of 999 covers every type below MAX. The
    /// constructor allocates all slots up front, so no lookup meets null.
    /// </summary>
    public ShowMsgBoxPar[] MsgList = new ShowMsgBoxPar[(int)SHOWMSGBOX_TYPE.MAX];
    
    public MsgBoxMgr()
    {
        for (int i = 0; i < (int)SHOWMSGBOX_TYPE.MAX; i++)
            MsgList[i] = new ShowMsgBoxPar();
        waittime = 0;
    }

    /// <summary>
    ///  btnTip1 = 1 确定 2 取消
    /// </summary>
    public void ShowMessageBox(uint msgid, MessageTipType btnTip1, OnBtnDown EventBtn1 = null, OnClickMsgEvent clickMsgCallback = null)
    {
        // Resolves msgid to its vText through MessageManager and defers to the string overload.
        ShowMessageBox(MessageManager.Get(msgid).vText, btnTip1, EventBtn1, clickMsgCallback);
    }
    public void ShowMessageBox(string strText, MessageTipType btnTip1, OnBtnDown EventBtn1 = null, OnClickMsgEvent clickMsgCallback = null)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.COMMON];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        // GetHashCode on an int-based enum returns its numeric value, so MessageOK is stored as 1;
        // the second button here is always MessageCanel (2).
        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = MessageTipType.MessageCanel.GetHashCode();

        // The same text is also pushed to the world-tip HUD, so each box shown through this method
        // leaves a HUD line as well.
        Add_HUD_VALUE(strText);
        // The first button runs Destroy before the caller's callback, so the callback runs after
        // this controller has been destroyed.
        msgMsg.OnBtn1 = (delegate()
        {
            Destroy();

            if (EventBtn1 != null)
                EventBtn1();

            
        });

        msgMsg.ParArray = null;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.COMMON;
        msgMsg.TipType = TIPS_TYPE._Windows;
        UI_ShowMessageBox(msgMsg);

    }

    /// <summary>
    /// Opens the WorldTipHUD UI on demand when its static G is unset, then adds the text to it.
    /// </summary>
    public void Add_HUD_VALUE(string strText)
    {
        if (UI_WorldTipHUD.G == null)
        {
            MyUIManager.Instance.OpenUI("WorldTipHUD");
        }

        // The localized common SkillNotEnoughEnergy text is dropped here and never reaches the
        // HUD.
        if (strText == MyLocalizationManager.GetModuleLanguage("common", "SkillNotEnoughEnergy"))
        {
            return;
        }
        UI_WorldTipHUD.G.AddTips_Message_Windows(strText);
    }

    #region  有3个按钮的通用型提示框  
    public void ShowMessageBoxBtn3(uint msgid, MessageTipType btnTip1, MessageTipType btnTip2, string strBtn3, OnBtnDown EventBtn1 = null, OnBtnDown EventBtn2 = null, OnBtnDown EventBtn3 = null)
    {
        ShowMessageBoxBtn3(MessageManager.Get(msgid).vText, btnTip1, btnTip2, strBtn3, EventBtn1, EventBtn2, EventBtn3);

    }
    public void ShowMessageBoxBtn3(string strText, MessageTipType btnTip1, MessageTipType btnTip2, string strBtn3, OnBtnDown EventBtn1 = null, OnBtnDown EventBtn2 = null, OnBtnDown EventBtn3 = null)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.COMMON];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        // The free-text third label is stored in StrBtn2, which Reset does not clear.
        msgMsg.StrBtn2 = strBtn3;

        msgMsg.OnBtn1 = (delegate()
        {
            //每个模块自己关闭窗口，防止弹出模块打开在之前模块之下
            if (EventBtn1 != null)
                EventBtn1();

        });

        msgMsg.OnBtn2 = (delegate()
        {

            if (EventBtn2 != null)
                EventBtn2();


        });

        msgMsg.ParArray = null;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.COMMON;
        msgMsg.TipType = TIPS_TYPE._Windows;
        UI_ShowMessageBox(msgMsg,2);

    }
    #endregion

    public void ShowTipBottomBox(string strText)
    {
        // A persistent tip left by ShowTipBottomBoxEx2 or ShowTipBottomBox2Ex is closed and
        // forgotten first, so it and this bottom box do not show together.
        if (quest_text != null)
        {
            MyUIManager.Instance.Close("UI_Tips");
            quest_text.Close();
            quest_text = null;
        }
        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.BOTTOMTIP];
        msgMsg.Reset();
        msgMsg.StrText = strText;
        msgMsg.ParArray = null;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.BOTTOMTIP;
        msgMsg.TipType = TIPS_TYPE._Special;
        // Goes through UI_ShowMessageBox, unlike the Ex2 variants, which only open UI_Tips.
        UI_ShowMessageBox(msgMsg);

    }
    public void ShowTipBottomBox(uint id)
    {
        ShowTipBottomBox(MessageManager.Get(id).vText);
    }
    /// <summary>
    /// Builds the text from id and pars through MsgToStr, which falls back to a dictionary entry
    /// when that yields null.
    /// </summary>
    public void ShowTipBottomBox(uint id, params object[] pars)
    {
        ShowTipBottomBox(MsgToStr(id, pars).text);
    }
    

    /// <summary>
    /// Does nothing unless a persistent tip exists. Otherwise it releases the BOTTOMTIP slot and
    /// refreshes the tips holder; unlike CloseTipBottomBox2, it leaves quest_text set.
    /// </summary>
    public void CloseTipBottomBox()
    {
        if (quest_text == null)
            return;

        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.BOTTOMTIP];

        msgMsg.BtnTip2 = 0;

        CloseMessageBox(msgMsg, 1);

        if (UI_TipsHolder.Instance != null)
            ((UI_TipsHolder)UI_TipsHolder.Instance).UpdateView();
        
    }
    public void ShowTipBottomBoxEx2(uint id, params object[] pars)
    {
            ShowTipBottomBoxEx2(MsgToStr(id, pars).text);
    }
    /// <summary>
    /// Creates the persistent tip on first use, with a trailing newline; after that it only updates
    /// the tip's text, which is passed without the newline.
    /// </summary>
    public void ShowTipBottomBoxEx2(string strText)
    {
        if (quest_text == null)
        {
            quest_text = (UI_TipsHolder.G as UI_TipsHolder).CreateTips(TIPS_TYPE._Special,strText+"\n");
        }
        else
        {
            
            (UI_TipsHolder.G as UI_TipsHolder).UpdateTips(quest_text, strText);
            
        }

        // The BOTTOMTIP slot is filled but not handed to UI_ShowMessageBox. Because MsgBoxType is
        // set, MSGUpdate still picks it up on its next pass while MsgBoxReady is false.
        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.BOTTOMTIP];
        msgMsg.Reset();
        msgMsg.StrText = strText;
        msgMsg.ParArray = null;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.BOTTOMTIP;
        msgMsg.TipType = TIPS_TYPE._Special;

        MyUIManager.Instance.Open("UI_Tips");
    }

    public void ShowTipBottomBox2(string strText)
    {
        ShowTipBottomBoxEx2(strText);
    }
    public void ShowTipBottomBox2(uint id)
    {
        // No uint-only Ex2 overload exists, so this binds to ShowTipBottomBoxEx2(uint, params
        // object[]) with an empty array, and the text still goes through MsgToStr.
        ShowTipBottomBoxEx2(id);
    }
    public void ShowTipBottomBox2(uint id, params object[] pars)
    {
        ShowTipBottomBoxEx2(id, pars);
    }

    public void ShowTipBottomBox2Ex(uint id, params object[] pars)
    {
        string strText;
        // With no pars the raw vText is used, skipping MsgToStr and its dictionary fallback.
        if (pars.Length == 0)
        {
            strText = MessageManager.Get(id).vText;
        }
        else
        {
            strText = MsgToStr(id, pars).text;
        }



        if (quest_text == null)
        {
            quest_text = (UI_TipsHolder.G as UI_TipsHolder).CreateTips(TIPS_TYPE._Special, strText + "\n");
        }
        else
        {
            (UI_TipsHolder.G as UI_TipsHolder).UpdateTips(quest_text, strText);
        }


        // Uses the BOTTOMTIP_2 slot, not BOTTOMTIP, so CloseTipBottomBox and CloseTipBottomBox2,
        // which release BOTTOMTIP, leave this slot pending.
        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.BOTTOMTIP_2];
        msgMsg.Reset();
        msgMsg.StrText = strText;
        msgMsg.ParArray = null;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.BOTTOMTIP_2;
        msgMsg.TipType = TIPS_TYPE._Special;

        MyUIManager.Instance.Open("UI_Tips");
    }

    /// <summary>
    /// The single persistent bottom tip shared by the Ex2, 2Ex and close methods; null means no
    /// such tip exists.
    /// </summary>
    UI_Holder.UITipsUnit quest_text = null;

    public void CloseTipBottomBox2()
    {

        // If the tips holder does not exist, quest_text stays set and the next Ex2 call updates
        // the old unit rather than creating a new one.
        if (UI_TipsHolder.Instance == null)
            return;
        if (quest_text == null)
            return;

        ((UI_TipsHolder)UI_TipsHolder.Instance).DestroyTips(quest_text);

        quest_text = null;
        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.BOTTOMTIP];

        msgMsg.BtnTip2 = 0;

        CloseMessageBox(msgMsg, 1);
    }
    
    /// <summary>
    /// Like ShowMessageBox but without the HUD copy or the Destroy call; it passes bCheck as
    /// ParArray[0] and also opens UI_Tips after queuing the box.
    /// </summary>
    public void ShowTiptopWindow(string strText, MessageTipType btnTip1, OnBtnDown EventBtn1 = null, bool bCheck = false)
    {
        ShowMsgBoxPar msgMsg = MsgList[(int)SHOWMSGBOX_TYPE.COMMON];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = MessageTipType.MessageCanel.GetHashCode();

        msgMsg.OnBtn1 = (delegate()
        {
          
            if (EventBtn1 != null)
                EventBtn1();

         
        });

        msgMsg.ParArray = new object[1];
        msgMsg.ParArray[0] = bCheck;
        msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.COMMON;
        msgMsg.TipType = TIPS_TYPE._Windows;
        UI_ShowMessageBox(msgMsg);

        MyUIManager.Instance.Open("UI_Tips");
    }




    /// <summary>
    /// A direct index into MsgList, so MAX or any value outside 0–998 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public  ShowMsgBoxPar GetPar(SHOWMSGBOX_TYPE MsgBoxType)
    {
        return MsgList[(int)MsgBoxType];
    }
    


	/// <summary>
	/// When the tips holder does not exist the message is dropped; otherwise it is added with a
	/// newline appended.
	/// </summary>
	public  void Add_TIPS(string msg)
    {        
        if (UI_TipsHolder.Instance != null)
        {
            ((UI_TipsHolder)UI_TipsHolder.Instance).AddTips(TIPS_TYPE._Windows, msg.ToString() + "\n");
        }
    
    }

    /// <summary>
    /// dt is passed on, but MSGUpdate counts calls rather than elapsed time.
    /// </summary>
    public  void Update(float dt)
    {
        MSGUpdate(dt);
    }

    public void MSGUpdate(float dt)
    {
        // Takes one tick off waittime per call; at zero the common box is hidden and MsgBoxReady
        // cleared, so pending slots can show again.
        if (waittime > 0)
        {
            waittime--;
            if (waittime <= 0)
            {
                MsgBoxReady = false;
                UI_Holder.Instance.mCommonmsgBox.Show(bShow: false);
            }
        }
        // Shows at most one slot per call, the first pending one in MsgList order, so a COMMON (1)
        // box goes ahead of BOTTOMTIP (2) and BOTTOMTIP_2 (3).
        if (!MsgBoxReady)
        {
            foreach (ShowMsgBoxPar msgMsg in MsgList)
            {
                if (msgMsg.MsgBoxType != SHOWMSGBOX_TYPE.NULL)
                {
                    if (this != null)
                    {  if (UI_Holder.Instance != null)
                    {
                        UI_Holder.Instance.Update_MsgBox(msgMsg);
                        // A BOTTOMTIP slot is displayed and then retagged on the box as
                        // BOTTOMTIP_2.
                        if (msgMsg.MsgBoxType == SHOWMSGBOX_TYPE.BOTTOMTIP)
                        {
                            UI_Holder.Instance.mCommonmsgBox.SetMsgBoxType(SHOWMSGBOX_TYPE.BOTTOMTIP_2);
                        }
                    }
                            }


                    // The slot is cleared and the queue blocked even when UI_Holder.Instance is
                    // null, in which case the box is consumed without being shown.
                    msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.NULL;
                    MsgBoxReady = true;

                    break;
                }
            }

        }

    }

	  /// <summary>
	  /// Closes only the first pending slot in MsgList order; later pending slots stay as they are.
	  /// </summary>
	  public void CloseMessageBox()
	{
		foreach (ShowMsgBoxPar msgMsg in MsgList)
		{
			if (CloseMessageBox(msgMsg)) break;
		}		
	}
	
	/// <summary>
	/// Returns false and changes nothing when the slot has no pending type. Otherwise it clears the
	/// slot, sets MsgBoxReady true and returns true. The common box itself is closed, with i passed
	/// as static_no, only when MsgBoxReady was false and the slot is not BOTTOMTIP.
	/// </summary>
	public bool CloseMessageBox(ShowMsgBoxPar msgMsg,uint i=0)
	{
		if (msgMsg.MsgBoxType == SHOWMSGBOX_TYPE.NULL)
                return false;
		

        if (MsgBoxReady == false && msgMsg.MsgBoxType != SHOWMSGBOX_TYPE.BOTTOMTIP)
        {

            UI_Holder.Instance.mCommonmsgBox.Close(static_no: i);

            msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.NULL;
            MsgBoxReady = true;
        }
        else
        {
            msgMsg.MsgBoxType = SHOWMSGBOX_TYPE.NULL;
            MsgBoxReady = true;
        }

		return true;
	}


    /// <summary>
    /// Sets only the text, first button and parameters. MsgBoxType stays NULL from Reset, so
    /// MSGUpdate's scan passes over this slot and showing rests on UI_ShowMessageBox alone. btnTip1
    /// defaults to 0, which matches no MessageTipType member.
    /// </summary>
    public void ShowM(SHOWMSGBOX_TYPE sType, string strText, MessageTipType btnTip1=0, params object[] pars)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();        
        msgMsg.ParArray = pars;

        UI_ShowMessageBox(msgMsg);

    }

    public void ShowForTime(SHOWMSGBOX_TYPE sType, string strText, double showTime, MessageTipType btnTip1= 0, MessageTipType btnTip2 = 0, params object[] pars)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();

        msgMsg.ParArray = pars;

        // Records the current UTC time elapsed since the Unix epoch, as converted by
        // NetManager.ConvertTimeSpan.
        Ctrl_UIMsg.startTime = NetManager.ConvertTimeSpan(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1));

        // showTime is truncated toward zero, so 4.9 becomes 4. Both values go to the
        // UI_SelectBeiShi manager whatever sType is.
        UI_SelectBeiShi.MANAGER.hideTime = (int)showTime;
        UI_SelectBeiShi.MANAGER.time2 = (int)showTime;

        UI_ShowMessageBox(msgMsg);

    }

    /// <summary>
    /// Same as ShowForTime except that the countdown goes to UI_ArenaFail's manager.
    /// </summary>
    public void ShowArenaFail(SHOWMSGBOX_TYPE sType, string strText, double showTime, MessageTipType btnTip1 = 0, MessageTipType btnTip2 = 0, params object[] pars)
    {
        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();
        msgMsg.StrText = strText;
        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        msgMsg.ParArray = pars;
        Ctrl_UIMsg.startTime = NetManager.ConvertTimeSpan(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1));
        UI_ArenaFail.MANAGER.hideTime = (int)showTime;
        UI_ArenaFail.MANAGER.time2 = (int)showTime;
        UI_ShowMessageBox(msgMsg);
    }
    #region 跨服战NPC.增加排序加成界面
	/// <summary>
	/// The two-button form of ShowM; both captions default to 0.
	/// </summary>
	public void ShowEx(SHOWMSGBOX_TYPE sType, string strText, MessageTipType btnTip1= 0, MessageTipType btnTip2 = 0, params object[] pars)
	{		

		ShowMsgBoxPar msgMsg = MsgList[(int)sType];
		msgMsg.Reset();
		
		msgMsg.StrText = strText;
		
		msgMsg.BtnTip1 = btnTip1.GetHashCode();		
		msgMsg.BtnTip2 = btnTip2.GetHashCode();

		msgMsg.ParArray = pars;

        UI_ShowMessageBox(msgMsg);

	}

    /// <summary>
    /// Stores four captions, the last two in tipId3 and tipId4, which Reset does not clear.
    /// </summary>
    public void ShowEx2(SHOWMSGBOX_TYPE sType, string strText, MessageTipType btnTip1 = 0, MessageTipType btnTip2 = 0, MessageTipType btnTip3 = 0, MessageTipType btnTip4 = 0, params object[] pars)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        msgMsg.tipId3 = btnTip3.GetHashCode();
        msgMsg.tipId4 = btnTip4.GetHashCode();
        msgMsg.ParArray = pars;

        UI_ShowMessageBox(msgMsg);

    }
    /// <summary>
    /// showTime defaults to 0, so UI_SelectBeiShi gets a hide time of 0 when the caller omits it.
    /// </summary>
    public void ShowForTimeEx(SHOWMSGBOX_TYPE sType,string strText,MessageTipType btnTip1 = 0, MessageTipType btnTip2=0, double showTime =0, params object[] pars)
    {
        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        msgMsg.ParArray = pars;
        Ctrl_UIMsg.startTime = NetManager.ConvertTimeSpan(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1));
        UI_SelectBeiShi.MANAGER.hideTime = (int)showTime;
        UI_SelectBeiShi.MANAGER.time2 = (int)showTime;
        UI_ShowMessageBox(msgMsg);
    }
    #endregion
    /// <summary>
    /// Same as ShowForTimeEx, with every argument required.
    /// </summary>
    public void ShowExTime(SHOWMSGBOX_TYPE sType, string strText,MessageTipType btnTip1,MessageTipType btnTip2,double showTime,params object[] pars)
    {
       
        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        msgMsg.ParArray = pars;
        Ctrl_UIMsg.startTime = NetManager.ConvertTimeSpan(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1));
        UI_SelectBeiShi.MANAGER.hideTime = (int)showTime;
        UI_SelectBeiShi.MANAGER.time2 = (int)showTime;
        UI_ShowMessageBox(msgMsg);

    }

    /// <summary>
    /// The four-caption timed variant; its timing works as in ShowForTime.
    /// </summary>
    public void ShowExTime2(SHOWMSGBOX_TYPE sType, string strText, MessageTipType btnTip1, MessageTipType btnTip2,MessageTipType btnTip3, MessageTipType btnTip4, double showTime, params object[] pars)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.BtnTip2 = btnTip2.GetHashCode();
        msgMsg.tipId3 = btnTip3.GetHashCode();
        msgMsg.tipId4 = btnTip4.GetHashCode();
        msgMsg.ParArray = pars;
        Ctrl_UIMsg.startTime = NetManager.ConvertTimeSpan(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1));
        UI_SelectBeiShi.MANAGER.hideTime = (int)showTime;
        UI_SelectBeiShi.MANAGER.time2 = (int)showTime;
        UI_ShowMessageBox(msgMsg);

    }


    public StrParam MsgToStr(uint msgid, params object[] pars)
    {
        // The text and parameters go in a par of their own, so a COMMON box that is pending but not
        // yet shown keeps its own.
        ShowMsgBoxPar msgMsg = new ShowMsgBoxPar();
        msgMsg.StrText = MessageManager.Get(msgid).vText;
        msgMsg.ParArray = pars;

        MyStringPro pro = new MyStringPro();

        // GetTipsStringList builds a StrParam from the text and pars. When it returns null, the
        // result comes from the StrParam stored under StrDictionary.id followed by the id, so for
        // msgid 42 the key ends in "42".
        StrParam str = pro.GetTipsStringList(msgMsg);

        if (str != null)
            return str;

        return StrParam.Get(StrDictionary.id + msgid.ToString());
    }


    #region  显示技能冷却被禁止等情况
    /// <summary>
    /// Same effect as ShowM.
    /// </summary>
    public void ShowCDNot(SHOWMSGBOX_TYPE sType, string strText, MessageTipType btnTip1 = 0, params object[] pars)
    {

        ShowMsgBoxPar msgMsg = MsgList[(int)sType];
        msgMsg.Reset();

        msgMsg.StrText = strText;

        msgMsg.BtnTip1 = btnTip1.GetHashCode();
        msgMsg.ParArray = pars;

        UI_ShowMessageBox(msgMsg);

    }
    #endregion

}
