/*
 * Drives the pet rank-up panel. SetData reads a pet's current quality and star rank and works out
 * the next step. It fills the current and next previews, the combat power, the gold cost and up to
 * three cost slots, then runs PetCanUp to record whether the step is allowed and why not. SendUp
 * either shows the tip for the stored error or sends the rank-up request with the picked sacrifice
 * pet. Success comes back through the static flag PetQSUp, which FixedUpdate turns into an effect
 * and sound; after about one second the panel reloads itself for the pet shown.
 */
using UnityEngine;

public class UIPetUp : MonoBehaviour
{    
    public uint NowPetUpID = 0;
    bool bInit = false;

    UILabel labAptitude;
    UILabel labGold;
    bool CanUp = false;//能否升阶
    int needGold = 0;
    GameObject objItem;
    GameObject objLabMax;
    Item_PetUp itemCurPetInfo;
    Item_PetUp ItemNextPetInfo;
    Item_UpPet[] itemUps = new Item_UpPet[3];
    UILabel labCurFp;
    UILabel labNextFP;
    UILabel labMaxFP;

    GameObject btnUp;
    GameObject objUpInfo;

    UILabel labBtnTip;
    ParticleSystem objEffetStar;
    ParticleSystem objEffetQuality;

    int showType = 1;//1升星级；2升品阶；3满级
    bool showEffect = false;
    /// <summary>
    /// Seconds left for the rank-up effect, counted down by Time.deltaTime in FixedUpdate.
    /// </summary>
    float showEffectTime = 1.0f;

    /// <summary>
    /// Reason recorded by PetCanUp when CanUp is false: 1 not enough gold, 2 a material short, 3 no
    /// sacrifice pet picked.
    /// </summary>
    int ErrorType = 0;
    /// <summary>
    /// Goods index of the first short material, or 0 when none is known.
    /// </summary>
    int MissGoodIndex = 0;

    /// <summary>
    /// Cost entry of the pet slot, written by Item_UpPet and read by UIChoicePet.
    /// </summary>
    public static PetUpConsume petConsume = new PetUpConsume();
    public static uint BackPetUpID = 0;
    /// <summary>
    /// Pet picked for sacrifice; 0 means none, and ClearData resets it when the panel hides.
    /// </summary>
    public static uint UpCostPetID = 0;
    /// <summary>
    /// Raised outside this class; FixedUpdate clears it and plays the effect once.
    /// </summary>
    public static bool PetQSUp = false;

	void ClearData() { NowPetUpID = 0; CanUp = false; needGold = 0; UpCostPetID = 0; }

    public void Hide() { ClearData(); gameObject.SetActive(false); }

