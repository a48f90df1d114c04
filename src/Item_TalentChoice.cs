/*
 * Lets the player pick one of two talents, A or B, for the pet currently shown. SetData stores
 * both PetTalentInfo records, fills their icons and names, and preselects A through SetCheck(1).
 * Clicking either icon calls SetCheck, which rebuilds the description from that talent's first
 * level entry, moves the check marker and records curChoseID. The confirm button sends curChoseID
 * with UIPet.CurShowPet's ID. canClick and clickTime form a one-second countdown run by
 * FixedUpdate.
 */
using UnityEngine;
using System;

public class Item_TalentChoice : MonoBehaviour
{
	bool bInit = false;

	UILabel labNameA;
	UILabel labNameB;

	GameObject objCheck;

	UISprite sprIconA;
	UISprite sprIconB;
	
	UISprite sprQuanA;
	UISprite sprQuanB;

	UILabel labDesc;
	UILabel labNeed;

	/// <summary>
	/// ID of the talent last picked in SetCheck; SendChoiceMsg sends it.
	/// </summary>
	uint curChoseID;

	GameObject btnChoce;

	int petID = 0;

	PetTalentInfo petTIA;
	PetTalentInfo petTIB;



	void InitComponent()
	{
		if (bInit) return;
		bInit = true;

		labNameA = transform.FindChild("Lab_NameCA").GetComponent<UILabel>();
		labNameB = transform.FindChild("Lab_NameCB").GetComponent<UILabel>();

		objCheck = transform.FindChild("sprChose").gameObject;
		sprIconA = transform.FindChild("Item_PetSA/sprIconA").GetComponent<UISprite>();
		sprIconB = transform.FindChild("Item_PetSB/sprIconB").GetComponent<UISprite>();
		sprQuanA = transform.FindChild("Item_PetSA/sprQuanA").GetComponent<UISprite>();
		sprQuanB = transform.FindChild("Item_PetSB/sprQuanB").GetComponent<UISprite>();

		labDesc = transform.FindChild("Lab_Desc").GetComponent<UILabel>();
		labNeed = transform.FindChild("Lab_Need").GetComponent<UILabel>();

		btnChoce = transform.FindChild("Btn_SureTalent").gameObject;
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	void SetPetID(int pID)
	{
		petID = pID;
	}

	/// <summary>
	/// 1 picks talent A and 2 picks talent B; any other value changes nothing. Both cases need
	/// petTLevel to hold at least one entry.
	/// </summary>
	void SetCheck(int checktype)
	{
		string strSkillDesc = string.Empty;
		switch (checktype)
		{
		case 1:
			// The full-width-comma-separated LabDPro values become the format arguments of the
			// talent's text, which is then wrapped in template 100536.
			strSkillDesc = string.Format( UnitySingleton<DataManager>.Instance.GetString(petTIA.petTLevel[0].LabDesc),
			             petTIA.petTLevel[0].LabDPro.Split('，'));

			labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100536),strSkillDesc);

			// Fixed local positions that put the marker over icon A or icon B.
			objCheck.transform.localPosition = new Vector3(-114,62);
			curChoseID = petTIA.ID;
			break;
		case 2:
			strSkillDesc = string.Format( UnitySingleton<DataManager>.Instance.GetString(petTIB.petTLevel[0].LabDesc),
			                             petTIB.petTLevel[0].LabDPro.Split('，'));
			
			labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100536),strSkillDesc);

			objCheck.transform.localPosition = new Vector3(134,62);
			curChoseID = petTIB.ID;
			break;
		}
	}

	/// <summary>
	/// Gates the confirm button; once it is false, FixedUpdate sets it back after clickTime runs
	/// out.
	/// </summary>
	bool canClick = true;

	float clickTime = 1f;
	
	public void _OnClick(string btnName)
	{
		switch (btnName)
		{
		case "Item_PetSA":
			SetCheck(1);
			return;
		case "Item_PetSB":
			SetCheck(2);
			return;
		case "Btn_SureTalent":

			// Sends only while canClick is true; otherwise the click is ignored.
			if(canClick)
				SendChoiceMsg(); 

			return;
		default:
			return;
		}
	}

	void SendChoiceMsg()
	{
		MSGC2S_TALENTUPNEWPET mTU = new MSGC2S_TALENTUPNEWPET();
		mTU.nTalentID = curChoseID;
		// Uses UIPet.CurShowPet rather than the petID field, so a current pet must be set.
		mTU.nPetID = UIPet.CurShowPet.ID;

		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mTU));
	}

	void FixedUpdate()
	{
		if(!canClick)
		{
			// Time.deltaTime in FixedUpdate gives the fixed step; the countdown ends within 0.01
			// of zero and resets to 1 second.
			clickTime -= Time.deltaTime;

			if(clickTime <= 0.01f)
			{
				canClick = true;
				clickTime = 1f;
			}
		}
	}

	public void SetData(PetTalentInfo pTIA,PetTalentInfo pTIB,bool CanChoice,int strNeed)
	{
		InitComponent();
		// Each SetData resets the countdown so new data starts clickable.
		canClick = true;
		clickTime = 1f;
		petTIA = pTIA;
		petTIB = pTIB;

		this.gameObject.SetActive(true);
		btnChoce.SetActive(CanChoice);
		labNeed.text = UnitySingleton<DataManager>.Instance.GetString(strNeed);
		
		// Called after petTIA and petTIB are assigned, because it reads them.
		SetCheck(1);
		
		sprIconA.spriteName = petTIA.IconName;

		// Both rings use quality 0.
		Helper.SetSkillQualityName(sprQuanA,0);


		sprIconB.spriteName = petTIB.IconName;
		Helper.SetSkillQualityName(sprQuanB,0);


		labNameA.text = UnitySingleton<DataManager>.Instance.GetString(petTIA.NameIndex);
		labNameB.text = UnitySingleton<DataManager>.Instance.GetString(petTIB.NameIndex);
		
	}

}
