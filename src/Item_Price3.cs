/*
 * Shows up to three currency amounts with icons, each in an ItemPricedUI slot, plus an optional
 * add button that opens recharge. ItemPricedUI.SetData looks up the currency's icon and linked
 * goods, then Refresh writes the current amount. Item_Price3 fills its three slots with a default
 * set in Init or with types the caller picks, and RefreshData reads the amounts again.
 */
using UnityEngine;

public class ItemPricedUI : MonoBehaviour
{
	/// <summary>
	/// -1 means there is no valid currency, and Refresh then leaves the label as it is.
	/// </summary>
	private int CurrencyType = -1;
	
	private UISprite sprIcon;
	private UILabel labNum;
	
	private bool bInit = false;
	
	private int goodIndex = 0;
	
	private void InitComponent()
	{	
		if (bInit) return;	
		bInit = true;
		sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
		labNum = transform.FindChild("Label_Num").GetComponent<UILabel>();	
	}
	
	public void OnClick()
	{
		// A tip is shown only when the currency is linked to goods with an index above 0.
		if (goodIndex > 0) {
			GoodsData good = GoodsManager.Instance.GetGoods(goodIndex);
			UIManager.Instance.ShowGoodsTip(good, GoodsPosType.OtherDefault);
		}
	}
	
	public void SetData(int moneyType)
	{
		CurrencyType = moneyType;
		
		InitComponent();
		
		goodIndex = 0;
		CurrencyInfo temp = GameCurrency.GetCurrency(CurrencyType);
		// An unknown type is logged and stored as -1, so later Refresh calls do nothing and the
		// click tip stays off.
		if (temp == null) {
			if (LOG.LogError)
				Debug.LogError("Not Find This currency " + (EMoneyList)CurrencyType);
			CurrencyType = -1;
			return;
		}
		goodIndex = temp.GoodsIndex;
		sprIcon.spriteName = temp.IconName;
		Refresh();
	}
	
	public void Refresh()
	{	
		InitComponent();
		
		if (CurrencyType != -1) {
			// Types above 50 are item currencies read from the three named totals, and any other
			// type above 50 shows 0. Types of 50 or below are read through GetCurrency.
			if (CurrencyType > 50) {
				//物品货币类型
				if (CurrencyType == (int)EMoneyList.EML_GOLD) {
					labNum.text = GameCurrency.Gold + "";
				}else if (CurrencyType == (int)EMoneyList.EML_GEM) {
					labNum.text = GameCurrency.Gem + "";
				}else if (CurrencyType == (int)EMoneyList.EML_COUPONS) {
					labNum.text = GameCurrency.Coupons + "";
				}else{
					labNum.text = "0";
				}
			}else{
				labNum.text = GameCurrency.GetCurrency((EMoneyList)CurrencyType) + "";
			}
		}
	}
}

public class Item_Price3 : MonoBehaviour 
{
	private ItemPricedUI[] items = new ItemPricedUI[3]; 
	private bool bInit = false;
	private GameObject btnAdd;
	
	private void InitCompent()
	{
		if (bInit) return;
		bInit = true;
		for (int i = 0; i < 3; i++) {
			items[i] = transform.FindChild("Item_Currency" + (i+1)).GetComponent<ItemPricedUI>();
		}
		btnAdd = transform.FindChild("Btn_AddGem").gameObject;
	}

	public void Init()
	{
		InitCompent();
		SetCurrencys(MoneyType.Gold, MoneyType.Coupons, MoneyType.ProduceGem);
		// The add button's visibility follows a function switch in the app configuration.
		btnAdd.SetActive(DataManager.AppConfig.FunctionCanUse(2));
	}
	
	public void bShowAddButton(bool bShow)
	{
		InitCompent();
		btnAdd.SetActive(bShow);
	}
	
	public void SetCurrency(int pos, int currecyType)
	{
		// Only slots 0 to 2 exist; any other position is ignored.
		if (pos > 2 || pos < 0) return;
		items[pos].SetData(currecyType);
	}
	
	/// <summary>
	/// This method does not look up the slots itself, so Init, bShowAddButton or RefreshData must
	/// have run first.
	/// </summary>
	public void SetCurrencys(int cType1, int cType2, int cType3)
	{
		items[0].SetData(cType1);
		items[1].SetData(cType2);
		items[2].SetData(cType3);
	}
	
	public void RefreshData()
	{
		InitCompent();
		for (int i = 0; i < 3; i++) {
			items[i].Refresh();
		}
	}
	
	public void Recharge()
	{
		UIManager.Instance.OpenRecharge();
	}
}
