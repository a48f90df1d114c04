/*
 * Shows a script dialog sent by the server. Static ShowBox stores the message and sets needUpdate,
 * and the window's next FixedUpdate fills in the title, text and up to five option buttons. A
 * clicked button name maps through ht to a slot. ClickLink sends the chosen option's select
 * message, while Close goes through Hide, which sends a cancel for the open script and clears the
 * static state.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITalkBox : UIWindow
{
    #region System		
	UILabel labTitle;
	UILabel labDesc;
    bool bInit = false;
    /// <summary>
    /// Slots L1 to L5. Each stores the index into dataInfo.data of the option it currently shows.
    /// </summary>
    LinkInfo[] links = new LinkInfo[5];
    struct LinkInfo
    {
        public GameObject obj;
        public int index;

        /// <summary>
        /// Hiding passes the default index 0, so a hidden slot still maps to data entry 0.
        /// </summary>
        public void SetActive(bool bshow, int index = 0)
        {
            if (obj != null)
                obj.SetActive(bshow);
            this.index = index;
        }

        public void SetString(int lanID)
        {
            if (obj != null)
                obj.transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(lanID);
        }
    }

    public override void InitUI()
    {
        this._Init();
    }
    void _Init()
    {
        if (!bInit)
        {
            labTitle = this.transform.FindChild("_title").GetComponent<UILabel>();
            labDesc = this.transform.FindChild("_desc").GetComponent<UILabel>();
            links[0].obj = this.transform.FindChild("L1").gameObject;
            links[1].obj = this.transform.FindChild("L2").gameObject;
            links[2].obj = this.transform.FindChild("L3").gameObject;
            links[3].obj = this.transform.FindChild("L4").gameObject;
            links[4].obj = this.transform.FindChild("L5").gameObject;
        }
    }
    #region Ex
    static int curScriptID = 0;
    static int curNpcID = 0;
    static MSGS2C_OPENNEWTALKBOX dataInfo;
    static bool needUpdate = false;
    static Dictionary<string, int> ht = new Dictionary<string, int>(6)
    {
        {"L1", 0},
        {"L2", 1},
        {"L3", 2},
        {"L4", 3},
        {"L5", 4},
        {"Close", 5},
    };


    /// <summary>
    /// Cancels the script before clearing curScriptID, because CancelSelect sends nothing once the
    /// ID is zero.
    /// </summary>
    public override void Hide()
    {
        CancelSelect();
        curNpcID = 0;
        curScriptID = 0;
        dataInfo = null;
        base.Hide();
    }


    public void _OnClick(string btnName)
    {
        int index = 0;
        if (btnName != null && ht.TryGetValue(btnName, out index))
        {
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    ClickLink(index);
                    break;
                case 5:
                    Hide();
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
    #endregion
    #region Event
    public static void ShowBox(MSGS2C_OPENNEWTALKBOX info)
    {
        dataInfo = info;
        curScriptID = info.nScriptID;
        curNpcID = info.nNpcID;
        needUpdate = true;
    }

    /// <summary>
    /// Copies the extended message's fields into the plain message type so both kinds go through
    /// one display path.
    /// </summary>
    public static void ShowBox(MSGS2C_OPENNEWTALKBOXEX info)
    {
        dataInfo = new MSGS2C_OPENNEWTALKBOX();
        dataInfo.nScriptID = info.nScriptID;
        dataInfo.nNpcID = info.nNpcID;
        dataInfo.ucStyle = info.ucStyle;
        dataInfo.ucNPCtext = info.ucNPCTextIndex;
        dataInfo._talk = info._talk;
        dataInfo._talkParams = info._talkParams;
        dataInfo.num = info.num;
        dataInfo.data = info.data;
        ShowBox(dataInfo);
    }
    #endregion
    /// <summary>
    /// Only the latest ShowBox before a tick is shown, since each call overwrites dataInfo.
    /// </summary>
    void FixedUpdate()
    {
        if (needUpdate)
        {
            needUpdate = false;
            MyShow();
        }
    }
    void MyShow()
    {
        if (dataInfo != null)
        {
            labTitle.text = UnitySingleton<DataManager>.Instance.GetString((int)dataInfo.ucNPCtext);
            labDesc.text = UnitySingleton<DataManager>.Instance.GetString((int)dataInfo._talk, dataInfo._talkParams);
            for (int i = 0; i < 5; ++i)
            {
                links[i].SetActive(false);
            }
            // Each option's _value picks its slot: _value 3 places option i in L3 (slot 2) and
            // records i there. Only values up to 5 are placed.
            for (int i = 0; i < dataInfo.num; ++i)
            {
                int idx = dataInfo.data[i]._value - 1;
                if (idx < 5)
                {
                    links[idx].SetActive(true, i);
                    links[idx].SetString((int)dataInfo.data[i]._text);
                }
            }
        }
    }

    static void CancelSelect()
    {
        if (curScriptID == 0)
        {
            return;
        }

        MSGC2S_TALKBOXSELECT msg = new MSGC2S_TALKBOXSELECT();
        msg.nScriptID = curScriptID;
        msg.nSelectRet = -1;
        msg.para[0] = 0;
        msg.para[1] = 0;
        msg.para[2] = curNpcID;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>
    /// Maps the slot back to the data index it recorded. Type 1 sends the option's _value as the
    /// selection, and type 4 sends its two parameters. Any other type still sends the message
    /// without setting its fields.
    /// </summary>
    void ClickLink(int i)
    {
        if (dataInfo != null)
        {
            if (i > 5)
                return;
            i = links[i].index;
            if (dataInfo.data.Length > i)
            {
                NewQuestInfo info = dataInfo.data[i];
                MSGC2S_TALKBOXSELECT msg = new MSGC2S_TALKBOXSELECT();
                switch (info._type)
                {
                    case 1:
                        msg.nScriptID = curScriptID;
                        msg.nSelectRet = info._value;
                        msg.cmd = info._type;
                        msg.para[0] = 0;
                        msg.para[1] = 0;
                        msg.para[2] = curNpcID;
                        break;
                    case 4:
                        msg.nScriptID = curScriptID;
                        msg.nSelectRet = 0;
                        msg.cmd = info._type;
                        msg.para[0] = info._param_4;
                        msg.para[1] = info._param_5;
                        msg.para[2] = curNpcID;
                        break;
                    default:
                        break;
                }
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                // base.Hide skips this class's Hide, so no cancel is sent after a choice and the
                // static script and NPC ids stay set.
                base.Hide();
            }
        }
    }
}