	void InitComponent()
    {
		if (bInit)
			return;
		bInit = true;
        
        objUpInfo = transform.FindChild("ObjUpInfo").gameObject;
        labAptitude = objUpInfo.transform.FindChild("LabAptitude").GetComponent<UILabel>();
        labCurFp = objUpInfo.transform.FindChild("Lab_CurFP").GetComponent<UILabel>();
        labNextFP = objUpInfo.transform.FindChild("Lab_NextFP").GetComponent<UILabel>();

        labMaxFP = transform.FindChild("Lab_MaxFP").GetComponent<UILabel>();
        labGold = transform.FindChild("ITEMS/Item_Good/Label_NeedGold").GetComponent<UILabel>();

        objItem = transform.FindChild("ITEMS").gameObject;
		// The three cost slots are the children Item_UpG1 to Item_UpG3, kept in that order in
		// itemUps.
		for (int i = 0; i<3; i++) {
			itemUps[i] = objItem.transform.FindChild("Item_UpG" + (i+1).ToString()).GetComponent<Item_UpPet>();

		}

        objLabMax = transform.FindChild("_LabMax").gameObject;
        itemCurPetInfo = transform.FindChild("Item_Cur").GetComponent<Item_PetUp>();
        ItemNextPetInfo = transform.FindChild("Item_Next").GetComponent<Item_PetUp>();
        btnUp = transform.FindChild("Btn_Up").gameObject;
        labBtnTip = btnUp.transform.FindChild("Lab").GetComponent<UILabel>();
        objEffetQuality = transform.FindChild("shengjie_effect").GetComponent<ParticleSystem>();
        objEffetStar = transform.FindChild("shengjie_effect").GetComponent<ParticleSystem>();
    }
    public void SetData(uint upPetID)
    {
        InitComponent();
        gameObject.SetActive(true);
        objItem.SetActive(true);
        NowPetUpID = upPetID;
        PetData UpPetData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(upPetID);
        OnePetInfo zInfo = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(UpPetData.Index);


        //显示当前战力
        labCurFp.text = UpPetData.GetFightPower().ToString();
        // Default position of the current-pet preview; the max-level branch moves it to x -100.
        itemCurPetInfo.transform.localPosition = new Vector3(-275, 264, 0);        

        labMaxFP.text = string.Empty;

        // Next step: star rank 5 rolls over to star 1 of the next quality, otherwise the star
        // rises by one. Example: quality 2 star 5 targets quality 3 star 1, and quality 2 star 3
        // targets quality 2 star 4.
        int targetQuality = UpPetData.Quality;
        int targetStarRank = UpPetData.startRank;

        if (UpPetData.startRank == 5)
        {
            targetQuality += 1;
            targetStarRank = 1;
        }
        else
        {
            targetStarRank += 1;
        }

        // The star table entry for the target gives the gold cost, aptitude points and cost list;
        // a null entry counts as having no next step.
        PetSarInfo nInfo = UnitySingleton<DataManager>.Instance.GetPetStarInfo((uint)targetQuality, UpPetData.Index, targetStarRank);

        //满级
        if (zInfo == null || nInfo == null || UpPetData == null || (UpPetData.Quality == 5 && UpPetData.startRank == 5))
        {
            // Reached when either table lookup fails or the pet is at quality 5 star 5. The button
            // and cost slots are hidden, the max combat power is shown, and the next power equals
            // the current one.
            btnUp.SetActive(false);
            showType = 3;

            objLabMax.SetActive(true);

            CanUp = false;
            labMaxFP.text = UnitySingleton<DataManager>.Instance.GetString(150418) + UpPetData.GetFightPower().ToString();
           
            labAptitude.text = string.Empty;
            objItem.SetActive(false);
            itemCurPetInfo.SetData(zInfo, UpPetData.startRank, UpPetData.Quality, UpPetData.level);
            objUpInfo.SetActive(false);
            ItemNextPetInfo.SetMax();
            itemCurPetInfo.transform.localPosition = new Vector3(-100, 264, 0);

            labNextFP.text = labCurFp.text;
            return;
        }

		objUpInfo.SetActive (true);
        btnUp.SetActive(true);
        objLabMax.SetActive(false);
		uint UpedQuality;
		int UpedStar;

		// showType records which effect OnPetUp will play: 2 for a quality step, 1 for a star
		// step.
		if (UpPetData.startRank == 5)
        {
            showType = 2;

            labBtnTip.text = UnitySingleton<DataManager>.Instance.GetString(103029);
            UpedQuality = (uint)UpPetData.Quality + 1;
            //下一部份 

            itemCurPetInfo.SetData(zInfo, UpPetData.startRank, UpPetData.Quality, UpPetData.level);
            ItemNextPetInfo.SetData(zInfo, 1, (int)UpedQuality, UpPetData.level);


            // The next combat power comes from the pet table for the same level at star 1 of the
            // next quality.
            labNextFP.text = zInfo.GetFightPower(zInfo.baseinfo.AttType, UpPetData.level, 1, (int)UpedQuality).ToString();

        }
        else
        {
            showType = 1;

            labBtnTip.text = UnitySingleton<DataManager>.Instance.GetString(103028);
            UpedStar = UpPetData.startRank + 1;
          
            itemCurPetInfo.SetData(zInfo, UpPetData.startRank, UpPetData.Quality, UpPetData.level);
            ItemNextPetInfo.SetData(zInfo, UpedStar, UpPetData.Quality, UpPetData.level);
            labNextFP.text = zInfo.GetFightPower(zInfo.baseinfo.AttType, UpPetData.level, UpedStar, UpPetData.Quality).ToString();


        }

        // needGold feeds PetCanUp; the label turns red when current gold is below it.
        labGold.text = nInfo.gold.ToString();
        needGold = nInfo.gold;
        labGold.color = (GameCurrency.Gold >= (ulong)needGold) ? Color.white : Color.red;

      

        labAptitude.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100200), nInfo.Points.ToString());



        // Slots past the end of the cost list are hidden, which also makes them pass the checks.
        // For example, two cost entries fill slots 0 and 1 and hide slot 2.
        for (int i = 0; i < 3; i++)
        {
            if (i > nInfo.petUpConsume.Count - 1)
            {
                itemUps[i].Hide();
            }
            else
            {
                itemUps[i].SetData(nInfo.petUpConsume[i]);            
            }
        }

        // Must run after the slots are filled, because it reads their GoodsIsFull and IsPet flags.
        PetCanUp();
    }

    /// <summary>
    /// 申请升阶
    /// </summary>
    public void SendUp()
    {
        // Ignores presses while the effect plays, before the panel reloads.
        if (showEffect)
            return;

        if (!CanUp)
        {
            // ErrorType 2 with no known material index falls back to a generic system tip.
            switch (ErrorType)
            { 
                case 1 :
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GOLD));
                    break;

                case 2 :
                    if (MissGoodIndex > 0)
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(MissGoodIndex);
                    else
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180003));
                    break;

                case 3 :
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100121));
                    break;
            }

			return;
        }

        MSGC2S_RANKUPNEWPET MC2S = new MSGC2S_RANKUPNEWPET();
        // The request uses UIPet.CurShowPet's id; UpCostPetID can be 0 when the cost list has no
        // pet slot, because PetCanUp then never requires one.
        MC2S.nPetID = UIPet.CurShowPet.ID;
        MC2S.nConsumePetID = UpCostPetID;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(MC2S));
    }
    private void OnPetUp()
    {
        // Restarts the one-second timer; showType picks the particle system, and showType 3 plays
        // only the sound.
        showEffectTime = 1.0f;
        showEffect = true;
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2035);
        if (showType == 1)
            objEffetStar.Play();
        else if (showType == 2)
            objEffetQuality.Play();
    }

    private void UpdateEffectShow()
    {
        if (!showEffect)
            return;

        showEffectTime -= Time.deltaTime;
        // When the timer runs out the panel reloads from UIPet.CurShowPet, so it shows the new
        // rank and its costs.
        if (showEffectTime <= 0.01f)
        {
            showEffect  = false;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            {
                SetData(UIPet.CurShowPet.ID);
            }
        }
    }
	void FixedUpdate()
    {
        // The flag is cleared before OnPetUp runs, so one success plays the effect only once.
        if (PetQSUp)
        {
            PetQSUp = false;
            OnPetUp();
        }

        UpdateEffectShow();
    }
    /// <summary>
    /// 检查是否可以升阶
    /// </summary>
    void PetCanUp() 
    {
        // Checks run in order and stop at the first failure: gold first, then each slot in turn. A
        // material slot fails when it is short, and a pet slot fails when no sacrifice pet is
        // picked; hidden slots pass both tests.
        CanUp = true;
        ErrorType = 0;
        MissGoodIndex = 0;
        if (GameCurrency.Gold < (ulong)needGold)
        {
            CanUp = false;
            ErrorType = 1;
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            if (!itemUps[i].GoodsIsFull && !itemUps[i].IsPet)
            { 
                CanUp = false;
                ErrorType = 2;
                MissGoodIndex = itemUps[i].getGoodIndex();
                return;
            }

            if (itemUps[i].IsPet && UpCostPetID == 0)
            {
                CanUp = false;
                ErrorType = 3;
                return;
            }
        }
    }



}
