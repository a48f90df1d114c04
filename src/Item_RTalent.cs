/*
 * Shows one talent node: its icon, a "current/max" level label, a lock overlay and an optional
 * connector arrow, all taken from a MyTalentSkill record and the main player's state. ShowByData
 * draws the node and keeps TalentID and proType, so RefreshMe can redraw it from DataManager and
 * OnClick can explain why the node is locked or has no effect. Hide clears that state. Child
 * objects are found by name once and then cached.
 */
using UnityEngine;

public class Item_RTalent : MonoBehaviour
{
    bool bInit = false;
    UISprite sprIcon;
    UISprite sprJT;
    UILabel labLv;
    int TalentID;
    int proType;
    GameObject objLock;
    bool ShowNoAffectTip;
    bool ShowLockTip;
    string strErrorTip = string.Empty;
    /// <summary>
    /// The lookups run only once; ShowByData calls this first so the cached children exist before
    /// any of them is touched.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        { return; }
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprJT = transform.FindChild("sprJT").GetComponent<UISprite>();
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        objLock = transform.FindChild("Lock").gameObject;
    }

    public void ShowByData(MyTalentSkill mts,int needProType)
    {
        InitComponent();
        sprIcon.spriteName = mts.SkillIcon;
        TalentID = mts.TalentID;
        proType = needProType;
        ShowNoAffectTip = false;
        strErrorTip = string.Empty;
        // The player's learned level for this talent. A level of 0 means the talent is not
        // learned, which greys the icon, dims the arrow and skips the requirement check below.
        int myHaveLv= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTalentSkilLv((uint)TalentID);
        ShowLockTip = mts.IsLock == 1;
        objLock.SetActive(mts.IsLock == 1);
        if (myHaveLv > 0)
        {
            MyTalentLevelInfo oneInfo = mts.GetlevelInfoByLevel(myHaveLv);
            if (oneInfo != null)
            {
                GameBasePropertyInfo pInfo = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(proType);
                if (pInfo != null)
                {
                    ulong myPoint = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(pInfo.ServerAddID);
                    // The talent only takes effect once the player's value of the required fight
                    // property reaches needProPoint for the current level. For example, 80 against
                    // 100 sets the flag, and a suffix is appended to the level label.
                    ShowNoAffectTip = myPoint < (ulong)oneInfo.needProPoint;
                    // The tip is built by formatting the property's localized name into a template
                    // string. It is only shown from OnClick, and only while the flag is set.
                    strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(502311), UnitySingleton<DataManager>.Instance.GetString(pInfo.NameIndex));
                }
            }
        }
        // For example, level 3 of a 5-level talent gives "3/5".
        string strLv = myHaveLv + "/" + mts.maxLevel;
        sprIcon.color = myHaveLv != 0 ? Color.white : Color.grey;
        // The connector arrow uses its lit variant only once the talent has at least one level.
        SetSprInfo(mts.sprLType, mts.sprLPos, mts.sprLScale, mts.sprLRZ, mts.bSprFlip == 1, myHaveLv > 0);
        labLv.text = ShowNoAffectTip ? (strLv + UnitySingleton<DataManager>.Instance.GetString(502320)) : strLv;
        gameObject.SetActive(true);
    }

    private void SetSprInfo(int sprType,string sPos,string sScale,int rotate,bool bFZ,bool isShowLight)
    {
        // Type 0 means no connector: the arrow is hidden, and its position, rotation and size are
        // left as they were.
        if(sprType==0)
        {
            sprJT.enabled = false;
            return;
        }
        string SpriteName = string.Empty;
        sprJT.enabled = true;

        switch(sprType)
        {
            case 1:
                SpriteName = isShowLight ? "arrow_zhi01" : "arrow_zhi02";
                break;
            case 2:
                SpriteName = isShowLight ? "arrow_zhuanjiao01" : "arrow_zhuanjiao02";
                break;
        }

        sprJT.spriteName = SpriteName;
        sprJT.flip = bFZ ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
        // sPos and sScale are expected as two integers joined by an underscore. For example,
        // "120_-40" places the arrow at (120, -40, 0) and "64_32" sizes it 64 by 32. A part that
        // fails to parse becomes 0, because TryParse outputs 0 on failure.
        string[] sPosArr = sPos.Split(new char[] { '_' });
        int j = 0;int k = 0;     
        int.TryParse(sPosArr[0], out k);
        int.TryParse(sPosArr[1], out j);
        sprJT.transform.localPosition = new Vector3(k, j);
        sprJT.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotate));

        string[] sScaleArr = sScale.Split(new char[] { '_' });
        int.TryParse(sScaleArr[0], out k);
        int.TryParse(sScaleArr[1], out j);
        sprJT.SetDimensions(k, j);
    }

    public void RefreshMe()
    {
        // TalentID is 0 before the first ShowByData and after Hide, so a refresh then does
        // nothing.
        if (TalentID > 0)
        {
            ShowByData(UnitySingleton<DataManager>.Instance.GetTalentSkillInfoByID(TalentID), proType);
        }
    }

    public void OnClick()
    {
        // The two checks are independent, so a locked node that also lacks the required property
        // shows two tips in a row.
        if (ShowNoAffectTip)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
        }
        if(ShowLockTip)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501428));
        }
    }


    public void Hide()
    {
        TalentID = 0;
        strErrorTip = string.Empty;
        ShowNoAffectTip = false;
        gameObject.SetActive(false);
    }
}
