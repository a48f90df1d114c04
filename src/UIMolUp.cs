/*
 * Shows the upgrade view for one owned Mol: its name, level, icon and quality frame, up to two
 * properties with their next-level values, and current versus required exp. Show reads the
 * player's instance and its config, hides the panel at top level, and stores curMolID and CanUp.
 * SendUpMsg then uses them to send an upgrade request or show a missing-goods tip. RefreshUI runs
 * Show again for the stored id.
 */
using UnityEngine;

public class UIMolUp : MonoBehaviour {

    private UILabel labMolName;
    private UILabel labMolLv;
    private UISprite sprMolIcon;
    private UISprite sprQuan;
    private UILabel labMolUpExp;
    /// <summary>
    /// Two property rows filled from the level's propList. Rows past the list's count are hidden.
    /// </summary>
    private Item_MolUpProp[] props = new Item_MolUpProp[2];

     private int curMolID = 0;

     private bool CanUp = false;

     private bool bInit = false;

     private void InitComponent()
     {
         if (bInit)
         {
             return;
         }
         bInit = true;
         labMolName = transform.FindChild("LabName").GetComponent<UILabel>();
         labMolLv = transform.FindChild("LabLv").GetComponent<UILabel>();
         labMolUpExp = transform.FindChild("LabExp").GetComponent<UILabel>();
         sprQuan = transform.FindChild("sprQua").GetComponent<UISprite>();
         sprMolIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
         for (int i = 0; i < 2; i++)
         {
             props[i] = transform.FindChild("Item_ProInfo" + (i + 1)).GetComponent<Item_MolUpProp>();
         }
     }

     //设置魔灵属性界面
    public void Show(int molID)
     {
         InitComponent();

         MyMolServerInfo molInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMolInfoByID(molID);
         // Early returns here leave curMolID, CanUp and the panel's active state as the previous
         // Show left them.
         if (molInfo == null)
         {
             return;
         } 
         labMolLv.text ="Lv."  + molInfo.MolLevel.ToString();
         MolDInfo molCfg = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(molInfo.MolIndex);
         if (molCfg == null)
         {
             return;
         }
         labMolName.text = molCfg.GetNameWithQuality() + " Lv." + molInfo.MolLevel;
         sprMolIcon.spriteName = molCfg.IconName ;
         Helper.SetGoodQualityName(sprQuan, molCfg.Quality);
         MolLevelInfo lvInfo = molCfg.GetLevelInfo(molInfo.MolLevel);
         if (lvInfo == null)
         {
             return;
         }
         // A NextExp of 0 marks the top level. Hide also zeroes curMolID, so RefreshUI stops
         // showing it again.
         if(lvInfo.NextExp == 0)
         {
             Hide();
             return;
         }
         // The next level's config supplies the preview values. If it is missing, an error is
         // logged and the panel is not activated here.
         MolLevelInfo nextLvInfo = molCfg.GetLevelInfo(molInfo.MolLevel +1);
         if (nextLvInfo == null)
         {
             if (LOG.LogError)
             {
                 Debug.LogError("策划魔灵等级配置错误 index" + molCfg.Index + " lv " + (molInfo.MolLevel + 1));
             }
             return;
         }
         for (int i = 0; i < 2; i++)
         {
             if (i < lvInfo.propList.Count)
             {
                 // Each row gets the property type, its current value and the next level's value
                 // for the same type.
                 props[i].Show(lvInfo.propList[i].Type, lvInfo.propList[i].Value, nextLvInfo.GetProValueByType(lvInfo.propList[i].Type));
             }
             else 
             {
                 props[i].Hide();
             }
         }
         curMolID = molID;
         // The EML_MOLING1 balance is compared with NextExp, e.g. 450/500 turns the label red and
         // makes SendUpMsg show the tip instead of sending.
         uint nowExp = GameCurrency.GetCurrency(EMoneyList.EML_MOLING1);
         CanUp = lvInfo.NextExp <= nowExp;
         labMolUpExp.text = nowExp + "/" + lvInfo.NextExp;
         labMolUpExp.color = CanUp ? Color.white : Color.red;
         gameObject.SetActive(true);
     }



     public void Hide()
     {
         curMolID = 0;
         gameObject.SetActive(false);
     }

    public void RefreshUI()
     {
         if (curMolID > 0)
         {
             Show(curMolID);
         }
     }

     //发送升级请求
    public void SendUpMsg()
    {  
         // CanUp is only recomputed by Show, so it reflects the balance at the last Show or
         // RefreshUI.
         if (CanUp)
         {
             MSGC2S_MOLING_UPGRADE req = new MSGC2S_MOLING_UPGRADE();
             req.nID = curMolID;
             UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
         }
         else 
         {
             UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_MOLING1));
         }
        
     }
	
}
