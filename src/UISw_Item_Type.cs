using UnityEngine;

/// <summary>
/// UISw_Item_Type_.cs
/// 功能说明： 显示教会的左侧分类item 的显示
/// </summary>
public class UISw_Item_Type : UISw_Item_Base
{
	
	/// <summary>
	/// Fills one category row. The red hint turns on when any relic in the category can be unlocked
	/// or upgraded; a relic that is already at max level adds nothing to it.
	/// </summary>
	public override void SetData(int typeID, int index, ShengWuType info)
	{
		if ( info == null )
		{
			gameObject.SetActive(false);
			return ;
		}
		value = typeID;

		bool isShowRed = false;
		// A type ID of zero or below hides the row, while a null info hides it before value is
		// stored.
		if( value > 0 )
		{
			// Returns with the row left in whatever state it had before, so a recycled row can
			// show stale data.
			if( info.swInfoList == null)
				return ;
			//显示类型下面的子类型的状态
			for (int i = 0; i < info.swInfoList.Count; i++) 
			{
				if(	info.swInfoList[i].id > 0 )
				{

					// A relic with no server record yet is skipped, as UISw_Item_goods skips its row.
					ServerSWInfo  serverInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(info.swInfoList[i].id);
					if( serverInfo == null )
						continue;
					ShengWuInfo  tempInfo = info.swInfoList[i];
					if( serverInfo.GetIsLock() )  //已解锁
					{
						bool wasShowRed = isShowRed;
						// Only the first two material entries are checked; an empty list checks none.
						if(info.swInfoList[i].swhlList.Count >= 2)//读表，查看升级所需的材料，如果是两种材料，判断两种材料是否已满足条件
						{
							if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swInfoList[i].swhlList[0].goodid) >=  info.swInfoList[i].swhlList[0].needNum  &&
							   PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swInfoList[i].swhlList[1].goodid) >=  info.swInfoList[i].swhlList[1].needNum)
							{
								isShowRed = true;
							}
						}
						else if(info.swInfoList[i].swhlList.Count > 0)//只有一种材料需求，判断条件
						{
							if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swInfoList[i].swhlList[0].goodid) >=  info.swInfoList[i].swhlList[0].needNum)
							{
								isShowRed = true;
							}
						}
						
						//货币升级的条件达成，进一步的判断
						SWlevelInfo swLvInfo = info.swInfoList[i].GetOneSWLvInfoByLv (serverInfo.swLv);//取出当前等级，升级到下一个等级，需要的材料信息
						
						if(swLvInfo != null)
						{
							// Reaching max level drops only what this relic's material check
							// above set.
							if( swLvInfo.lv < tempInfo.maxLv )//等级不满级
							{
								
								if(swLvInfo.swqhList.Count >= 2)//货币数量需求的判断
								{
									if (GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[0].hbType)) >= swLvInfo.swqhList [0].nNum &&
									    GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[1].hbType)) >= swLvInfo.swqhList [1].nNum) {
										isShowRed = true;
									}
								}
								else//一种材料
								{
									for (int j = 0; j < swLvInfo.swqhList.Count; j++) 
									{
										// Every pass tests entry 0, so the loop only repeats the
										// same check.
										if (GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[0].hbType)) >= swLvInfo.swqhList [0].nNum) {
											isShowRed = true;
										}
									}
								}
							}
							else//等级满级
							{
								isShowRed = wasShowRed;
							}
						}
					}
					else //当前圣物未解锁，判断解锁条件是否满足
					{
						if(info.swInfoList[i].jhType == 0)//默认解锁
						{
							
							isShowRed = true;
						}
						if(info.swInfoList[i].jhType == 1)//条件解锁
						{
							ServerSWInfo gdInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(info.swInfoList[i].jhGdID);
							if( gdInfo != null && gdInfo.swLv >= info.swInfoList[i].jhGdLv)
							{
								isShowRed = true;
							}
						}
						if(info.swInfoList[i].jhType == 2)//材料解锁
						{
							if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swInfoList[i].goodid) >= info.swInfoList[i].needNum)
							{
								isShowRed = true;
							}
						}
					}
				}
			}
			transform.FindChild("SprRed").gameObject.SetActive(isShowRed);
			transform.FindChild("Spr_BG").GetComponent<UISprite>().spriteName = info.sprBG;
			transform.FindChild("SprIcon").GetComponent<UISprite>().spriteName = info.sprName;
			transform.FindChild("Lab_Name").GetComponent<UILabel>().text =  DataManager.Instance.GetString( info.nameId );
			gameObject.SetActive(true);
			// Rows stack downward 100 units apart: index 2 gives y = -85 - 200 = -285.
			transform.localPosition =  new Vector3(0, (float)(-85) - 100*(index) , 0);
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}
	

	/// <summary>
	/// Maps currency type codes 17 to 20 onto the four relic currencies; any other code gives
	/// EML_MAX.
	/// </summary>
	private EMoneyList GetEMoneyListType(int type )
	{
		if (type == 17) {
			return EMoneyList.EML_SWHB1;
		}
		if (type == 18) {
			return EMoneyList.EML_SWHB2;
		}
		if (type == 19) {
			return EMoneyList.EML_SWHB3;
		}
		if (type == 20) {
			return EMoneyList.EML_SWHB4;
		}
		return EMoneyList.EML_MAX;
	}
}
