/*
 * Shows one slot of a pet rank-up cost. The slot is either a material, with the owned and required
 * counts, or a pet to be sacrificed. SetData picks the case from the consume entry's suffid and
 * caches the child widgets on its first call. It also sets the two flags GoodsIsFull and IsPet,
 * which the rank-up panel reads to decide whether rank-up may go ahead. In the pet case it writes
 * the entry into the shared static UIPetUp.petConsume and reads UIPetUp.UpCostPetID to show
 * whether a pet has been picked.
 */
using UnityEngine;


public class Item_UpPet : MonoBehaviour
{
    private bool bInit = false;
    private UISprite sprIcon;
    private UISprite sprQuan;
    private UISprite sprMatLv;
    private UILabel labNeed;
	private UILabel labName;
    private int gIndex;
    public  bool GoodsIsFull = false;//是否准备了足够的升阶材料
    public bool IsPet = false;

	/// <summary>
	/// Finds the child widgets once; later calls return early because bInit stays true.
	/// </summary>
	void InitComponent()
	{ 
        if (bInit)
			return;
		bInit = true;
        
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprMatLv = transform.FindChild("SprIV").GetComponent<UISprite>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
		labNeed = transform.FindChild ("Label_Need").GetComponent<UILabel> ();
	}

    public int getGoodIndex()
    {
        return gIndex;
    }
	/// <summary>
	/// Setting GoodsIsFull true and IsPet false means an unused slot passes both tests in
	/// UIPetUp.PetCanUp.
	/// </summary>
	public void Hide()
    {
        IsPet = false;
        GoodsIsFull = true;
        gameObject.SetActive(false);
    }
    void OnClick()
    {
        // A pet slot opens the pet choice through UIPet.OpenUpChoice instead of showing a goods
        // tip.
        if (IsPet)
        {
            UIPet.OpenUpChoice = true;
            return;
        }
        // gIndex stays 0 for pet slots and for materials not found in the goods table, so clicking
        // those shows no tip.
        if (gIndex <= 0)
            return;

        GoodsData GoodsInfo = UnitySingleton<GoodsManager>.Instance.GetGoods(gIndex);

        //已有物品
        UnitySingleton<UIManager>.Instance.ShowGoodsTip(GoodsInfo, GoodsPosType.OtherDefault);            
    }

    public void SetData(PetUpConsume consume)
    {
        InitComponent();
        gameObject.SetActive(true);
        sprMatLv.enabled = false;
        transform.FindChild("SprNoPet").gameObject.SetActive(false);
        // Reset on every call so a slot reused for a pet or a missing material keeps no old goods
        // index.
        gIndex = 0;

        if (consume.suffid > 0)
        {
            //是升阶材料

            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(consume.suffid);
            if (gd != null)
            {
                sprIcon.enabled = true;
                sprIcon.spriteName = gd.IconName;
                Helper.SetGoodQualityName(sprQuan, gd.Quality);
                labName.text = gd.GetName(true);

                gIndex = consume.suffid;

                // Example: owning 3 with a count of 5 shows "3/5" in red and leaves GoodsIsFull
                // false; owning 5 or more shows white and sets it true.
                uint needNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(gd.GoodsName);
                labNeed.text = needNum.ToString() + "/" + consume.count.ToString();
                GoodsIsFull = needNum >= consume.count;
                labNeed.color = (needNum < consume.count) ? Color.red : Color.white;
            }
            IsPet = false;
        }
        else
        {
            //是升阶宠物
            UIPetUp.petConsume = consume;


            // UpCostPetID is the pet picked for sacrifice; 0 means none yet, so the slot shows "0
            // / 1", a placeholder sprite and no quality frame.
            if (UIPetUp.UpCostPetID > 0)
            {
                PetData pd = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(UIPetUp.UpCostPetID);
                string spiritIconName = UnitySingleton<DataManager>.Instance.GetPetIconName(pd.Index);
                sprIcon.enabled = !string.IsNullOrEmpty(spiritIconName);
                sprIcon.spriteName = spiritIconName;

                Helper.SetPetQualityName(sprQuan, pd.Quality);
                labNeed.text = "1 / 1";              

            }
            else
            {
                transform.FindChild("SprNoPet").gameObject.SetActive(true);
                sprIcon.enabled = false;
                labNeed.text = "0 / 1";
                sprQuan.enabled = false;
                labName.text = UnitySingleton<DataManager>.Instance.GetString(100114);
            }
            // IsPet makes the panel skip the material count test and instead require a picked
            // UpCostPetID.
            IsPet = true;
        }
    }

}
