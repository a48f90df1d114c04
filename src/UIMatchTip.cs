/*
 * Shows one prompt window for match-room server messages. ShowMessage first reads only msgtype
 * from the command body, then deserializes the same body again as the specific message. It stores
 * the room and match indexes, updates shared match state in DataManager, and calls showMessageTip.
 * showMessageTip opens the window with a 60-second countdown and the texts for curShow. _OnClick
 * picks a client message from the button name and curShow, sends it, and closes through base.Hide.
 * FixedUpdate counts down once per second and calls the Hide override at zero. That override sends
 * an ENTER_SINGLE message with oper 0 only when curShow is UIENTER_SINGLE.
 */
using UnityEngine;

public class UIMatchTip : UIWindow
{
    /// <summary>
    /// Which prompt is showing. It selects the texts in showMessageTip and the reply each button
    /// sends.
    /// </summary>
    public enum MatchMessageType
    {
        UINULL,
        UIMATCHROOM_INVITE,
        UIMATCHROOM_ENTER_SYN,
        UIMATCHROOM_FAIL,
        UIENTER_SINGLE,
        UIGODSDUSK_INVITE
    }



    UILabel labTip;
    UILabel labTime;
    UILabel labCancel;

    bool bInit;

    /// <summary>
    /// Seconds left. showMessageTip resets it to 60 and FixedUpdate lowers it by one each second.
    /// </summary>
    int showTime = 60;

    /// <summary>
    /// Room index from the last handled message. It is sent back, with matchIndex, in most replies.
    /// </summary>
    int index;


