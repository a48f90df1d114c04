/*
 * Holds one pending "need goods" prompt: tip text, required goods entries, a disposal type and a
 * callback, which UITipNeedGoods reads when it shows the prompt.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class MyMessageNeedGoodsInfo
{
	public string strTip;
	public List<TNGGoodsInfo> NeedGoodsInfoList = new List<TNGGoodsInfo>();
	public MessageNeedGoodsType dpType;
	public OnMessageNeedGoodsEvent onMessageEvent;

	public MyMessageNeedGoodsInfo()
	{
		this.strTip = string.Empty;
		this.dpType = MessageNeedGoodsType.NULL;
		this.NeedGoodsInfoList = new List<TNGGoodsInfo>();
	}

	/// <summary>
	/// Stores the caller's list reference as is, so later changes to that list show up here;
	/// UITipNeedGoods.ShowData reads its Count and up to five entries.
	/// </summary>
	public MyMessageNeedGoodsInfo(string str, List<TNGGoodsInfo> list, MessageNeedGoodsType dType = MessageNeedGoodsType.NULL, OnMessageNeedGoodsEvent oEvent = null)
	{
        this.strTip = str;
        this.NeedGoodsInfoList = list;
		this.dpType = dType;
		this.onMessageEvent = oEvent;
	}
}
