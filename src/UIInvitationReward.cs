/*
 * Window listing invitation rewards by category: one button per InvitationSet in the config, with
 * a checkmark on the selected one, and a wrapping scroll list that reuses six
 * Item_InvitationReward rows for that set's queue. CheckRedTip scans every entry of every set and
 * marks a set in the static redList when its value has reached FinalValue and its reward flag is
 * 0; RedTip is set if any entry matched. Setting the static bRefresh makes FixedUpdate reload the
 * current set and redraw the highlights. GetAll sends the claim-all request only when RedTip is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInvitationReward : UIWindow
{
    bool bInit;
    UIScrollView panel;
    UIMyWrapContent uiWrap;
    GameObject itemBtn;
    Transform check;
    GameObject redTip;

    UIGrid gridBtn;

    /// <summary>
    /// The digit after Item_Reward in each row's name is its index in this array.
    /// </summary>
    Item_InvitationReward[] itemReward = new Item_InvitationReward[6];

    List<InvitationQueue> dataList = new List<InvitationQueue>();

    /// <summary>
    /// Static and keyed by ScriptEnum; only true is ever stored, so a key's presence alone marks a
    /// set with something to claim.
    /// </summary>
    static Dictionary<int, bool> redList = new Dictionary<int, bool>();
    int curType = 0;
    public static bool RedTip = false;
    public static bool bRefresh = false;
    public static bool bRefreshAll = false;

    /// <summary>
    /// Keyed by button name (Btn_ plus ScriptEnum), mapping each name to the button object created
    /// for it.
    /// </summary>
    Dictionary<string, GameObject> checkList = new Dictionary<string, GameObject>();


    void Init()
    {

        if (bInit) return;
        bInit = true;
        itemBtn = transform.FindChild("Btn_").gameObject;

        redTip = transform.FindChild("btn_GetAll/RedTip").gameObject;
        check = transform.FindChild("sprCheck");

        gridBtn = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();

        panel = transform.FindChild("Panel_Reward").GetComponent<UIScrollView>();
        uiWrap = transform.FindChild("Panel_Reward/Wrap").GetComponent<UIMyWrapContent>();
        for (int i = 0; i < 6; ++i)
        {
            itemReward[i] = transform.FindChild("Panel_Reward/Wrap/Item_Reward" + i).GetComponent<Item_InvitationReward>();
        }

        // InitThis runs before the item callback is assigned.
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    public override void Show()
    {
        Init();

        InitData();

        base.Show();
    }

    void InitData()
    {
        InvitationConfig invConfig = UnitySingleton<DataManager>.Instance.invitationConfig;
        if (invConfig == null) {
            // Without a config the window hides itself and builds no buttons.
            Hide();
            return;
        }
        // A button is cloned only the first time its name is seen; later Shows reuse the object
        // kept in checkList.
        for (int i = 0; i < invConfig.list.Count; i++)
        {
            string btnName = "Btn_" + invConfig.list[i].ScriptEnum;
            // A button is cloned only the first time its name is seen; later Shows reuse the
            // object kept in checkList.
            GameObject obj = checkList.ContainsKey(btnName) ? checkList[btnName] : GameObject.Instantiate(itemBtn);
            obj.transform.parent = gridBtn.transform;
            // Buttons are placed 85 units apart going down, so the third set (i = 2) sits at y =
            // -170.
            obj.transform.localPosition = new Vector3(0, -85 * i, 0);
            obj.transform.localScale = Vector3.one;
            obj.name = "Btn_" + invConfig.list[i].ScriptEnum;
            obj.transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(invConfig.list[i].StringID);
            obj.SetActive(true);

            if (!checkList.ContainsKey(obj.name))
                checkList.Add(obj.name, obj);
        }

        gridBtn.repositionNow = true;

        // Reads list[0], so the config needs at least one set; the first set is selected on every
        // Show.
        SetReward(invConfig.list[0].ScriptEnum);

        CheckRedTip();

        redTip.SetActive(UIInvitationReward.RedTip);

        ShowBtnRedTip();
    }

    void SetReward(int type)
    {
        curType = type;
        CheckMark("Btn_" + type);
        // minIndex is -(Count - 1): a 10-entry queue gives -9, so realIndex runs from 0 to -9 and
        // OnInitializeItem uses its absolute value.
        dataList = UnitySingleton<DataManager>.Instance.GetInvitationSet(type).queue;
        panel.ResetPosition();
        uiWrap.minIndex = -(dataList.Count - 1);
        uiWrap.WrapContentForce();
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Reward"))
        {
            int rewardType = 0;
            int.TryParse(go.name.Replace("Item_Reward", string.Empty), out rewardType);
            // realIndex -4 shows dataList[4] in the row named by the parsed digit; an index past
            // the end of the list hides that row instead.
            int index = Mathf.Abs(realIndex);
            if (index > dataList.Count - 1)
            {
                itemReward[rewardType].gameObject.SetActive(false);
            }
            else
            {
                itemReward[rewardType].SetData(curType, dataList[index]);
            }
        }
    }

    void SetRedTip(bool bshow)
    {
        if (checkList.ContainsKey(name))
        {
            check.parent = checkList[name].transform;
            check.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Moves the single check sprite under the named button at zero offset; an unknown name leaves
    /// it where it was.
    /// </summary>
    void CheckMark(string name)
    {
        if (checkList.ContainsKey(name))
        {
            check.parent = checkList[name].transform;
            check.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Names starting with Btn_ must end in an integer, since int.Parse throws otherwise.
    /// </summary>
    public void _OnClick(string name)
    {
         if (name.StartsWith("Btn_"))
        {
            int type = int.Parse(name.Replace("Btn_", string.Empty));
            SetReward(type);
        }
    }

    public void GetAll()
    {
        if (!RedTip)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150794));
            return;
        }
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NRELATION_INVITEREWARD>();
    }

    void ShowBtnRedTip()
    {
        foreach (var item in checkList.Keys)
        {
            int key = int.Parse(item.Replace("Btn_", string.Empty));
            // A button's RedTip child is shown only when its ScriptEnum key is in redList.
            checkList[item].transform.FindChild("RedTip").gameObject.SetActive(redList.ContainsKey(key));
        }
    }


    public override void Hide()
    {
        base.Hide();

    }

    void FixedUpdate()
    {
        // The flag stays set until an initialized window handles it, so a refresh asked for before
        // the first Show still runs later.
        if (bRefresh && bInit)
        {
            bRefresh = false;
            SetReward(curType);
            CheckRedTip();
            redTip.SetActive(RedTip);
            ShowBtnRedTip();
        }
    }

    /// <summary>
    /// 检查总红点
    /// </summary>
    public static bool CheckRedTip()
    {
        // Clearing first drops sets that no longer have anything to claim from redList on each
        // scan.
        RedTip = false;
        redList.Clear();
        List<InvitationSet> list = UnitySingleton<DataManager>.Instance.invitationConfig.list;
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].queue.Count; ++j)
            {
                // Value 5 against FinalValue 5 with reward flag 0 counts; value 4, or reward flag
                // 1, does not.
                if (UnitySingleton<DataManager>.Instance.GetinvitationValue(list[i].ScriptEnum, list[i].queue[j].Idx) >= list[i].queue[j].FinalValue
                    &&
                    UnitySingleton<DataManager>.Instance.GetinvitationReward(list[i].ScriptEnum, list[i].queue[j].Idx) == 0)
                {
                    RedTip = true;
                    redList[list[i].ScriptEnum] = true;
                }
            }
        }

        return RedTip;
    }



}
