/*
 * Shows one pending need-goods prompt from Global with up to five required items, each with an
 * owned/needed count in red or green. OK works only when every required entry is covered; it then
 * calls the prompt's callback with its disposal type and closes. Cancel closes without the
 * callback. Hide resets the current prompt and calls Global.ClearAllNeedGoodsMessageTip, so the
 * next Show pulls a fresh message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UITipNeedGoods : UIWindow
{
	private Item_Good[] itemGoodsList = new Item_Good[MAXGOODS];
	private UILabel[] labGoodsList = new UILabel[MAXGOODS];
	private OnMessageNeedGoodsEvent onClickEvnet;
	private MessageNeedGoodsType disposType;
	private MyMessageNeedGoodsInfo curInfo;
	private UILabel labTip;
	private UIGrid uiGridGoods;
	private UIGrid uiGridLab;
	private const int MAXGOODS = 5;
	private bool bInit;
	private bool bHave;
	/// <summary>
	/// Number of required entries the player does not yet hold enough of; OK is blocked while it is
	/// non-zero.
	/// </summary>
	private int notHaveNum;
	private static Dictionary<string, int> buttonMap;

	/// <summary>
	/// Runs its lookups once; expects ItemMyGoods1..5 under GoodsList and Lab_NG1..5 under LabList.
	/// </summary>
	private void InitCompent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTip = base.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
		this.uiGridGoods = base.transform.FindChild("GoodsList").GetComponent<UIGrid>();
		this.uiGridLab = base.transform.FindChild("LabList").GetComponent<UIGrid>();
		for (int i = 0; i < MAXGOODS; i++)
		{
			this.itemGoodsList[i] = this.uiGridGoods.transform.FindChild("ItemMyGoods" + (i + 1)).GetComponent<Item_Good>();
			this.labGoodsList[i] = this.uiGridLab.transform.FindChild("Lab_NG" + (i + 1)).GetComponent<UILabel>();
		}
	}

	public override void Hide()
	{
		// Clears the disposal type and prompt, so Dispos must run before Hide to pass the right
		// type.
		this.disposType = MessageNeedGoodsType.NULL;
		this.curInfo = null;
		Global.ClearAllNeedGoodsMessageTip();
		base.Hide();
	}

	public override void Show()
	{
		this.InitCompent();
		// A null result means nothing to show, so the window is hidden instead.
		this.curInfo = Global.GetOneNeedGoodsMessage();
		if (this.curInfo == null)
		{
			this.Hide();
		}
		else
		{
			this.onClickEvnet = this.curInfo.onMessageEvent;
			this.ShowData();
			base.Show();
		}
	}

	private void ShowData()
	{
		this.disposType = this.curInfo.dpType;
		this.labTip.text = this.curInfo.strTip;
        // All five slots are hidden first, so slots unused by a shorter list stay hidden.
        for (int i = 0; i < MAXGOODS; i++)
        {
            this.itemGoodsList[i].gameObject.SetActive(false);
            this.labGoodsList[i].gameObject.SetActive(false);
        }
        // Starts at the full count and drops by one for each shown entry that is covered; entries
        // past the fifth are never shown and never subtracted.
        this.notHaveNum = this.curInfo.NeedGoodsInfoList.Count;
        for (int i = 0; i < this.curInfo.NeedGoodsInfoList.Count; i++)
        {
            if (i <= 4)
            {
                TNGGoodsInfo tngGoodsInfo = this.curInfo.NeedGoodsInfoList[i];

                this.itemGoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tngGoodsInfo.GoodsIndex), 0, false);
                this.itemGoodsList[i].gameObject.SetActive(true);

                uint haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tngGoodsInfo.GoodsIndex);

                // Example: need 5, have 3 gives a red "3/5" and notHaveNum stays up; have 7 gives
                // a green "7/5".
                bool bEnough = haveNum >= tngGoodsInfo.GoodsNum;
                if (!bEnough)
                    this.labGoodsList[i].text = string.Format("[ff0000]{0}[-]/{1}", haveNum, tngGoodsInfo.GoodsNum);
                else
                    this.labGoodsList[i].text = string.Format("[96ff00]{0}[-]/{1}", haveNum, tngGoodsInfo.GoodsNum);
                
                this.labGoodsList[i].gameObject.SetActive(true);

                if (bEnough)
                    notHaveNum--;
            }
        }
        // The grids are repositioned because slots were just toggled.
        this.uiGridGoods.repositionNow = true;
        this.uiGridLab.repositionNow = true;
    }

    /// <summary>
    /// buttonMap is static and built on first use; ButtonB is OK and ButtonC is Cancel.
    /// </summary>
    public void _OnClick(string bttonName)
    {
        string clickedName = bttonName;
        if (clickedName != null)
        {
            if (buttonMap == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(2);
                dictionary.Add("ButtonB", 0);
                dictionary.Add("ButtonC", 1);
                buttonMap = dictionary;
            }
            int buttonIndex;
            if (buttonMap.TryGetValue(clickedName, out buttonIndex))
            {
                switch (buttonIndex)
                {
                    case 0:
                        if (this.notHaveNum != 0)
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532924));
                        else
                        {
                            // The callback runs before Hide because Hide resets disposType to
                            // NULL.
                            this.Dispos(EBtnType.OK);
                            this.Hide();
                        }                            
                        break;
                    case 1:
                        this.Dispos(EBtnType.Cancel);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Cancel only hides; any other type calls the stored callback once, and exceptions from it are
    /// logged and not rethrown.
    /// </summary>
    private void Dispos(EBtnType EBT = EBtnType.Unknow)
	{
		if (EBT == EBtnType.Cancel)
		{
			this.Hide();
		}
		else if (this.onClickEvnet != null)
		{
			try
			{
				this.onClickEvnet(this.disposType, EBT);
			}
			catch (Exception ex)
			{
				if (LOG.LogError)
				{
					Debug.LogError(ex);
				}
			}
		}
	}
}
