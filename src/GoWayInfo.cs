/*
 * Describes an XML-mapped record, with root element GOWAY, whose OpenType picks the action GoWay
 * performs. Type 1 opens a UI window, 2 sends the main player to an NPC, 3 asks the server to run
 * a script, and 4 enters or creates a matchmaking room. When functionLimitID is nonzero, a
 * function-limit check runs first. Static state shared by all instances holds per-window callbacks
 * from SetGoWayInfo and a pending reopen target from SetReOpenInfo. DisposeOpen hands that target
 * to UIManager and clears it. OpenUI builds a throwaway instance with OpenType 1 to open a window
 * from code.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("GOWAY")]
public class GoWayInfo {
    [XmlAttribute("OpenType")]
    public int OpenType;
    [XmlAttribute("UIID")]
    public int UIID;
    [XmlAttribute("BtnLan")]
    public int BtnLan;
    [XmlAttribute("SpecialType")]
    public int SpecialType;
    [XmlAttribute("SpecialType2")]
    public int SpecialType2;
    [XmlAttribute("FunctionLimitID")]
    public int functionLimitID;
    [XmlAttribute("RunScriptID")]
    public int RunScriptID;
    [XmlAttribute("RunScriptClientID")]
    public int RunScriptClientID;
    [XmlAttribute("FindNPC")]
    public string FindNPC = string.Empty;

    /// <summary>
    /// Callbacks keyed by window id. DisposeOpen invokes the matching one with this instance before
    /// the already-open check, so it runs even when the window is showing.
    /// </summary>
    static Dictionary<UI_ID_NAME, OnGoWayInfo> onOpenEvent = new Dictionary<UI_ID_NAME, OnGoWayInfo>();
    /// <summary>
    /// Pending reopen target and its data. They are static, so every instance shares them, and the
    /// next DisposeOpen that reaches the open step consumes and resets them.
    /// </summary>
    static UI_ID_NAME reOpenID = UI_ID_NAME.NULL;
    static object reOpenData = null;
    //这是个小程序接口，用于代替GO
    public static void OpenUI(UI_ID_NAME id, int spID1 = 0, int spID2 = 0) {
        // OpenType 1 routes GoWay into DisposeOpen. functionLimitID stays 0, so no function-limit
        // check runs.
        GoWayInfo goInfo = new GoWayInfo();
        goInfo.OpenType = 1;
        goInfo.UIID = (int)id;
        goInfo.SpecialType = spID1;
        goInfo.SpecialType2 = spID2;
        goInfo.GoWay();
    }

    public static void SetGoWayInfo(UI_ID_NAME uiID, OnGoWayInfo _event) {
        // Indexer assignment replaces any callback already registered for the same window.
        onOpenEvent[uiID] = _event;
    }

    public static void SetReOpenInfo(UI_ID_NAME ui_id,object data) {
        reOpenID = ui_id;
        reOpenData = data;
    }

    /// <summary>
    /// Returns false when the window is already showing or the scene blocks it. Otherwise it
    /// returns UIManager.Open's result.
    /// </summary>
    bool DisposeOpen(int lastID = 0,object objUIData = null) {
        bool hasUI = UnitySingleton<UIManager>.Instance.HasThisUI((UI_ID_NAME)UIID);
        // UI_RESOURCE and UIRecharge are treated as not open, so they go through the open path
        // again even while shown.
        if (UIID == (int)UI_ID_NAME.UI_RESOURCE) {
            hasUI = false;
        }
        if (UIID == (int)UI_ID_NAME.UIRecharge) {
            hasUI = false;
        }
        // This mutates the instance: SpecialType 0 becomes 1 for every window except UIMall, so
        // OpenUI(id) with the default spID1 ends with SpecialType 1.
        if (SpecialType == 0 && UIID != (int)UI_ID_NAME.UIMall) {
            SpecialType = 1;
        }
        if (UIID == (int)UI_ID_NAME.UI_ARENABORDER) {
            // In these three server scene types the arena border window is refused with tip
            // 540100. Because this returns before the callback, the callback is not invoked.
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND) {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540100));
                return false;
            }
        }
        if (onOpenEvent.ContainsKey((UI_ID_NAME)UIID)) {
            onOpenEvent[(UI_ID_NAME)UIID].Invoke(this);
        }
        // An early return here leaves any pending reopen target stored for a later open.
        if (hasUI) {
            return false;
        }

        // The main base window swaps the UI camera for the second one before opening.
        if (UIID == (int)UI_ID_NAME.UI_MAINBASE) {
            UnitySingleton<UIManager>.Instance.HideUICamera();
            UnitySingleton<UIManager>.Instance.ShowUICamera2();
        }

        // A positive lastID overrides whatever SetReOpenInfo stored.
        if (lastID > 0) {
            reOpenID = (UI_ID_NAME)lastID;
            reOpenData = objUIData;
        }

        // The reopen info is passed and then cleared, so a stored target applies to one open only.
        UIManager.SetUIReOpenData(reOpenID, (UI_ID_NAME)UIID, reOpenData);
        reOpenID = UI_ID_NAME.NULL;
        reOpenData = null;

        return UnitySingleton<UIManager>.Instance.Open((UI_ID_NAME)UIID);
    }

    void SendScriptToServer() {
        MSGC2S_RUNCLIENTSCRIPT msg = new MSGC2S_RUNCLIENTSCRIPT();
        msg.scriptid = RunScriptID;
        msg.clientid = RunScriptClientID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Returns false only when the function limit refuses or DisposeOpen returns false. Types 2–4
    /// return true whatever their outcome, and an unknown OpenType does nothing and returns true.
    /// </summary>
    public bool GoWay(int lastID = 0,object reUIData = null) {
        if (functionLimitID != 0) {
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(functionLimitID, true)) {
                return false;
            }
        }
        switch (OpenType) {
            case 1:
                return DisposeOpen(lastID, reUIData);
            case 2:
                UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(FindNPC);
                break;
            case 3:
                SendScriptToServer();
                break;
            case 4:
                // Type 4 reuses UIID as the room index.
                StartCopyRoom(UIID);
                break;
        }
        return true;
    }

    /// <summary>
    /// Branches on the team leader id. If the main player leads, it sends a team-enter request. If
    /// someone else leads, it shows message tip 150871. If the leader id is 0, it creates a match.
    /// </summary>
    void StartCopyRoom(int id) {
        if (UnitySingleton<TeamManager>.Instance.teamLeaderID == UnitySingleton<PlayerManager>.Instance.MainPlayerID) {//本身是队长
            MSGC2S_MATCHROOM_TEAMENTER enterRoom = new MSGC2S_MATCHROOM_TEAMENTER();
            enterRoom.index = id;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(enterRoom));
        }
        else if (UnitySingleton<TeamManager>.Instance.teamLeaderID != 0 && UnitySingleton<TeamManager>.Instance.teamLeaderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID) {//本身不是队长，有队伍
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150871, MessageDisposType.NULL, null);
        }
        else {//本身没有队伍，创建匹配
            MSGC2S_CREATEMATCH match = new MSGC2S_CREATEMATCH();
            match.index = id;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_CREATEMATCH>(match);
        }
    }
}
