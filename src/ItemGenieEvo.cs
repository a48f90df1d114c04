/*
 * One row in a list of genie evolution forms. SetData fills the name from a GenieEvo record and
 * then calls refreshMe, which asks the main player whether the form is unlocked and, if it is
 * locked, whether its unlock condition is already met; that result picks the state text and the
 * red dot. SetCheckState ticks the row whose ID equals the one being shown, and a click writes
 * this row's ID into the static UIGenieEvolution.WantShowEvoID. Child widgets are looked up once,
 * lazily.
 */
using UnityEngine;


public class ItemGenieEvo : MonoBehaviour
{
	uint myEvoID = 0;
	UILabel labName;
	UILabel labState;
	GameObject objCheck;
	GameObject objRed;
	GenieEvo CurGenieEvoInfo;
	
	private bool bInit = false;
	
	void InitComponent()
	{
		// The guard makes the child lookups run once, so every public entry point can call this
		// first without cost.
		if(bInit) return;
		bInit = true;
		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
		labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
		objCheck = transform.FindChild("check").gameObject;
		objRed = transform.FindChild("sprRed").gameObject;
	}
	
	public void Hide()
	{
		CurGenieEvoInfo = null;
		gameObject.SetActive(false);
	}
	
	public void SetCheckState(uint CurShowEvoID)
	{
		InitComponent();
		
		objCheck.SetActive(myEvoID == CurShowEvoID);
	}
	
	public void SetData(GenieEvo rsi, uint curUseEvoID, uint CurShowEvoID)
	{
		InitComponent();
		
		labName.text = UnitySingleton<DataManager>.Instance.GetString(rsi.strQuality) + UnitySingleton<DataManager>.Instance.GetString(rsi.NameIndex);
		
		CurGenieEvoInfo = rsi;
		myEvoID = rsi.ID;
		
		refreshMe(curUseEvoID, CurShowEvoID);
	}
	
	public void refreshMe(uint curUseEvoID, uint CurShowEvoID)
	{
		// The locked branch reads CurGenieEvoInfo, so SetData must have run before this is called
		// directly.
		bool isLock = !UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoIsUnlock(myEvoID);
		objRed.SetActive(false);
		
		if(isLock)
		{
			bool bEnough = false;
			// Type 1 compares the player's level in the prerequisite form with UnLockPreLv, and
			// type 2 compares the owned count of UnLockStuffID with UnLockStuffCount. Any other
			// type leaves bEnough false, so the not-ready text shows.
			if(CurGenieEvoInfo.UnLockType == 1)
			{
				uint mylv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(CurGenieEvoInfo.UnLockPreID);
				bEnough = mylv >= CurGenieEvoInfo.UnLockPreLv;
			}
			else if(CurGenieEvoInfo.UnLockType == 2)
			{
				uint curNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(CurGenieEvoInfo.UnLockStuffID);
				bEnough = curNum >= CurGenieEvoInfo.UnLockStuffCount;
			}
			
			if(bEnough)
			{
				labState.text = UnitySingleton<DataManager>.Instance.GetString(501525);
				objRed.SetActive(true);
			}
			else
			{
				labState.text = UnitySingleton<DataManager>.Instance.GetString(501403);
			}
		}
		else
		{
			if(curUseEvoID == myEvoID)
			{
				labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);	
			}
			else
			{
				labState.text = UnitySingleton<DataManager>.Instance.GetString(501402);	
			}
			
		}
		
		SetCheckState(CurShowEvoID);
	}
	
	void OnClick()
	{
		// An ID of 0 is the field's initial value, so a row that never received data ignores
		// clicks.
		if(myEvoID > 0)
		{
			UIGenieEvolution.WantShowEvoID = myEvoID;
		}
	}
}
