/*
 * Shows one occupiable map area as an entry in a list, with a name label, a state label, a tower
 * marker, a check mark and a position taken from the config entry. SetData fills all of it from a
 * TradeOccupiedInfo and stores the entry's mapid. Clicking the entry hands that id to
 * UITradeOccupied.wantShowID. CheckItem then redraws only the check mark against a newly selected
 * id. InitComponent runs once, on first use, so either SetData or CheckItem may come first.
 */
using UnityEngine;
public class Item_TradeOccupied : MonoBehaviour
{
	private GameObject objCheck;

	private int curMapID;

	private bool bInit = false;

	void InitComponent()
	{
		if (bInit)
			return;
		bInit = true;
		objCheck = transform.FindChild("Check").gameObject;
	}
	public void SetData(TradeOccupiedInfo Info, int curShowMID)
	{
		InitComponent();
		gameObject.SetActive(true);

		GameObject objCmp = transform.FindChild("Frame/tower").gameObject;

		transform.FindChild("Lab_Name").GetComponent<UILabel>().text = DataManager.Instance.GetString(Info.NameIndex);

		// An ended activity shows fixed text and hides the tower. Otherwise the tower shows only
		// when the map is occupied, and the state label is then the occupier's name in green.
		if (ActiveManager.Instance.GetActiveState(Info.ActiveID) == ActiveManager.EState.ST_END)
		{
			transform.FindChild("Lab_State").GetComponent<UILabel>().text = DataManager.Instance.GetString(101328);
			objCmp.SetActive(false);
		}
		else
		{
			bool bCmp = TradeManager.Instance.CurMapIsOccupied(Info.mapid);
			objCmp.SetActive(bCmp);
			transform.FindChild("Lab_State").GetComponent<UILabel>().text = bCmp ? MyColor.SetColor(TradeManager.Instance.GetMapOccTradeName(Info.mapid), EMyColor.Green) : DataManager.Instance.GetString(101315);
		}

		objCheck.SetActive(curShowMID == Info.mapid);

		transform.localPosition = new Vector3(Info.PosX, Info.PosY, 0);

		curMapID = Info.mapid;

	}
	void OnClick()
	{
		// curMapID stays 0 until SetData runs, so clicks on an entry that was never filled are
		// ignored.
		if (curMapID > 0)
			UITradeOccupied.wantShowID = curMapID;
	}
	public void CheckItem(int curSMID)
	{
		InitComponent();
		objCheck.SetActive(curMapID == curSMID);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
