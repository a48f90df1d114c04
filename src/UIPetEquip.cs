/*
 * Shows a detail card for one piece of pet equipment, plus its take-down, sell and strengthen
 * actions. SetData looks up the player's record by ID, then the static definition by eIndex, then
 * the level entry by upLevel. It returns at the first failed lookup and leaves the remaining
 * widgets as they were. bShowCurEquip switches between two layouts and button sets. Selling asks
 * for confirmation through the message tip, and OnMessageEvent sends the request. Strengthen only
 * sets static UIPetDetailInfo fields for that class to act on.
 */
using UnityEngine;



public class UIPetEquip : MonoBehaviour
{
	UILabel labName;
	UILabel labType;
	UILabel labFPower;
	UILabel labProp;

	Item_PetGood itemGood;




	bool bInit = false;

	uint petEquipID = 0;

	/// <summary>
	/// Updated only when the player's equipment record is found.
	/// </summary>
	uint ePos;


	GameObject objBtns;
	GameObject objStren;

	/// <summary>
	/// even i am in  left side
	/// </summary>
	public bool bInLeft = false;

	/// <summary>
	/// Zeroed at the start of each SetData, so a missing level entry leaves 0 in the sale prompt.
	/// </summary>
	public int sellgold = 0;



	public uint GetEquipPos()
	{
		return ePos;
	}

	private void InitComponent()
	{
		if (bInit) return;
		bInit = true;


		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
		labType = transform.FindChild("Lab_Type").GetComponent<UILabel>();
		labFPower = transform.FindChild("Lab_FPower").GetComponent<UILabel>();
		labProp = transform.FindChild("Lab_Prop").GetComponent<UILabel>();

		itemGood = transform.FindChild("Item_quip").GetComponent<Item_PetGood>();

		objBtns = transform.FindChild("Btn_N").gameObject;
		objStren = transform.FindChild("Btn_Strength").gameObject;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetData(uint eID,bool bShowCurEquip)
	{
		InitComponent();
		
		gameObject.SetActive(true);
		// Equipment currently worn shows the button group and sits at x 580; other equipment shows
		// only Strengthen and sits at x 20, z -500.
		objStren.SetActive( !bShowCurEquip);
		objBtns.SetActive( bShowCurEquip);

		sellgold = 0;
		if(bShowCurEquip)
		{
			bInLeft = false;
			transform.localPosition = new Vector3(580,0,0);
		}
		else
		{
			bInLeft = true;
			transform.localPosition = new Vector3(20,0,-500);
		}



		// Stored before the lookups, so the buttons act on this ID even when a lookup fails.
		petEquipID = eID;

		PetEquipSever mPES = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetEquipByID(eID);

		if(mPES == null)return;

		ePos = mPES.EquipPos;

		PetEquipInfo mPEI = UnitySingleton<DataManager>.Instance.GetPetGood((int)mPES.eIndex);

		if(mPEI == null)return;

		labName.text = UnitySingleton<DataManager>.Instance.GetString(mPEI.NameIndex);

		labType.text = UnitySingleton<DataManager>.Instance.GetString(mPEI.posDesc);


		itemGood.SetData(mPES.eID,(int)mPES.upLevel,(int)mPES.eIndex);
		

		string label = "";


		PetEquipLv mPEE = UnitySingleton<DataManager>.Instance.GetPetGoodLvInfo(mPEI,(int)mPES.upLevel);
		if(mPEE == null)
		{
			labProp.text = label;
			return;
		}
		sellgold = mPEE.sellgold;

		labFPower.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100063),mPEE.GetFightPower().ToString());
		labProp.text = label;


	}

	void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		// Only OK sends the sell request; any other button result is ignored.
		if (Event == EBtnType.OK)
		{
			MSGC2S_EQUIPSELLNEWPET mMEP = new MSGC2S_EQUIPSELLNEWPET();
			mMEP.nEquipID = petEquipID;

			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mMEP));
		}
	}
	public  void _OnClick(string btnName)
	{
		switch (btnName)
		{
		case "Btn_TakeDown":
		{

			MSGC2S_EUNQUIPNEWPET mEUQ = new MSGC2S_EUNQUIPNEWPET();
			//pet id
			
			mEUQ.nEquipID = petEquipID;
			// Reads UIPet.CurShowPet, so a pet must be selected.
			mEUQ.nPetID = UIPet.CurShowPet.ID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mEUQ));

			return;
		}
		case "Btn_Sale":
		{

			string info = string.Format(UnitySingleton<DataManager>.Instance.GetString(100122),labName.text,sellgold.ToString());

			// Shows the confirm tip; the player's answer reaches OnMessageEvent.
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,info,MessageDisposType.SALE_PETEQUIP, OnMessageEvent, null);
		}
			return;
		case "Btn_Strength":

			// Only sets the static fields; UIPetDetailInfo opens the strengthen view from them.
			UIPetDetailInfo.WantStrengthEquipID = petEquipID;
			UIPetDetailInfo.bOpenEquipStren = true;
			/// 到装备详细界面

			return;
		default:
			return;
		}
		
	}



}
