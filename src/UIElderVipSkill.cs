/*
 * The VIP special-skill panel. It shows the current and next attack bonus, the skill level and
 * experience progress, and shows either a state label or a VIP lock label. Show looks up the skill
 * by ID and picks the label by VIP level. ShowInfo reads the level and experience from the static
 * curMsg. Other code sets bRefreshUI, and FixedUpdate then redraws from curMsg using the skill
 * loaded by the last Show.
 */
using UnityEngine;

public class UIElderVipSkill : MonoBehaviour
{
    /// <summary>
    /// ShowInfo reads level and exp from here directly, so it must be assigned before Show or a
    /// refresh.
    /// </summary>
    public static MSGS2C_ELDER_DBY_LEVELEXPUPDATE curMsg;

    public static bool bRefreshUI = false;

    private bool bInit = false;

    private UILabel skillLv;
    private UILabel vipLock;
    private UILabel expBarNum;
    private UILabel curAtc;
    private UILabel nextAtc;
    private UISprite expBar;
    private UILabel skillState;
    private GameObject objNext;
    private int numID;
    private ulong tExp;
    private SpecialSkill specialSkill;
    private AddAtkInfo setInfo;

    private void InitComponnet()
    {
        if (bInit)
            return;
        bInit = true;

        skillLv = transform.FindChild("LabSkillLv").GetComponent<UILabel>();
        vipLock = transform.FindChild("LabVipLv").GetComponent<UILabel>();
        expBarNum = transform.FindChild("LabExpBar").GetComponent<UILabel>();
        skillState = transform.FindChild("LabState").GetComponent<UILabel>();
        expBar = transform.FindChild("SprExpBar").GetComponent<UISprite>();
        curAtc = transform.FindChild("LabCurAtc").GetComponent<UILabel>();
        objNext = transform.FindChild("objNext").gameObject;
        nextAtc = transform.FindChild("objNext/LabNextAtc").GetComponent<UILabel>();



    }

    /// <summary>
    /// 显示技能
    /// </summary>
    public void Show(int ID)
    {
        InitComponnet();

        specialSkill = UnitySingleton<DataManager>.Instance.GetSpecialSkillByID(ID);

        if (null == specialSkill)
        {
            return;
        }
        // VIP real level 4 and above shows the state label, and anything lower shows the lock
        // label. The panel is activated in both cases.
        if(MyVip.VipRealLV >= 4)
        {
            skillState.gameObject.SetActive(true);
            gameObject.SetActive(true);
            vipLock.gameObject.SetActive(false);
        }
        else
        {
            skillState.gameObject.SetActive(false);
            vipLock.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }
	    
        ShowInfo();
    }

    private void ShowInfo()
    {
        // The level is used directly as an index into addAtkInfo, so it must lie within
        // 0..Count-1.
        numID = curMsg.level;
        tExp = curMsg.exp;

        curAtc.text = "+" + specialSkill.addAtkInfo[numID].addAtkMin.ToString()+"-"+specialSkill.addAtkInfo[numID].addAtkMax.ToString();

        // At the last index there is no next bonus, and objNext is hidden below.
        if (numID == specialSkill.addAtkInfo.Count - 1)
        {
            nextAtc.text = string.Empty;
        }
        else
        {
            nextAtc.text = "+" + specialSkill.addAtkInfo[numID + 1].addAtkMin.ToString() + "-" + specialSkill.addAtkInfo[numID + 1].addAtkMax.ToString();
        }


        skillLv.text = UnitySingleton<DataManager>.Instance.GetString(900053, specialSkill.addAtkInfo[numID].vipSkillLv.ToString());
        expBarNum.text = tExp.ToString() + "/" + specialSkill.addAtkInfo[numID].needUpExp.ToString();

        // A needUpExp of 0 shows a full bar instead of dividing by zero. Otherwise, for example,
        // 150/300 fills 0.5.
        if (specialSkill.addAtkInfo[numID].needUpExp == 0)
        {
            expBar.fillAmount = 1.0f;
        }
        else
        {
            expBar.fillAmount = tExp * 1.0f / (specialSkill.addAtkInfo[numID].needUpExp * 1.0f);
        }

        objNext.SetActive(numID < specialSkill.addAtkInfo.Count - 1);
    }

    public void HideSelf()
    {
        gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (bRefreshUI)
        {
            bRefreshUI = false;
            ShowInfo();
        }
    }
	
}
