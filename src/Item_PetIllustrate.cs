/*
 * Shows one pet entry in the illustration grid: the name, type labels, the pet icon and, for pets
 * built from fragments, a fragment progress bar. SetData uses the owned fragment count to decide
 * whether the pet can be composed. That decision switches the red tip, the make button and the
 * not-enough button. MakeOne sends the compose request only in that case. ShowFrag passes the pet
 * index to UIPetIllustrate through a static field, and ShowNoG opens the missing-item tip for the
 * fragment item.
 */
using UnityEngine;

public class Item_PetIllustrate : MonoBehaviour 
{
    UILabel labName = null;
    UILabel labNum = null;
    UILabel labPetType = null;
    UILabel labAttType = null;
    Item_Good itemPet = null;
    UISlider sliNum = null;
    UnityEngine.GameObject btnMake = null;
    bool bInit = false;
    UnityEngine.GameObject objRedTip = null;
    
    uint PetIndex = 0;
    int fragMIndex = 0;

    UnityEngine.GameObject objNoG = null;
    UnityEngine.GameObject objLNum = null;
    UnityEngine.GameObject objCanntMake = null;
    bool CanMakeOne = false;
	void InitComponent()
	{
		if (bInit)
			return;

        bInit = true;


        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        sliNum = transform.FindChild("sliNum").GetComponent<UISlider>();
        itemPet = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labPetType = transform.FindChild("Lab_PetType").GetComponent<UILabel>();
        labAttType = transform.FindChild("LabAttType").GetComponent<UILabel>();
        btnMake = transform.FindChild("Btn_Make").gameObject;
        objRedTip = transform.FindChild("sprRedTip").gameObject;
        objNoG = transform.FindChild("BtnShowNoG").gameObject;
        objLNum = transform.FindChild("_LabNum").gameObject;
        objCanntMake = transform.FindChild("_LabCanotMake").gameObject;
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(OnePetInfo pInfo,int FragmentsCount)
    {
        InitComponent();
        PetIndex = pInfo.baseinfo.petIndex;
        gameObject.SetActive(true);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(pInfo.baseinfo.NameIndex);
        itemPet.SetData(pInfo);
        labPetType.text = UnitySingleton<DataManager>.Instance.GetString(pInfo.baseinfo.PetTypeDesc);
        labAttType.text = UnitySingleton<DataManager>.Instance.GetString(pInfo.baseinfo.AttTypeDesc);
        // A NeedFragments of zero or less marks a pet that cannot be made from fragments; the
        // count label and the cannot-make label are never shown together.
        objLNum.SetActive(pInfo.baseinfo.NeedFragments > 0);
        objCanntMake.SetActive(pInfo.baseinfo.NeedFragments <= 0);
        // For such pets the slider and count text are hidden and CanMakeOne is false, so no red
        // tip or make button appears.
        if(pInfo.baseinfo.NeedFragments <= 0)
        {
            FragmentsCount = 0;
            sliNum.gameObject.SetActive(false);
            labNum.text = string.Empty;
            CanMakeOne = false;
            objNoG.SetActive(false);
        }else
        {
            // Example: 30 owned of 50 needed gives CanMakeOne false, the label "(30 / 50)" and a
            // slider value of 0.6. The float cast keeps the ratio from truncating to 0.
            CanMakeOne = FragmentsCount >= pInfo.baseinfo.NeedFragments;
            labNum.text = "(" + FragmentsCount.ToString() + " / " + pInfo.baseinfo.NeedFragments.ToString() + ")";
            sliNum.gameObject.SetActive(true);
            objNoG.SetActive(!CanMakeOne);
            sliNum.value = ( float )FragmentsCount / pInfo.baseinfo.NeedFragments;
        }
        objRedTip.SetActive(CanMakeOne);
        btnMake.SetActive(CanMakeOne);
        // Stored for ShowNoG; an index of 0 makes that button do nothing.
        fragMIndex = pInfo.baseinfo.FragmentIndex;
    }
    public void ShowFrag()
    {
        // PetIndex stays 0 until SetData has run, so clicks before that are ignored.
        if(PetIndex > 0)
        {
            UIPetIllustrate.WantShowFragMentPetIndex = PetIndex;
        }
    }
    public void ShowNoG()
    {
        if(fragMIndex != 0)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(fragMIndex, 0, null);
        }
    }
    public void MakeOne()
    {
        // Relies on the state computed by the last SetData; the request carries only the pet
        // index.
        if (CanMakeOne)
        {
            MSGC2S_FRAGMENTCOMPOSENEWPET mes = new MSGC2S_FRAGMENTCOMPOSENEWPET();
            mes.nPetIndex = PetIndex;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
        }
    }
    
}
