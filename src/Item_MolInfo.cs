/*
 * Shows one equipped-item slot. SetData draws one of three states: a lock with the level the slot
 * needs, an empty slot, or the equipped item's icon, quality, level and name. A red tip marks an
 * empty slot when the player holds an item of the slot's equip type. It also marks a filled slot
 * when the EML_MOLING1 currency covers the next level. The shown item is remembered for
 * ShowMolTip, and the lock and empty states clear it, so the tip then does nothing.
 */
using UnityEngine;

public class Item_MolInfo : MonoBehaviour {
	private int curPos = 0;

	private UILabel labLv;
	private UILabel labName;
	private UISprite sprIcon;
	private UISprite sprQua;
    private GameObject objLock;
    private GameObject objRed;
	private MyMolServerInfo myMolInfo = null;
	
	private bool bInit = false;
	private void InitComponent()
	{
		if(bInit) 
		{
			return ;
		}
		bInit = true;
		labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
		labName = transform.FindChild("LabName").GetComponent<UILabel>();
		sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
		sprQua = transform.FindChild("sprQua").GetComponent<UISprite>();
        objLock = transform.FindChild("sprLock").gameObject;
        objRed = transform.FindChild("RedTip").gameObject;
	}
	
	/// <summary>
	/// 显示未装备的状态
	/// </summary>
	private void ShowEmpty()
	{
		labLv.text = string.Empty;
		labName.text = string.Empty;
		sprIcon.enabled = false;
		sprQua.enabled = false;
		myMolInfo = null;
        objLock.SetActive(false);
	}
	
	/// <summary>
	/// 显示装备锁被锁住的情况
	/// </summary>
	private void ShowLock(int LockLevel)
	{
		labLv.text = string.Empty;
		sprIcon.enabled = false;
		sprQua.enabled = false;
		labName.text = GetLockLevelShow(LockLevel);
		myMolInfo = null;
        objLock.SetActive(true);
    }

	/// <summary>
	/// Levels from 371 up use string 500166 with the amount above 370, so 375 shows 5. Lower levels
	/// use string 500167 with the level itself.
	/// </summary>
	private string GetLockLevelShow(int lockLevel)
	{
		if(lockLevel >= 371)
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(500166), lockLevel - 370);
		else
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(500167),lockLevel);
	}
	
	/// <summary>
	/// 显示物品TIP
	/// </summary>
	public void ShowMolTip()
	{
		if(myMolInfo != null)
		{
			UnitySingleton<UIManager>.Instance.ShowMolingGood(myMolInfo.MolIndex, myMolInfo.MolLevel, myMolInfo.molID, GoodsPosType.UIMoling);
		}
	}

	public void SetData(int pos)
	{
		InitComponent();
		int LockLevel = UnitySingleton<DataManager>.Instance.GetMolPosLevelByPos(pos);
		curPos = pos;
        // The red tip is cleared first, so each branch below only ever turns it on.
        objRed.SetActive(false);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < LockLevel)
        {
            ShowLock(LockLevel);
        }
        else
		{
			MyMolServerInfo myMol = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyMolByPos(pos);

			if(myMol == null)
			{
				ShowEmpty();

                int etype = UnitySingleton<DataManager>.Instance.GetMolPosETypeByPos(pos);
                objRed.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetHavePosToEquip(etype));

			}else
			{
				myMolInfo = myMol;
				MolDInfo molInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(myMol.MolIndex);
				if(molInfo == null)
				{
					ShowEmpty();
				}else
				{
					sprIcon.enabled = true;
					sprIcon.spriteName = molInfo.IconName;
					Helper.SetGoodQualityName(sprQua, molInfo.Quality);
					labLv.text = "Lv." + myMol.MolLevel.ToString();
					labName.text = UnitySingleton<DataManager>.Instance.GetString(molInfo.TextNameIndex);
					MolLevelInfo levelInfo = molInfo.GetLevelInfo(myMol.MolLevel);
					if(levelInfo != null)
					{
						uint ExpStone = GameCurrency.GetCurrency(EMoneyList.EML_MOLING1);
						// The red tip lights only when a next level exists (NextExp above zero)
						// and the held currency reaches it. For example, 500 held against NextExp
						// 400 lights it, while NextExp 0 never does.
						if(ExpStone >= levelInfo.NextExp && levelInfo.NextExp>0)
						{
							objRed.SetActive(true);
						}
					}
				}
			}
		}
	}

}
