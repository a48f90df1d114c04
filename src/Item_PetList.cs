/*
 * Shows one pet as a row in a pet list, and manages that row's fight/home buttons, check mark,
 * selection highlight and upgrade hints. SetData (ordinary lists) and SetDataToUp (the
 * upgrade-material list) are the two entry points. Both find the child widgets once through
 * InitCompent, write the pet through _SetData and set isShow, which SetFightShow needs before it
 * will act. SetCheck and SetSelect decide visibility by comparing petID with static state held on
 * other UI classes. Clicks either send a pet-out message to the server or write petID into static
 * UIPet fields for other code to read.
 */
using UnityEngine;
using System;

public class Item_PetList : MonoBehaviour
{
	Item_Good itemPet;
	UILabel labName;
	UISlider SliStar;
	UILabel labFight;

	UILabel labPetType;
	UILabel labAttType;

	UILabel labUpTip;
	GameObject objLevelUp;
	GameObject objStarUp;

	GameObject objCheck;

	GameObject btnFight;
	GameObject btnHome;


	GameObject objTip;

	GameObject objSelect;

	/// <summary>
	/// Guards InitCompent so children are looked up once; SetCheck and SetSelect do nothing until
	/// it is true, because their widgets are still null.
	/// </summary>
	bool bInit = false;

	/// <summary>
	/// Zero after Hide, so a hidden row matches no real pet in RefreshPet, SetCheck or SetSelect.
	/// </summary>
	uint petID = 0;

	/// <summary>
	/// Set by SetData and SetDataToUp and cleared by Hide; SetFightShow returns early while it is
	/// false.
	/// </summary>
	bool isShow = false;

	/// <summary>
	/// Written only by SetDataToUp: true when both the star and the level requirement of
	/// UIPetUp.petConsume are met.
	/// </summary>
	public bool bCanUseToUp = false;

	public uint GetPetID()
	{
		return petID;
	}
	
	void InitCompent()
	{
		if (bInit) return;
		bInit = true;
		

		itemPet = transform.FindChild("Item_Goods").GetComponent<Item_Good>();

		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();

		SliStar = transform.FindChild("sli_Star").GetComponent<UISlider>();

		labFight = transform.FindChild("Lab_FPower").GetComponent<UILabel>();

		objCheck = transform.FindChild("SprCheck").gameObject;

		btnHome = transform.FindChild("Btn_Home").gameObject;
		btnFight = transform.FindChild("Btn_Fight").gameObject;

		labPetType = transform.FindChild("Lab_PetType").GetComponent<UILabel>();

		labAttType = transform.FindChild("Lab_AttType").GetComponent<UILabel>();



		objTip = transform.FindChild("sprRedPoint").gameObject;

		objSelect = transform.FindChild("tranCheck").gameObject;



		labUpTip = transform.FindChild("Lab_UpTip").GetComponent<UILabel>();
		objLevelUp = transform.FindChild("Btn_LevelUp").gameObject;
		objStarUp = transform.FindChild("Btn_StarUp").gameObject;


		// Runs once, after every lookup, as part of the one-time setup.
		itemPet.Init(GoodsPosType.OtherDefault,false);
	}

	/// <summary>
	/// 将信息设置和设置的按钮分离
	/// </summary>
	public void SetFightShow(uint pID)
	{
		//防止还未加载就去改变按钮
		if(!isShow) return;
		InitCompent();

		// pID is the fighting pet's ID: its row shows Home and every other row shows Fight, e.g.
		// pID 7 on the row with petID 7 shows Home only.
		btnFight.SetActive(pID != petID);
		btnHome.SetActive(pID == petID);
		
		objCheck.SetActive(false);

		// The red point appears only on the fighting pet's row, and only while one of the three
		// UIPetDetailInfo flags is set.
		objTip.SetActive(pID == petID && 
		                 (UIPetDetailInfo.fightPetCanLU || UIPetDetailInfo.fightPetCanRU || UIPetDetailInfo.fightPetCanTU));
	}

	public void Hide()
	{
		petID = 0;
		isShow = false;
		this.gameObject.SetActive(false);
	}
	
	public void SetCheck(int type)
	{
		if(!bInit)return;


		// Type 2 marks the pet picked as the upgrade cost, type 1 marks pets queued for
		// decomposition, and any other value clears the mark.
		if (type == 2)
		{
			objCheck.SetActive(UIPetUp.UpCostPetID == petID);
		}
		else if(type == 1)
		{
			//分解界面
			objCheck.SetActive(UIPetDecompostion.willDecompostionPetList.Contains(petID));
		}
		else
		{
			objCheck.SetActive(false);
		}
	}

	public void SetSelect(bool bShow)
	{
		if(!bInit)return;

		// Checked for null before its ID is read; with no current pet, no row is highlighted.
		if(UIPet.CurShowPet != null)
		{
			objSelect.SetActive( bShow && petID == UIPet.CurShowPet.ID);

		}
		else
		{
			objSelect.SetActive(false);
		}
		
	}

