/*
 * Shows the player's blacklist as a grid of reused row objects, lets the player select one row,
 * and asks for confirmation before sending a request to remove that entry or the whole list. Show
 * looks up child objects once, hides the selection marker and button panel, then SetData rebuilds
 * the rows from DataManager.Instance.BlackList. Clicks arrive by object name through _OnClick, and
 * a confirmed dialog calls OnEvnetSend, which sends the delete message. Results come back through
 * the static fields bDelAll, bDelOne and delID, which FixedUpdate polls and clears, so other code
 * can refresh this view without holding a reference to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBlackList : MonoBehaviour {

    /// <summary>
    /// Guards Init so the child lookups run only once, even though Show can be called many times.
    /// </summary>
    private bool bInit = false;

    private UILabel labCount;
    private GameObject itemBlack;
    private GameObject objBtn;

    /// <summary>
    /// A single marker transform that is reparented under the selected row, so at most one row
    /// looks checked.
    /// </summary>
    private Transform check;

    /// <summary>
    /// Pool of row objects that grows to the largest list seen and never shrinks; surplus rows are
    /// hidden rather than destroyed.
    /// </summary>
    List<GameObject> showList = new List<GameObject>();
    /// <summary>
    /// Maps a row name ("black_" plus id) to its transform so CheckMark can find the row from a
    /// clicked name.
    /// </summary>
    Dictionary<string, Transform> checkList = new Dictionary<string, Transform>();
    private UIGrid grid;
    /// <summary>
    /// Id of the selected entry, or 0 when nothing is selected.
    /// </summary>
    uint checkID = 0;
    /// <summary>
    /// Static request fields set from outside this view; FixedUpdate consumes each one once and
    /// resets the flag.
    /// </summary>
    public static uint delID = 0;
    public static bool bDelOne = false;
    public static bool bDelAll = false;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        this.labCount = this.transform.FindChild("Lab_Count").GetComponent<UILabel>();
        this.itemBlack = this.transform.FindChild("Item_Black").gameObject;
        this.objBtn = this.transform.FindChild("ObjOperate").gameObject;
        this.check = this.transform.FindChild("tranCheck");
        this.grid = this.transform.FindChild("Panel_Friend/Grid").GetComponent<UIGrid>();
    }

    public void Show()
    {
        Init();
        this.check.gameObject.SetActive(false);
        this.objBtn.SetActive(false);
        SetData();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取黑名单列表
    /// </summary>
    void SetData()
    {
        List<FriendInfo> blist = DataManager.Instance.BlackList;
       
        // Fills the count label from string 150717 with the current list size and the configured
        // BlackMax.
        this.labCount.text = string.Format(DataManager.Instance.GetString(150717), blist.Count, DataManager.Instance.miscConfig.friendsInfo.BlackMax);

        checkList.Clear();
        for (int i = 0; i < blist.Count; i++)
        {
            // Rows are created only when the list outgrows the pool. For example, a pool of 3 and
            // a list of 5 instantiates two more rows, and a later list of 2 reuses the first two
            // rows while the loop below hides the rest.
            if (i >= showList.Count)
            {
                GameObject go = GameObject.Instantiate(this.itemBlack);
                // Parents the row under the grid with unit scale and zero position so UIGrid can
                // lay it out.
                go.transform.parent = grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                showList.Add(go);
            }
            //赋值
            showList[i].name = "black_" + blist[i].id;
            showList[i].transform.FindChild("Lab_Name").GetComponent<UILabel>().text = blist[i].szName;
            showList[i].SetActive(true);
            // Two entries with the same id would give two rows with the same name; only the first
            // is kept for lookup.
            if(!checkList.ContainsKey(showList[i].name))
            {
                checkList.Add(showList[i].name, showList[i].transform);
            }
        }

        for (int i = blist.Count; i < showList.Count; i++)
        {
            showList[i].SetActive(false);
        }
        // Asks UIGrid to lay out again because the set of active rows has changed.
        this.grid.repositionNow = true;
        blist = null;
    }

    void UpdateDel(uint id)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            // Finds the row by name and hides only the first match.
            if (showList[i].name == "black_" + id)
            {
                showList[i].SetActive(false);
                break;
            }
        }
        // Clears the selection and hides the button panel, since the selected row may be the one
        // just removed.
        this.checkID = 0;
        this.objBtn.SetActive(false);
        this.grid.repositionNow = true;
    }

    void CheckMark(string name)
    {
        if (checkList.ContainsKey(name))
        {
            // Moves the marker into the clicked row so it appears on top of it.
            check.parent = checkList[name];
            check.localPosition = Vector3.zero;
            check.gameObject.SetActive(true);
            // Strips the prefix to recover the id, so "black_42" gives 42; uint.Parse throws if
            // what remains is not a number.
            this.checkID = uint.Parse(name.Replace("black_", string.Empty));
        }
    }

    public void _OnClick(string name)
    {
        // Rows are recognized by the prefix set in SetData, and every other name is treated as a
        // button.
        if (name.StartsWith("black_"))
        {
            //需要操作的物体
            this.objBtn.SetActive(true);
            CheckMark(name);
        }
        else
        {
            switch (name)
            {
                case "btn_Del":
                    // The confirmation text is formatted with the selected entry's name from
                    // GetBlack, and OnEvnetSend runs when the dialog closes.
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(DataManager.Instance.GetString(150720), DataManager.Instance.GetBlack(this.checkID).szName), MessageDisposType.DelBlack, OnEvnetSend);
                    break;
                case "btn_DelAll":
                    // An empty list shows a tip instead of opening the dialog.
                    if (DataManager.Instance.BlackList.Count == 0)
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(150721));
                        return;
                    }
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(150722), MessageDisposType.DelBlackAll, OnEvnetSend);
                    break;
            }
        }
    }

    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.DelBlackAll:
                // Only the OK button sends a request; other buttons leave the list unchanged.
                if (Event == EBtnType.OK)
                {
                    // Id 0 requests removal of every entry.
                    SendDelMsg(0);
                }
                break;
            case MessageDisposType.DelBlack:
                if (Event == EBtnType.OK)
                {
                    SendDelMsg(this.checkID);
                }
                break;
        }
    }

    void SendDelMsg(uint id)
    {
        MSGC2S_NRELATION_DEL msg = new MSGC2S_NRELATION_DEL();
        msg.id = id; //id 为 0 时删除全部
        msg.nType = (int)EFriendType.E_FRIEND_TYPE_BLACK_LIST;    //关系类型: 2 = 黑名单
        // Serializes the message and sends it on the game connection; the view changes only when
        // the static fields are set later.
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Delete-all reloads every row, while a single delete only hides the matching row.
        if (UIBlackList.bDelAll)
        {
            UIBlackList.bDelAll = false;
            SetData();
        }

        if (UIBlackList.bDelOne)
        {
            UIBlackList.bDelOne = false;
            UpdateDel(UIBlackList.delID);
        }
    }
}
