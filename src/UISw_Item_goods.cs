/*
 * Fills one relic row in a category list and places it by index. For an unlocked relic the state
 * line shows its score, and the red hint lights when the next level's currency cost or the
 * material requirement is met. For a locked relic the hint follows its unlock rule. Null info or
 * an id of zero or less hides the row.
 */
using UnityEngine;

public class UISw_Item_goods : UISw_Item_Base 
{
	
	public override void SetData(int swID, int index, ShengWuInfo info)
	{
		if ( info == null )
		{
			gameObject.SetActive(false);
			return ;
		}
		value = swID;
		bool  isShowRed = false;
		if( value > 0 )
		{
			transform.FindChild ("Lab_name").GetComponent<UILabel>().text =  DataManager.Instance.GetString(info.nameId);
			// Looked up by swID, not by info. With no record the method returns after setting only
			// the name, leaving hint and visibility as they were.
			ServerSWInfo serverInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(value);
			
			
			if( serverInfo == null )
				return ;
			
			if( serverInfo.GetIsLock() )
			{
				transform.FindChild ("Lab_state").GetComponent<UILabel>().text = string.Format( DataManager.Instance.GetString(900270) , PlayerManager.Instance.MainPlayer.GetAllScoreByType (value) );

				//货币升级的条件达成，进一步的判断
				SWlevelInfo swLvInfo = info.GetOneSWLvInfoByLv (serverInfo.swLv);//取出当前等级，升级到下一个等级，需要的材料信息
				
				// swLvInfo is checked for null before use.
				if(swLvInfo != null && serverInfo.swLv < info.maxLv)//等级不满级
				{
					
					// Only the first two currency entries are compared; a single entry is checked
					// alone, and an empty list leaves the hint off.
					if(swLvInfo.swqhList.Count >= 2)//货币数量需求的判断
					{
						//如果是两种材料的话，判断两种材料的数量是否已经满足
						if (GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[0].hbType)) >= swLvInfo.swqhList [0].nNum &&
						    GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[1].hbType)) >= swLvInfo.swqhList [1].nNum) {
							isShowRed = true;
						}
					}
					else if(swLvInfo.swqhList.Count > 0)
					{
						//一种材料，判断材料条件
						if (GameCurrency.GetCurrency(GetEMoneyListType(swLvInfo.swqhList[0].hbType)) >= swLvInfo.swqhList [0].nNum) {
							isShowRed = true;
						}
					}
				}
				else
				{
					//满级
					isShowRed = false;
				}

				// Runs after the level check and can only turn the hint on, so a relic at max
				// level still lights it when its materials are held.
				if(info.swhlList.Count >= 2)
				{
					if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swhlList[0].goodid) >=  info.swhlList[0].needNum  &&
					   PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swhlList[1].goodid) >=  info.swhlList[1].needNum)
					{
						isShowRed = true;
					}
				}
				else
				{
					for (int i = 0; i < info.swhlList.Count; i++) 
					{
						if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.swhlList[i].goodid) >=  info.swhlList[i].needNum )
						{
							isShowRed = true;
						}
					}

				}

			}
			else if( info.jhType > 0 )
			{
				// Type 1 needs relic jhGdID at level jhGdLv or higher; type 2 needs at least
				// needNum of goodid held.
				if( info.jhType == 1 )//条件解锁
				{
					ServerSWInfo gdInfo = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(info.jhGdID);
					if( gdInfo != null && gdInfo.swLv >= info.jhGdLv)
					{
						isShowRed = true;
					}
				}
				if( info.jhType == 2 ) // 材料解锁
				{
					if(PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.goodid) >=  info.needNum )
					{
						isShowRed = true;
					}
				}

				transform.FindChild ("Lab_state").GetComponent<UILabel>().text = DataManager.Instance.GetString( info.jhLanID );
			}
			else
			{
				// A locked relic with jhType zero or below has no unlock text and always shows the
				// hint.
				transform.FindChild ("Lab_state").GetComponent<UILabel>().text = string.Empty;
				isShowRed = true;
			}
			transform.FindChild ("Spr_Red").gameObject.SetActive(isShowRed);
			
			gameObject.SetActive(true);
			// Rows stack 80 units apart from -85: index 2 sits at y = -245.
			transform.localPosition = new Vector3(0, (float)(-85) - 80 * (index) , 0);
			
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Maps currency types 17 to 20 onto EML_SWHB1 to EML_SWHB4; any other type gives EML_MAX.
	/// </summary>
	private EMoneyList GetEMoneyListType(int type )
	{
		if ( type == 17) {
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
