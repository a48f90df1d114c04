/*
 * Shows one ingredient of a mol craft, either a mol item or a currency cost, with its have/need
 * count. Each Set call records whether the ingredient is met and which goods index to name in a
 * shortage tip. GetIsEnough then shows those tips and returns the flag. ShowLock marks the slot as
 * met, so a locked slot does not block GetIsEnough.
 */
using UnityEngine;

public class Item_MolMake : MonoBehaviour {
	private UILabel labName;
	private GameObject objLock;
	private Item_Good itemGood;
	private UILabel labNum;
	
	private int curMolID = 0;
	private bool bInit = false;
	private bool isEnough = false;	//是否可以合成
	private int NeedGoodIndex = 0;	//货币不足的提示
	private string strNoMolName;
	private int NeedMolGoodIndex = 0;//ID不足的提示
	private void InitComponent()
	{
		if(bInit) 
		{
			return ;
		}
		bInit = true;
		labName = transform.FindChild("LabGName").GetComponent<UILabel>();
		objLock = transform.FindChild("Lock").gameObject;
		labNum = transform.FindChild("LabGNum").GetComponent<UILabel>();
		itemGood = transform.FindChild("ItemMyGood").GetComponent<Item_Good>();
	}
	
	public bool GetIsEnough()
	{
		if(!isEnough)
		{
			if(NeedGoodIndex > 0)
			{
				UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NeedGoodIndex, 0, null);
			}
			
			if(NeedMolGoodIndex > 0)
			{
				UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NeedMolGoodIndex, 0, string.Format(UnitySingleton<DataManager>.Instance.GetString(160100), strNoMolName));
			}
		}
		return isEnough;
	}
	
	public void ShowLock()
	{
		InitComponent();
		curMolID = 0;
		isEnough = true;
		objLock.SetActive(true);
		
		NeedMolGoodIndex = 0;
		NeedGoodIndex = 0;
		
		labName.text = string.Empty;
		labNum.text = string.Empty;
		itemGood.ShowEmpty(null);
	}
	
	public void SetMolingShow( int molIndex,int molLv, int molID, bool NeedMol)
	{
		InitComponent();
		curMolID = molID;
		NeedGoodIndex = 0;
		itemGood.ShowMyMolInfo(molIndex, molLv, curMolID);
		
		
		objLock.SetActive(false);
		MolDInfo molInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(molIndex);
		
		if(molInfo != null)
		{
			NeedMolGoodIndex = molInfo.NoMoLTipIndex;
			strNoMolName = molInfo.GetNameWithQuality();
			labName.text = molInfo.GetNameWithQuality();
		}
		
		if(!NeedMol)
		{
			labNum.text = string.Empty;
		}
		else
		{
			// The count reads 1/1 when a mol ID is given and a red 0/1 otherwise; isEnough below
			// uses the same test.
			labNum.text = curMolID!=0?"1/1":"[ff0000]0[-]/1";
		}
		isEnough = ( curMolID > 0 );
		
		gameObject.SetActive(true);
	}
	
	public void SetCurrencyShow(MolCurrency mc)
	{
		InitComponent();
		curMolID = 0;
		NeedMolGoodIndex = 0;
		
		GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex(mc.CostType));
		// With no goods data, the method returns before updating isEnough, NeedGoodIndex or
		// visibility.
		if(gd == null)
		{
			if(LOG.LogError)Debug.LogError("策划没有配置货币 "+mc.CostType+" 的物品显示");
			return ;
		}
		itemGood.SetData(gd, 0, false);
		labName.text = gd.GetName(true);
		
		uint curNum = GameCurrency.GetCurrency((EMoneyList)mc.CostType );
		NeedGoodIndex = gd.GoodIndex;
		isEnough = (curNum >= mc.CostValue );
		// For example, 30 held against a cost of 50 shows a red 30 over 50 and sets isEnough
		// false, while 60 held shows 60/50.
		labNum.text = (mc.CostValue > curNum) ? 
			("[ff0000]" + curNum + "[-]" + "/" + mc.CostValue) : (curNum + "/" + mc.CostValue);
		
		gameObject.SetActive(true);
	}
	
}
