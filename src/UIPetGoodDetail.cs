/*
 * Fills a detail view for one pet equipment record: name, slot type, goods cell and property
 * label, with the strengthen button shown only below the top level. The top level is the number of
 * level entries minus one.
 */
using UnityEngine;



public class UIPetGoodDetail : MonoBehaviour
{
	Item_PetGood itemGood;
	UILabel labName;
	UILabel labType;
	UILabel labFightPower;
	UILabel labPro;

	bool bInit = false;

	GameObject btnStre;

	void InitComponent()
	{
		if (bInit) return;
		bInit = true;
		
		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
		labType = transform.FindChild("Lab_Type").GetComponent<UILabel>();
		labFightPower = transform.FindChild("Lab_FPower").GetComponent<UILabel>();
		labPro = transform.FindChild("Lab_").GetComponent<UILabel>();
		btnStre = transform.FindChild("Btn_Strength").gameObject;
	}

	public void SetData(PetEquipSever pES)
	{
		InitComponent();
		// An unknown eIndex logs an error (when LOG.LogError is on) and returns, leaving the
		// previous contents shown.
		if(!UnitySingleton<DataManager>.Instance.GameHaveThisPetGood((int)pES.eIndex))
		{
			if(LOG.LogError)Debug.LogError("Not Find This Pet Equip " + pES.eIndex);
			return;
		}

		PetEquipInfo m = UnitySingleton<DataManager>.Instance.GetPetGood((int)pES.eIndex);
		
		if(m == null)return;

		labName.text = UnitySingleton<DataManager>.Instance.GetString(m.NameIndex);



		itemGood.SetData(pES.eID,(int)pES.upLevel,m.ID);


		labType.text = UnitySingleton<DataManager>.Instance.GetString(m.posDesc);

		string label = "";

		PetEquipLv mPEE = UnitySingleton<DataManager>.Instance.GetPetGoodLvInfo(m,(int)pES.upLevel);

		if(mPEE == null)
		{
			labPro.text = string.Empty;
		}
		else
		{
			labPro.text = label;
		}
		// With 5 level entries the top level is 4: upLevel 3 shows the button and 4 hides it; an
		// empty list clamps the top level to 0.
		int maxlv  = m.petELv.Count - 1;

		if(maxlv < 0) maxlv = 0;

		btnStre.SetActive((pES.upLevel < maxlv));




	}




}
