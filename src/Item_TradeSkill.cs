/*
 * Shows one trade skill as a row in the skill list: name, level or required learning level,
 * description, icon, a red dot when the next level can be bought, and a check mark when it is the
 * selected skill. SetData fills the row and caches the skill ID, max level and learn level, so
 * RefreshMe can later redo level, cost and red dot from the trade manager's server level alone.
 * Clicking the row hands its skill ID to UITradeSkill through a static field, which that panel
 * reads in its FixedUpdate.
 */
using UnityEngine;

public class Item_TradeSkill : MonoBehaviour
{
    UILabel labName;
    UILabel labLv;
    UILabel labDesc;
    GameObject objRed;
    GameObject objCheck;
    UISprite sprIcon;
    /// <summary>
    /// Cost of the next level in family-contribution currency; 0 when the skill is at its max
    /// level, which keeps the red dot hidden.
    /// </summary>
    private uint UpNeedGX;
    private int MaxSLv;
    private int m_sID;
    private bool bInit;
    private int myLearnLv;


    /// <summary>
    /// Looks up the child widgets by name once; SetData and CheckMe call it first, and RefreshMe
    /// does nothing until it has run.
    /// </summary>
    void InitComonent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        labDesc = transform.FindChild("LabDesc").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprSkill").GetComponent<UISprite>();   
        objCheck = transform.FindChild("Check").gameObject;
        objRed = transform.FindChild("ObjRed").gameObject;
    }

    public void SetData(TradeSkillInfo tsi, int curSID)
    {
        InitComonent();
        if (tsi == null)
            return;
        myLearnLv = tsi.LearnLv;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(tsi.SkillNameIndex);  
    
         int curLv = UnitySingleton<TradeManager>.Instance.GetTradeLevelInServer(tsi.Skillid);
        // A skill not yet learned shows the required level, red while the player is below it: with
        // LearnLv 30 and player level 25 the label is red; once learned it reads as e.g. "Lv.3".
        if (curLv == 0 && tsi.LearnLv > 0)
        {                        
            labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501677), Helper.GetGameLevelCNShow(tsi.LearnLv));
            labLv.color = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel< tsi.LearnLv? Color.red: Color.white;
        }
        else
        {
            labLv.text = "Lv." + curLv;
            labLv.color = Color.white;
        }
        MaxSLv = tsi.MaxLevel;
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(tsi.DescID);
        string str = string.Empty;
        m_sID = tsi.Skillid;
        sprIcon.spriteName = tsi.IconName;

        // With MaxLevel 5 and curLv 2 this reads the cost of level 3; at curLv 5 the cost is 0.
        if (curLv < tsi.MaxLevel)
            UpNeedGX = UnitySingleton<TradeManager>.Instance.GetTradeSkillCost(tsi.Skillid,curLv+1);
        else
            UpNeedGX = 0;
        bool bRed = false;
        if (UpNeedGX > 0 &&
            GameCurrency.GetCurrencyEnough(EMoneyList.EML_FAMILYCONT,(int)UpNeedGX) &&
            UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= tsi.LearnLv)
            bRed = true;

        objRed.SetActive(bRed);
        CheckMe(curSID);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Clearing the learn level makes a later RefreshMe show the plain "Lv." label.
        myLearnLv = 0;
        gameObject.SetActive(false);
    }

    public void RefreshMe()
    {
        if (!bInit)
            return;
        int curLv = UnitySingleton<TradeManager>.Instance.GetTradeLevelInServer(m_sID);
        if(curLv == 0 && myLearnLv >0)
        {                                   
            labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501677), Helper.GetGameLevelCNShow(myLearnLv));
            labLv.color = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < myLearnLv ? Color.red : Color.white;
        }
        else
        {
            labLv.text = "Lv." + curLv;
            labLv.color = Color.white;
        }
        if (curLv < MaxSLv)
            UpNeedGX = UnitySingleton<TradeManager>.Instance.GetTradeSkillCost(m_sID,curLv + 1);
        else
            UpNeedGX = 0;
        bool bRed = false;
        if (UpNeedGX > 0 &&
            GameCurrency.GetCurrencyEnough(EMoneyList.EML_FAMILYCONT,(int)UpNeedGX) &&
            UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel>= myLearnLv)
            bRed = true;
        objRed.SetActive(bRed);
    }

    public void CheckMe(int CID)
    {
        InitComonent();
        objCheck.SetActive(CID == m_sID);
    }



    private void OnClick()
    {
        // Rows that were never filled keep m_sID 0 and so select nothing.
        if (m_sID > 0)
            UITradeSkill.wantShowID = m_sID;
    }

}
