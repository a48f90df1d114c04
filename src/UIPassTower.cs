/*
 * Shows the result of a tower fight. Other code stores a server result in the static refreshInfo,
 * and the next FixedUpdate passes it to setData and clears it. setData caches references on first
 * use and shows either the failed or the success branch. On success it fills up to ten reward
 * slots, the essence and spirit counts, the hole levels and up to three unlocked runes for the
 * cleared floor. The isover flag of the last success decides whether ContinueDekaron sends a
 * request, while OutTower always asks to leave the room.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class UIPassTower : UIWindow
{
    public static MSGS2C_RIDES_FIGHTRESULT refreshInfo = null;
    private GameObject objContinue = null;
    private GameObject objSuccess = null;
    private GameObject objFailed = null;
    private GameObject objRHHB = null;
    private UILabel labRHHB = null;
    private UILabel labTip = null;
    private UILabel labFloor = null;
    private bool canContinue = false;
    private bool bInit = false;

    Item_Good[] rewards = new Item_Good[10];
    UILabel labEssNum = null;
    GameObject objHole = null;
    GameObject objUnLockRune = null;
    Item_Good[] unLockRune = new Item_Good[3];
    GameObject objNoHole = null;
    GameObject objNoUnLock = null;
    UILabel labCurHole = null;
    UILabel labNextHole = null;

    UIGrid uGrid = null;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        objSuccess = transform.FindChild("Success").gameObject;
        objFailed = transform.FindChild("Failed").gameObject;
        labTip = transform.FindChild("Lab_Title").GetComponent<UILabel>();
        labFloor = objSuccess.transform.FindChild("Lab_PassTip").GetComponent<UILabel>();
        objContinue = objSuccess.transform.FindChild("Btn_ContinueDekaron").gameObject;

        uGrid = objSuccess.transform.FindChild("Reward").GetComponent<UIGrid>();
        // The Reward grid must have children Item_Goods1 to Item_Goods10, matching the ten slots
        // filled in SetSuccessData.
        for (int i = 0; i < 10; i++)
        {
            rewards[i] = uGrid.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
        labEssNum = objSuccess.transform.FindChild("ObjEss/Lab_EssNum").GetComponent<UILabel>();

        objNoHole = objSuccess.transform.FindChild("_LabNoHole").gameObject;
        objNoUnLock = objSuccess.transform.FindChild("_LabNoUnLock").gameObject;
        objRHHB = objSuccess.transform.FindChild("ObjRhhb").gameObject;
        labRHHB = objRHHB.transform.FindChild("Lab_RhhbNum").GetComponent<UILabel>();

        objHole = objSuccess.transform.FindChild("ObjHole").gameObject;
        labCurHole = objHole.transform.FindChild("Lab_CurHole").GetComponent<UILabel>();
        labNextHole = objHole.transform.FindChild("Lab_NextHole").GetComponent<UILabel>();

        objUnLockRune = objSuccess.transform.FindChild("UnLockInfo").gameObject;
        for (int i = 0; i < 3; i++)
        {
            unLockRune[i] = objUnLockRune.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

	void FixedUpdate()
	{
		// Polling here lets any code post a result through the static field. Each posted result is
		// shown once and then cleared.
		if(refreshInfo != null)
		{
			setData(refreshInfo);
			refreshInfo = null;
		}
	}

    public void ContinueDekaron()
    {
        // When the last result set canContinue to false, the press is ignored and the window stays
        // open.
        if (canContinue)
        {
            // The request depends on the current scene. Inside the tower it asks for the next
            // layer, and in a normal scene it enters the tower. In any other scene nothing is
            // sent, but the window still closes.
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS)
            {
                MSGC2S_THOUSAND_NEXTLAYER msg = new MSGC2S_THOUSAND_NEXTLAYER();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
            else if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMAL)
            {
                MSGC2S_THOUSAND_ENTER msg = new MSGC2S_THOUSAND_ENTER();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
            Hide();
        }
    }

    public void OutTower()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }

    void setData(MSGS2C_RIDES_FIGHTRESULT passInfo)
    {
        InitComponent();
        // result 0 shows only the failed branch and 1 only the success branch. Any other value
        // hides both.
        objFailed.SetActive(passInfo.result == 0);
        objSuccess.SetActive(passInfo.result == 1);
        // DisposeData is called before any field of the result is read below.
        passInfo.DisposeData();
        if (passInfo.result == 0)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(100357);
        }
        else
        {
            SetSuccessData(passInfo);
        }
    }

    void SetSuccessData(MSGS2C_RIDES_FIGHTRESULT passInfo)
    {
        labEssNum.text = passInfo.esscount.ToString();
        for (int i = 0; i < 10; i++)
        {
            if (i < passInfo.reward.Count)
            {
                rewards[i].gameObject.SetActive(true);
                // Each reward entry maps its RuneID to goods data and shows its Num. Slots past
                // the reward count are hidden, and the grid is repositioned afterwards to close
                // the gaps.
                rewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(passInfo.reward[i].RuneID), passInfo.reward[i].Num);
            }
            else
            {
                rewards[i].gameObject.SetActive(false);
            }
        }
        uGrid.repositionNow = true;

        // isover 1 blocks continuing and also hides the continue button.
        if (passInfo.isover == 1)
            canContinue = false;
        else
            canContinue = true;
        // The spirit row is hidden for zero or negative counts, but its label is still written.
        if (passInfo.spiritcount <= 0)
            objRHHB.SetActive(false);
        else
            objRHHB.SetActive(true);
        labRHHB.text = passInfo.spiritcount.ToString();
        objContinue.SetActive(passInfo.isover != 1);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(100340);
        labFloor.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100341), passInfo.curlayer.ToString());

         ThousandTowerInfo curInfo = UnitySingleton<DataManager>.Instance.GetThousandFloorInfo(passInfo.curlayer);
        // The hole row shows when either level is non-zero. The two labels, however, are written
        // further down only when both levels are non-zero, so with just one level set they keep
        // their earlier text.
        if (curInfo != null && (curInfo.CurHole != 0 || curInfo.NextHole != 0))
        {
            objHole.SetActive(true);
            objNoHole.SetActive(false);
        }
        else
        {
            objHole.SetActive(false);
            objNoHole.SetActive(true);
        }
        // Without floor data, the unlock section shows its empty label and the method stops here.
        if (curInfo == null)
        {
            objUnLockRune.SetActive(false);
            objNoUnLock.SetActive(true);
            return;
        }
        List<TowerReward> rewardList = curInfo.GetUnlockRuneList();

        if (rewardList.Count > 0)
        {
            objUnLockRune.SetActive(true);
            objNoUnLock.SetActive(false);
        }
        else
        {
            objUnLockRune.SetActive(false);
            objNoUnLock.SetActive(true);
        }
        if (curInfo.CurHole != 0 && curInfo.NextHole != 0)
        {
            labCurHole.text = curInfo.CurHole.ToString();
            labNextHole.text = curInfo.NextHole.ToString();
        }
        if (rewardList.Count > 0)
        {
            // Up to three unlocked runes are shown with count 0, and the remaining slots are shown
            // empty. Any entries after the third are not shown.
            for (int i = 0; i < 3; i++)
            {
                if (i < rewardList.Count)
                {
                    unLockRune[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardList[i].ID), 0, false);
                }
                else
                {
                    unLockRune[i].ShowEmpty();
                }
            }
        }
    }
}
