/*
 * Shows a countdown and up to five Item_Magic slots for the activity whose ID comes from
 * miscConfig.magicInfo. Show initialises once, clears the static bRefresh flag and calls ShowData.
 * ShowData computes the remaining seconds and fills the slots from DataManager.mapShapePos
 * entries; when there are none, it passes the slots a wait in seconds instead. FixedUpdate reruns
 * ShowData whenever another class sets bRefresh. It also ticks the countdown label down once per
 * drained second until the count passes zero and the window hides.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIMagicTip : UIWindow
{
    bool bInit = false;
    UILabel labTime = null;
    Item_Magic[] magic = new Item_Magic[5];
    public static bool bRefresh = false;
    string strTimeTip = string.Empty;
    float updateTime = 1f;
    bool bTimeGo = true;
    int endTime = 0;

    void Init()
    {
        if (bInit == true) return;
          
        bInit = true;

        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        for (int iLoop = 0; iLoop < 5; ++iLoop)
        {
            magic[iLoop] = transform.FindChild("Grid/Item_Maigc" + iLoop).GetComponent<Item_Magic>();
        }
    }

    public override void Show()
    {
        Init();
        bRefresh = false;
        base.Show();
        ShowData();
    }

    void ShowData()
    {

        ActiveInfo firstActive = UnitySingleton<ActiveManager>.Instance.GetActiveByID(UnitySingleton<DataManager>.Instance.miscConfig.magicInfo.ActiveID);
        if (firstActive == null)
        {
            if (LOG.Log)
            {
                Debug.LogError("未找到魔法门活动信息");
            }
            Hide();
            return;
        }
        // Remaining time is the activity length minus the seconds between server time and
        // nextActiveTime, taken as an absolute value: with LastTime 1800 and 600 seconds between
        // them, endTime is 1200.
        endTime = firstActive.LastTime -                   Mathf.Abs((int)((Helper.GetServerUTCTime() - firstActive.nextActiveTime).TotalSeconds));

        if (endTime <= 0)
        {
            Hide();
            return;
        }

        bTimeGo = true;
        strTimeTip = UnitySingleton<DataManager>.Instance.GetString(150713);
        labTime.text = string.Format(strTimeTip, Helper.GetTimeShow(endTime));

        List<ShapePos> listShpaePos = new List<ShapePos>();
        // Collects positions under keys 2, 3 and 4 in that order; missing keys are skipped.
        for (int j = 2; j < 5; j++)
        {
            
            if (UnitySingleton<DataManager>.Instance.mapShapePos.ContainsKey(j))
            {
                for (int i = 0; i < UnitySingleton<DataManager>.Instance.mapShapePos[j].Count; i++)
                {
                    listShpaePos.Add(UnitySingleton<DataManager>.Instance.mapShapePos[j][i]);
                }
            }
          
        }
   
        if (listShpaePos.Count > 0)
        {
            for (int iIndex = 0; iIndex < listShpaePos.Count; iIndex++)
            {
                if (iIndex < 5)
                {
                    magic[iIndex].SetData(listShpaePos[iIndex], 0);
                }
            }
            // Slots beyond the collected count get null so that they show empty.
            for (int iIndex = listShpaePos.Count; iIndex < 5; iIndex++)
            {
                magic[iIndex].SetData(null, 0);
            }

        }
        else
        {
            int nTimeDiff = 0;

            int nNextActive = 0;

            System.DateTime dtNow = Helper.GetServerUTCTime();
            // Finds the first start time today whose elapsed seconds are under LastTime; if none
            // qualifies, nNextActive keeps the last entry's value.
            for (int i = 0; i < firstActive.time.timeinfo.Count; i++)
            {
                //活动开始时间
                TimeInfo timeInfo = firstActive.time.timeinfo[i];
                System.DateTime dtBegin = new System.DateTime(dtNow.Year, dtNow.Month, dtNow.Day, timeInfo.Hour, timeInfo.Min, 0);
                nNextActive = (int)dtNow.Subtract(dtBegin).TotalSeconds;   //现在时间超出活动开始时间的秒数
                if (nNextActive < firstActive.LastTime)
                {
                    break;
                }
            }
            // The wait is the first timediff above the elapsed seconds, minus those seconds:
            // elapsed 600 with timediffs 300 and 900 gives 300. If no timediff is larger, the wait
            // stays 0.
            for (int i = 0; i < firstActive.doTime.timeDiffList.Count; i++)
            {
                if (nNextActive < firstActive.doTime.timeDiffList[i].timediff)
                {
                    nTimeDiff = firstActive.doTime.timeDiffList[i].timediff - nNextActive;
                    break;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                magic[i].SetData(null, nTimeDiff);
            }
        }
        listShpaePos = null;
        firstActive = null;

    }

    void FixedUpdate()
    {
        if (UIMagicTip.bRefresh == true)
        {
            ShowData();
            UIMagicTip.bRefresh = false;
        }
        if (bTimeGo == true)
        {
            updateTime -= Time.deltaTime;

            // One second of label time passes each time updateTime drains. An endTime below zero
            // stops the count and hides the window.
            if (updateTime <= 0.01f)
            {
                endTime--;
                if (endTime < 0)
                {
                    bTimeGo = false;
                    Hide();
                }
                else
                {
                    labTime.text = string.Format(strTimeTip, Helper.GetTimeShow(endTime));
                    updateTime = 1f;
                }
            }
        }
    }
}
