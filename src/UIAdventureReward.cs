/*
 * Builds one button per adventure NPC from a template, tracks the buttons by name, and shows up to
 * five star reward entries for the selected NPC, marking the selection with a shared check sprite.
 * InitData destroys the buttons from the previous opening, recreates them, then selects NPC 1. A
 * click on a button parses the NPC id from its name. FixedUpdate consumes static flags set
 * elsewhere: bRefresh rechecks the current NPC and the summary tip, bRefreshAll clears every tip.
 * Hiding this window reopens the quest window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdventureReward : UIWindow
{
    bool bInit = false;
    GameObject itemBtn;
    GameObject redTip;
    public static bool bRefresh = false;
    public static bool bRefreshAll = false;
    /// <summary>
    /// Keyed by button name "Btn_NPC" plus the NPC id; a duplicate id keeps the first button.
    /// </summary>
    Dictionary<string, GameObject> checkList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds each button's RedTip child; its parent is the button itself, which is what gets
    /// destroyed on reopening.
    /// </summary>
    List<GameObject> redTipList = new List<GameObject>();
    int curID;
    Transform check;
    UIGrid gridBtn;

    Item_AdventureReward[] itemReward = new Item_AdventureReward[5];

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        itemBtn = transform.FindChild("Btn_NPC").gameObject;
        redTip = transform.FindChild("btn_GetAll/RedTip").gameObject;
        check = transform.FindChild("sprCheck");
        gridBtn = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        for (int i = 0; i < 5; i++)
        {
            itemReward[i] = transform.FindChild(string.Format("Grid/Item_Reward{0}", i + 1)).GetComponent<Item_AdventureReward>();
        }
    }

    public override void Show()
    {
        Init();
        InitData();
        base.Show();
    }

    void InitData()
    {
        redTip.SetActive(UIAdventureQuest.RedTip);
        AdventureConfig config = DataManager.Instance.adventureConfig;
        if (config == null)
        {
            base.Hide();
            return;
        }
        // The check sprite is moved back under the window before the old buttons are destroyed, so
        // it is not destroyed with them.
        check.parent = transform;
        for (int i = 0; i < redTipList.Count; i++)
        {
            GameObject old = redTipList[i].transform.parent.gameObject;
            // Detaching before Destroy takes the button out of the grid at once, since Destroy
            // completes later in the frame.
            old.transform.parent = null;
            GameObject.Destroy(old);
        }
        redTipList.Clear();
        checkList.Clear();
        for (int i = 0; i < config.NpcList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(itemBtn);
            go.transform.parent = gridBtn.transform;
            // Buttons are placed 85 apart by hand; repositionNow below also asks the grid to lay
            // them out.
            go.transform.localPosition = new Vector3(0, -85f * i,0);
            go.transform.localScale = Vector3.one;
            go.name = "Btn_NPC" + config.NpcList[i].id;
            go.transform.FindChild("Label_Name").GetComponent<UILabel>().text = DataManager.Instance.GetString(config.NpcList[i].nameIndex);
            go.SetActive(true);
            go.transform.FindChild("RedTip").gameObject.SetActive(QuestManager.Instance.GetAdventReward(config.NpcList[i].id));
            redTipList.Add(go.transform.FindChild("RedTip").gameObject);
            if (!checkList.ContainsKey(go.name))
            {
                checkList.Add(go.name, go);
            }
        }

        gridBtn.repositionNow = true;
        config = null;
        // Each opening selects NPC id 1 and moves the check onto its button.
        SetReward(1);
        CheckMark("Btn_NPC1");
    }

    void SetReward(int id)
    {
        curID = id;
        AdventureNPC npc = DataManager.Instance.GetAdventureNPC(id);
        if (npc == null)
            return;

        // Slots beyond the NPC's star count are hidden; stars past the fifth have no slot.
        for (int i = 0; i < 5; i++)
        {
            if (i < npc.starList.Count)
            {
                itemReward[i].SetData(npc.id, npc.starList[i]);
            }
            else
            {
                itemReward[i].Hide();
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

    void CheckMark(string name)
    {
        if (checkList.ContainsKey(name))
        {
            check.parent = checkList[name].transform;
            check.localPosition = Vector3.zero;
        }
    }

    public void _OnClick(string name)
    {
        if (name.StartsWith("Btn_NPC"))
        {
            // For example "Btn_NPC4" gives id 4; a name with non-numeric text after the prefix
            // makes int.Parse throw.
            int id = int.Parse(name.Replace("Btn_NPC", string.Empty));
            SetReward(id);
            CheckMark(name);
        }
    }

    public void GetAll()
    {
        // With no rewards pending, a tip is shown and no request is sent.
        if (!UIAdventureQuest.RedTip)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(150794));
            return;
        }
        NetManager.Instance.SendMsg<MSGC2S_MISC_ADVENTURE_GETREWARD>();
    }

    public override void Hide()
    {
        // Closing this window always returns to the quest window.
        UIManager.Instance.Open(UI_ID_NAME.UIAdventureQuest);
        base.Hide();
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetReward(curID);
            // Indexes by curID - 1, so NPC ids must match list positions, with id 1 at index 0.
            redTipList[curID - 1].SetActive(QuestManager.Instance.GetAdventReward(curID));
            UIAdventureQuest.CheckRedTip();
            redTip.SetActive(UIAdventureQuest.RedTip);
        }

        if (bRefreshAll)
        {
            bRefreshAll = false;
            for(int i=0; i<redTipList.Count; i++)
            {
                redTipList[i].SetActive(false);
            }
            redTip.SetActive(false);
        }
    }
}
