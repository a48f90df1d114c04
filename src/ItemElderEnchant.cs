/*
 * Shows one enchant of an elder as a list entry. SetData stores the elder ID, enchant ID and max
 * level, then RefreshLvData shows the level as (current/max) and decides whether the red tip
 * appears. The tip is turned on only when each check for the next level passes: a next-level
 * record exists, the role level and prerequisite enchant level are met, the LiLian currency covers
 * the cost, and the material rule holds. SetCheck toggles the selection mark on its own.
 */
using UnityEngine;

public class ItemElderEnchant : MonoBehaviour
{

    private bool bInit = false;
    UILabel labName;
    UILabel labLv;
    GameObject objCheck;
    GameObject objRed;
    public int ElderEnchantID = 0; 

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        objCheck = transform.FindChild("tranCheck").gameObject;
        objRed = transform.FindChild("RedTip").gameObject;
    }

    public void SetCheck(bool bcheck)
    {
        InitComponent();
        objCheck.SetActive(bcheck);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Stored by SetData and read by RefreshLvData, which is public so the level and tip can be
    /// redrawn later.
    /// </summary>
    int elderID = 0;
    int maxLv = 0;
    public void SetData(int eID, ElderEnchant ee)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetString(ee.NameIndex);

        ElderEnchantID = ee.EnchantID;
        elderID = eID;
        maxLv = ee.MaxLv;

        RefreshLvData();
        gameObject.SetActive(true);
        // SetCheck runs after activation, so every fresh SetData leaves the entry unselected.
        SetCheck(false);
    }

    public void RefreshLvData()
    {
        //刷新lv
        ElderInfo ei = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)elderID);
        int currLv = 0;
        // Hidden up front so that any early return below leaves the tip off.
        objRed.SetActive(false);
   
       currLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, ElderEnchantID);

       labLv.text  = "(" + currLv + "/"+maxLv+")";

       int currEnchLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, ElderEnchantID);
       ElderEnchant currInfo = ei.GetEnchantLvInfo(ElderEnchantID, currEnchLv);
       if (currInfo == null && currEnchLv > 0)
       {
           //到最高级了
           return;
       }

       ElderEnchant nextInfo = ei.GetEnchantLvInfo(ElderEnchantID, currEnchLv + 1);
       if (currInfo == null && nextInfo == null)
           return;

       if (nextInfo == null)
       {
           return;
       }

       //等级够不够?
       if (nextInfo.NeedRoleLevel > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < nextInfo.NeedRoleLevel)
       {
           return;
       }
       //前置条件
       if (nextInfo.PreEnchantID > 0)
       {
           int preLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, nextInfo.PreEnchantID);
           if (preLv < nextInfo.PreEnchantLv)
               return;
       }
       //看理练够不够 ，材料够不够
       uint myLiLian =GameCurrency.GetCurrency(EMoneyList.EML_LILIAN);
       if (myLiLian < nextInfo.NeedLiLian)
       {
           return;
       }
       // With one material, only its count is checked. With several, at least one must be owned in
       // the needed amount and also lift BaseRatio plus its UpaDDStuffRatio to 8000 or more:
       // BaseRatio 6000 with a material adding 1500 gives 7500 and fails, while one adding 2000
       // passes. An empty list skips this check.
       if (nextInfo.elderUpG.Count == 1)
       {
           uint myCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(nextInfo.elderUpG[0].GoodIndex);
           if (myCount < nextInfo.elderUpG[0].UpStuffCount)
               return;
       }
       else if (nextInfo.elderUpG.Count > 1)
       {
           bool bEnough = false;
           for (int i = 0; i < nextInfo.elderUpG.Count; i++)
           {
               uint myCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(nextInfo.elderUpG[i].GoodIndex);
               if (myCount >= nextInfo.elderUpG[i].UpStuffCount)
               {
                   if (nextInfo.BaseRatio + nextInfo.elderUpG[i].UpaDDStuffRatio >= 8000)
                   {
                       bEnough = true;
                       break;
                   }
               }
           }
           if (!bEnough)
               return;

       }

        objRed.SetActive(true);
    }

}
