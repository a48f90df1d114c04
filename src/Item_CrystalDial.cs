/*
 * Fills one reward cell from a CystalGoods entry: the label shows the count, or a looked-up string
 * when isShowName is nonzero, the sprite takes IconName, and rewardNum keeps the count.
 */
using UnityEngine;

public class Item_CrystalDial : MonoBehaviour
{
	private UILabel labShowTip;

	private UISprite sprIcon;

	private bool bInit;

	public int rewardNum;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labShowTip = base.transform.FindChild("LabNum").GetComponent<UILabel>();
		this.sprIcon = base.transform.FindChild("sprIcon").GetComponent<UISprite>();
	}

	public void SetData(CystalGoods cg)
	{
		this.InitComponent();
		this.labShowTip.text = ((cg.isShowName == 0) ? cg.num.ToString() : UnitySingleton<DataManager>.Instance.GetString(cg.ShowName));
		this.sprIcon.spriteName = cg.IconName;
		this.rewardNum = cg.num;
	}
}