    int matchIndex;
    int nameID;
    int nPow;
    string playerName;
    /// <summary>
    /// Runs once, and on that first call also sets curShow to UINULL.
    /// </summary>
    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        labTip = this.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labTime = this.transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labCancel = this.transform.FindChild("Btn_Cancel/_Label").GetComponent<UILabel>();
        curShow = MatchMessageType.UINULL;
    }

    /// <summary>
    /// Picks the retry action in the fail prompt. With 1, OK requests a single entry and Cancel
    /// creates a match; with 2, OK creates a match.
    /// </summary>
    int CurType = 1;
    public void ShowMessage(CmdInfo info)
    {
        InitCompent();
        // The room-match window is closed before any message is handled, including types the
        // switch does not list.
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoomMatch);
        // Only the shared header is read here to get msgtype. Each case deserializes the body
        // again as its full message type.
        MSGS2C_MATCHROOM data = MySerializer.Deserialize<MSGS2C_MATCHROOM>(info.body);
        // An unlisted msgtype leaves the window and fields unchanged.
        switch(data.msgtype)
        {
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_INVITE:
                // Invites are shown only in the main city, family or uncharted scene types.
                // Elsewhere the window closes through the Hide override without updating curShow
                // or the indexes.
                if(SceneManager.CurServerSceneType == ServerSceneType.MisType_MainCity || SceneManager.CurServerSceneType ==  ServerSceneType.REGIONAI_TYPE_FAMILY ||SceneManager.CurServerSceneType ==   ServerSceneType.REGIONAI_TYPE_UNCHARTED)
                {
                    MSGS2C_MATCHROOM_INVITE msg = MySerializer.Deserialize<MSGS2C_MATCHROOM_INVITE>(info.body);
                    curShow = MatchMessageType.UIMATCHROOM_INVITE;
                    // The chained assignment stores msg.index both in DataManager.matchRoomID and
                    // in the index field used by replies.
                    index = UnitySingleton<DataManager>.Instance.matchRoomID=msg.index;
                    matchIndex = msg.matchindex;
                    playerName = msg.Playername;
                    showMessageTip(curShow);
                }                  
                else
                {
                    Hide();
                }
                return;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_ENTER:
                {
                    MSGS2C_MATCHROOM_ENTER_SYN msg = MySerializer.Deserialize<MSGS2C_MATCHROOM_ENTER_SYN>(info.body);
                    curShow = MatchMessageType.UIMATCHROOM_ENTER_SYN;
                    index = UnitySingleton<DataManager>.Instance.matchRoomID=msg.index;
                    matchIndex = msg.matchindex;
                    // Clears the match start time and match type in DataManager before the enter
                    // prompt is shown.
                    UnitySingleton<DataManager>.Instance.matchBeginTime = 0;
					UnitySingleton<DataManager>.Instance.MatchType = 0;
                    showMessageTip(curShow);
                }
                return;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_ENTER_FAIL:
                {
                    MSGS2C_MATCHROOM_FAIL msg = MySerializer.Deserialize<MSGS2C_MATCHROOM_FAIL>(info.body);
                    curShow = MatchMessageType.UIMATCHROOM_FAIL;
                    // Failure resets shared state to free with no match type and refreshes the
                    // matching indicator. It also closes both the room-match and team windows.
                    // index and matchIndex keep their values from earlier messages.
                    UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
                    UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
                    UnitySingleton<UIManager>.Instance.SetMatchingShow();
                    UnitySingleton<DataManager>.Instance.MatchTime = 0;
                    UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoomMatch);
                    UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMatchTeam);
                    UnitySingleton<DataManager>.Instance.matchBeginTime = 0;
					UnitySingleton<DataManager>.Instance.MatchType = 0;

                    showMessageTip(curShow);
                }
                return;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_ENTER_ONE:
                {
                    MSGS2C_MATCHROOM_ENTER_SIGNLE msg = MySerializer.Deserialize<MSGS2C_MATCHROOM_ENTER_SIGNLE>(info.body);
                    curShow = MatchMessageType.UIENTER_SINGLE;
                    // Same reset as on failure, but this case also stores the room and match
                    // indexes carried by the message.
                    UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
                    UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
                    UnitySingleton<UIManager>.Instance.SetMatchingShow();
                    UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoomMatch);
                    UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMatchTeam);
                    UnitySingleton<DataManager>.Instance.MatchTime = 0;
                    index = UnitySingleton<DataManager>.Instance.matchRoomID = msg.index;
                    matchIndex = msg.matchindex;
                    showMessageTip(curShow);
                }
                return;
        }
    }

    public void showMessageTip(MatchMessageType type)
    {
        // Opens the window before writing labels and restarts the 60-second count. updatetime is
        // not reset, so the first decrement can come sooner than a second.
        base.Show();
        showTime = 60;     
        Room_Info mFBInfo = null;
        if(UnitySingleton<DataManager>.Instance.matchRoomID != 0 && mFBInfo != null)
        {
            nameID = 0;
        }

        
        // Types not listed, UINULL and UIGODSDUSK_INVITE, leave the labels with their previous
        // texts.
        switch (type)
        {
            case MatchMessageType.UIMATCHROOM_INVITE:
                    {
                        labCancel.text = UnitySingleton<DataManager>.Instance.GetString(150109);
                        // The invite text comes from format 150110, filled with the inviter's name
                        // and the string for nameID.
                        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150110, new string[2] { playerName, UnitySingleton<DataManager>.Instance.GetString(nameID) });
                    }
                    break;
            case MatchMessageType.UIMATCHROOM_ENTER_SYN:
                    {
                        labCancel.text = UnitySingleton<DataManager>.Instance.GetString(150109);
                        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150111);
                    }
                     break;
            case MatchMessageType.UIMATCHROOM_FAIL:
                    {
                        // Fail and single-entry prompts share cancel label 150116, while invite
                        // and enter prompts use 150109.
                        labCancel.text = UnitySingleton<DataManager>.Instance.GetString(150116);
                        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150112);
                    }
                    break;
            case MatchMessageType.UIENTER_SINGLE:
                    {
                        labCancel.text = UnitySingleton<DataManager>.Instance.GetString(150116);
                        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150113);
                          
                    }
                    break; 
        }
    }


    float updatetime = 1;

    void FixedUpdate()
    {
        if(showTime <= 0)
        {
            // At zero the window closes through the Hide override, so an unanswered single-entry
            // prompt sends oper 0.
            Hide();
        }
        else
        {
            updatetime -= Time.deltaTime;
            if(updatetime < 0.01f)
            {
                updatetime = 1;
                showTime--;
                // After the first tick this shows "59" followed by string 150106.
                labTime.text = showTime.ToString() + UnitySingleton<DataManager>.Instance.GetString(150106);
            }
        }
    }
  

    public void _OnClick(string name)
    {
        switch(name)
        {
            // Every reply branch closes with base.Hide, which skips the override, so no oper 0
            // message follows a button reply.
            case "Btn_OK":
                {
                    switch (curShow)
                    {
                        case MatchMessageType.UIMATCHROOM_INVITE:
                                {
                                    MSGC2S_MATCHROOM_AGREE msg = new MSGC2S_MATCHROOM_AGREE();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }
                                break;
                        case MatchMessageType.UIMATCHROOM_ENTER_SYN:
                                {
                                    MSGC2S_MATCHROOM_ENTER_ACK msg = new MSGC2S_MATCHROOM_ENTER_ACK();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;

                                    msg.result = 1;

                                    // A timestamp in seconds: ServerTime divided by 1000 plus the
                                    // seconds left. With ServerTime 5,000,000 and 42 seconds left
                                    // it stores 5,042.
                                    UnitySingleton<DataManager>.Instance.matchSuccess = (int)(Global.ServerTime/1000+ showTime*((float)1.0f));
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }
                                break;
                        case MatchMessageType.UIMATCHROOM_FAIL:
                                {
                                    //再来一次
                                    if(CurType == 1)
                                    {
                                        // With CurType 1 the retry uses DataManager.matchRoomID,
                                        // not the index field, with oper 1.
                                        MSGC2S_MATCHROOM_ENTER_SINGLE msg = new MSGC2S_MATCHROOM_ENTER_SINGLE();
                                        msg.index = UnitySingleton<DataManager>.Instance.matchRoomID;
                                        msg.matchindex = matchIndex;
                                        // Logs the room and match indexes only when LOG.LogError
                                        // is enabled.
                                        if (LOG.LogError)
                                        {
                                            Debug.LogError(UnitySingleton<DataManager>.Instance.matchRoomID+ "=="+matchIndex);
                                        }
                                        msg.oper = 1;
                                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                        base.Hide();
                                    }
                                    else if(CurType == 2)
                                    {
                                        // With CurType 2 it asks to create a match for
                                        // matchRoomID. For any other CurType, OK sends nothing and
                                        // the window stays open.
                                        MSGC2S_CREATEMATCH msg = new MSGC2S_CREATEMATCH();

                                        msg.index = UnitySingleton<DataManager>.Instance.matchRoomID;
                                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                        base.Hide();
                                    }
                                }
                                break;
                        case MatchMessageType.UIENTER_SINGLE:
                                {
                                    MSGC2S_MATCHROOM_ENTER_SINGLE msg = new MSGC2S_MATCHROOM_ENTER_SINGLE();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;

                                    msg.oper = 1;
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }
                                break;							
						// This type only closes the window and sends nothing.
						case MatchMessageType.UIGODSDUSK_INVITE:							
								{									
									base.Hide();								
								}
								 break;
                    }
                }
                break;
            case "Btn_Cancel":
                {

                    switch (curShow)
                    {
                        // On Cancel an invite is answered with MATCHROOM_CANCEL, the enter prompt
                        // with ENTER_ACK result 0, and a single entry with oper 2.
                        case MatchMessageType.UIMATCHROOM_INVITE:
                                {
                                    MSGC2S_MATCHROOM_CANCEL msg = new MSGC2S_MATCHROOM_CANCEL();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }

                                break;
                        case MatchMessageType.UIMATCHROOM_ENTER_SYN:
                                {
                                    MSGC2S_MATCHROOM_ENTER_ACK msg = new MSGC2S_MATCHROOM_ENTER_ACK();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;

                                    msg.result = 0;
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }
                                break;
                        case MatchMessageType.UIENTER_SINGLE:
                                {
                                    MSGC2S_MATCHROOM_ENTER_SINGLE msg = new MSGC2S_MATCHROOM_ENTER_SINGLE();
                                    msg.index = index;
                                    msg.matchindex = matchIndex;
                                    msg.oper = 2;
                                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    base.Hide();
                                }
                                break;
                        case MatchMessageType.UIMATCHROOM_FAIL:
                                {
                                    if(CurType == 1)
                                    {
                                        // In the fail prompt with CurType 1, Cancel creates a
                                        // match. The window closes for any CurType.
                                        MSGC2S_CREATEMATCH msg = new MSGC2S_CREATEMATCH();
                                        msg.index = UnitySingleton<DataManager>.Instance.matchRoomID;
                                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                                    }
                                    base.Hide();

                                }
                                break;						
						case MatchMessageType.UIGODSDUSK_INVITE:
								{
									
									base.Hide();
								
								}
								 break;
                    }
                }
                break;
        }
    }


    /// <summary>
    /// The last prompt type. _OnClick and the Hide override read it, and closing the window does
    /// not clear it.
    /// </summary>
    MatchMessageType curShow = MatchMessageType.UINULL;
    public override void Hide()
    {
        // Only a single-entry prompt closed without a button, such as by timeout, sends oper 0. OK
        // sends oper 1 and Cancel sends oper 2.
        if (curShow == MatchMessageType.UIENTER_SINGLE)
        {
            MSGC2S_MATCHROOM_ENTER_SINGLE msg = new MSGC2S_MATCHROOM_ENTER_SINGLE();
            msg.index = index;
            msg.matchindex = matchIndex;
            msg.oper = 0;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        base.Hide();
    }
}
