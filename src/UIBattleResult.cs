/*
 * Shows the end-of-battle result from the static msg, which must be set before Show. It displays
 * both team kill totals, the player's own record and exploit reward, and a result line. The winner
 * is decided by comparing param1 (red) with param2 (blue) against the player's team. Player
 * records are split by team using DataManager.WarPlayerTemInfo, sorted by Compare, and shown as
 * rows cloned from left and right templates into two grids, with the MVP marked. Leave sends the
 * leave-room request and closes the window.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIBattleResult : UIWindow
{
    bool bInit = false;

    /// <summary>
    /// Static, so it stays set after the window closes. Show always renders whatever was stored
    /// last.
    /// </summary>
    public static MSGS2C_BATTLE_RESULT msg;
    List<BattlePlayerRecord> redList = new List<BattlePlayerRecord>();
    List<BattlePlayerRecord> blueList = new List<BattlePlayerRecord>();

    UILabel lab_Record1;
    UILabel lab_Record2;
    UILabel lab_Result;
    UILabel lab_Win;

    UILabel lab_MyKill;
    UILabel lab_MyDead;
    UILabel lab_MyAssist;
    UILabel lab_MyHouner;

    GameObject item_L;
    GameObject item_R;
    UIGrid grid1;
    UIGrid grid2;

    GameObject objReward;
    GameObject objTip;
    void Init()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        lab_Record1 = transform.FindChild("Function/Lab_Record1").GetComponent<UILabel>();
        lab_Record2 = transform.FindChild("Function/Lab_Record2").GetComponent<UILabel>();
        lab_Result = transform.FindChild("Function/Lab_Result").GetComponent<UILabel>();
        lab_Win = transform.FindChild("Function/Lab_Win").GetComponent<UILabel>();

        lab_MyKill = transform.FindChild("MyRecord/Lab_Kill").GetComponent<UILabel>();
        lab_MyDead = transform.FindChild("MyRecord/Lab_Dead").GetComponent<UILabel>();
        lab_MyAssist = transform.FindChild("MyRecord/Lab_Assist").GetComponent<UILabel>();
        lab_MyHouner = transform.FindChild("Reward/Lab_GongXun").GetComponent<UILabel>();

        item_L = transform.FindChild("Item_PRecord_L").gameObject;
        item_R = transform.FindChild("Item_PRecord_R").gameObject;
        grid1 = transform.FindChild("Panel_L/Grid").GetComponent<UIGrid>();
        grid2 = transform.FindChild("Panel_R/Grid").GetComponent<UIGrid>();

        objReward = transform.FindChild("Reward").gameObject;
        objTip = transform.FindChild("_LabTip").gameObject;
    }

    public override void Show()
    {
        Init();
        ShowData();
        base.Show();
    }

    public void ShowData()
    {
        if (msg == null)
        {
            return;
        }

        lab_Record1.text = msg.totalkills1.ToString();
        lab_Record2.text = msg.totalkills2.ToString();

        lab_MyKill.text = msg.selfkills.ToString();
        lab_MyDead.text = msg.selfdies.ToString();
        lab_MyAssist.text = msg.selfassists.ToString();

        // An exploit reward of 0 hides the reward panel and shows the tip object instead.
        if (msg.selfexploit == 0)
        {
            objReward.SetActive(false);
            objTip.SetActive(true);
        }
        else
        {
            objReward.SetActive(true);
            objTip.SetActive(false);
            lab_MyHouner.text = msg.selfexploit.ToString();
        }

        // The player's team defaults to CrystalTeam. An entry in WarPlayerTemInfo for the main
        // player overrides it.
        int _mytem = UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam;
        if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(UnitySingleton<PlayerManager>.Instance.MainPlayerID))
        {
            _mytem = UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[UnitySingleton<PlayerManager>.Instance.MainPlayerID].team;
        }

        // Equal scores show the draw text with the shared score. Otherwise the higher side's score
        // is shown in its color, red for param1 and blue for param2. The win or lose text is
        // chosen by whether the player is on team 1 or team 2.
        if (msg.param1 == msg.param2)
        {
            lab_Result.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150323), msg.param1);
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(150320);
        }
        else if (msg.param1 > msg.param2)
        {
            lab_Result.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150323), msg.param1);
            lab_Result.text = MyColor.GetColor(lab_Result.text, EMyColor.Red);
            int _stringid = 0;
            // Team 1 wins when param1 is higher, e.g. 5 to 3. Team 2 or any other team gets the
            // losing text.
            _stringid = _mytem == 1 ? 150321 : 150322;
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(_stringid);
        }
        else if (msg.param1 < msg.param2)
        {
            lab_Result.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150323), msg.param2);
            lab_Result.text = MyColor.GetColor(lab_Result.text, EMyColor.Blue);
            int _stringid = 0;
            _stringid = _mytem == 2 ? 150321 : 150322;
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(_stringid);
        }

        uint _mvpid = msg.mvpid;

        redList.Clear();
        blueList.Clear();
        ClearGrid(grid1);
        ClearGrid(grid2);

        // Only the first msg.num entries of data are read. Records whose roleid has no team entry
        // are left out of both lists, and any team other than 1 goes to blue.
        for (int i = 0; i < msg.num; ++i)
        {
            if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(msg.data[i].roleid))
            {
                if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].roleid].team == 1)
                {
                    redList.Add(msg.data[i]);
                }
                else
                {
                    blueList.Add(msg.data[i]);
                }
            }
        }

        // Lists and grids are cleared first, so a second ShowData does not add duplicate rows.
        redList.Sort(Compare);
        blueList.Sort(Compare);

        for (int i = 0; i < redList.Count; ++i)
        {
            GameObject obj = Instantiate(item_L);
            obj.transform.parent = grid1.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // The row is marked as MVP when its roleid equals msg.mvpid.
            obj.GetComponent<Item_BattlePRecord>().SetData(redList[i], redList[i].roleid == _mvpid);
        }

        for (int i = 0; i < blueList.Count; ++i)
        {
            GameObject obj = Instantiate(item_R);
            obj.transform.parent = grid2.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<Item_BattlePRecord>().SetData(blueList[i], blueList[i].roleid == _mvpid);
        }

        // Makes the grids lay out the new rows on their next update.
        grid1.repositionNow = true;
        grid2.repositionNow = true;
    }

    /// <summary>
    /// Orders by more kills, then fewer deaths, then more assists. E.g. 5 kills and 2 deaths sorts
    /// before 5 kills and 3 deaths. The function never returns 0, so equal records get 1.
    /// </summary>
    int Compare(BattlePlayerRecord a, BattlePlayerRecord b)
    {
        if (a.kills > b.kills)
        {
            return -1;
        }
        else if (a.kills == b.kills)
        {
            if (a.dies < b.dies)
            {
                return -1;
            }
            else if (a.dies == b.dies)
            {
                if (a.assists > b.assists)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }
        return 1;
    }

    void ClearGrid(UIGrid grid)
    {
        // Walks backwards so removing children does not shift the indices still to visit.
        for (int i = grid.transform.childCount - 1; i >= 0; --i)
        {
            Transform child = grid.transform.GetChild(i);
            // Destroy only takes effect at the end of the frame. Detaching first drops the row
            // from the grid at once, so the repositioning after the refill ignores it.
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    public void Leave()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }
}