	public void SetData(int ListType,PetData pData,bool ShowFight,bool bShowSelect,bool needShowtip = false)
	{
		InitCompent();
		this.gameObject.SetActive(true);
		isShow = true;



		// Runs before SetCheck and SetSelect so that petID already holds this pet when they
		// compare against it.
		_SetData(pData);



		// ShowFight false means this pet is the one out, as RefreshPet computes it, so the tip
		// needs that plus needShowtip plus an upgrade flag.
		objTip.SetActive(!ShowFight && needShowtip == true 
		                 && (UIPetDetailInfo.fightPetCanLU || UIPetDetailInfo.fightPetCanRU || UIPetDetailInfo.fightPetCanTU));


		// Without needShowtip, both fight buttons stay hidden whatever ShowFight says.
		if(needShowtip)
		{
			btnFight.SetActive(ShowFight);
			btnHome.SetActive(!ShowFight);
		}
		else
		{
			btnFight.SetActive(false);
			btnHome.SetActive(false);
		}


		// Rows are reused, so the upgrade hint and buttons that SetDataToUp may have turned on are
		// cleared here.
		labUpTip.text = string.Empty;
		objStarUp.SetActive(false);
		objLevelUp.SetActive(false);




		SetCheck(ListType);
		SetSelect(bShowSelect);    
	}

	void _SetData(PetData pData)
	{
		petID = pData.ID;

		itemPet.SetData(pData,false);

		
		labName.text = pData.DisName;
		
		// Maps rank to the slider's 0..1 range: rank 3 gives 0.6.
		SliStar.value = pData.startRank / 5f;
		
		labFight.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100063),
		                              pData.GetFightPower());
		


		// Type labels change only when the pet info is found; otherwise they keep their previous
		// text.
		OnePetInfo mPI = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pData.Index);

		if(mPI != null)
		{
			labPetType.text = UnitySingleton<DataManager>.Instance.GetString(mPI.baseinfo.PetTypeDesc);
			labAttType.text = UnitySingleton<DataManager>.Instance.GetString(mPI.baseinfo.AttTypeDesc);
		}


	}

	public void SetDataToUp(PetData pData)
	{

		InitCompent();
		this.gameObject.SetActive(true);
		
		isShow = true;
		
		
		
		_SetData(pData);
		
		// A higher quality passes whatever the rank; an equal quality needs rank at least petRank.
		// With a requirement of quality 3 rank 2, a quality 4 rank 0 pet passes and a quality 3
		// rank 1 pet fails.
		bool isStarEnough = (pData.Quality > UIPetUp.petConsume.PetQuality ||
		                     (pData.Quality == UIPetUp.petConsume.PetQuality && pData.startRank >= UIPetUp.petConsume.petRank));
		
		bool isLevelEnough = (pData.level >= UIPetUp.petConsume.PetLevel);
		
		// At most one upgrade button shows: star-up when stars fall short, level-up only when
		// stars pass and level falls short.
		objStarUp.SetActive(!isStarEnough);


		objLevelUp.SetActive(isStarEnough && !isLevelEnough);
		
		
		
		// Same as isStarEnough && isLevelEnough.
		bCanUseToUp = (isStarEnough == false) ? false : isLevelEnough;
		
		
		// String 101604 when the pet is usable, 101606 when only the level is short, 101605 when
		// stars are short.
		labUpTip.text = 
			bCanUseToUp == false ? 
				(isStarEnough == true ? UnitySingleton<DataManager>.Instance.GetString(101606) :
				 UnitySingleton<DataManager>.Instance.GetString(101605)) : UnitySingleton<DataManager>.Instance.GetString(101604);
		
		
		objTip.SetActive(false);
		btnFight.SetActive(false);
		btnHome.SetActive(false);
		
		
		SetCheck(2);
		SetSelect(false);
	}

	public void RefreshPet(uint pID)
	{
		// Only the row holding pID rebuilds, with list type 0 so its check mark clears; ShowFight
		// is false when pID is the pet currently shown out.
		if(petID == pID)
		{
			SetData(0,UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(pID),
			        !(pID == UnitySingleton<PlayerManager>.Instance.MainPlayer.petShowData.PetID),true,true);
		}
	}

	void _SendFight()
	{
		MSGC2S_PUTOUTNEWPET mPPN = new MSGC2S_PUTOUTNEWPET();
		mPPN.nPetID = petID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mPPN));

		// The current pet and the refresh flag are set right after sending, without waiting for
		// the server's reply.
		UIPet.CurShowPet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(petID);
		UIPetDetailInfo.bNeedRefreshPetData = true;
	}
	
	void _SendHome()
	{
		MSGC2S_PUTOUTNEWPET mPPN = new MSGC2S_PUTOUTNEWPET();
		// Sends the same message with pet ID 0, which the send-out path never uses, to call the
		// pet home.
		mPPN.nPetID = 0;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mPPN));

		UIPet.CurShowPet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(petID);
		UIPetDetailInfo.bNeedRefreshPetData = true;
	}




	public void _OnClick(string btnName)
	{
		switch (btnName)
		{
		case "Btn_Fight":
			_SendFight();
			break;
		case "Btn_Home":
			_SendHome();
			break;
		case "Btn_LevelUp":
			// Only records the ID; whatever reads UIPet.wantMakeUpPetID opens the upgrade.
			UIPet.wantMakeUpPetID = petID;
			break;
		case "Btn_StarUp":
			UIPet.wantUpStarPetID = petID;
			break;
		default:
			break;
		}
	}
}
