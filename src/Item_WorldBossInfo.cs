/*
 * One boss entry in the boss list. SetData combines a boss record with the server's state for that
 * boss to decide the status label: a countdown to an end time or to a timed activity, string
 * 98705, the level for sanctuary bosses, or kill counts and country variables for channel bosses.
 * Once a countdown starts, FixedUpdate ticks it down once a second and at zero reloads the next
 * activity time or shows string 98705. A click stores the boss index in a static field of either
 * the union-boss or the world-boss window, chosen by boss type.
 */
using UnityEngine;

public class Item_WorldBossInfo : MonoBehaviour 
{

    /// <summary>
    /// Four country variables per map, one array for map 1002 and one for 1402, filled by other
    /// code and matched by name against a boss's SLScript.
    /// </summary>
    public static MSGS2C_COUNTRY_GETVAR[] countryInfoList1 = new MSGS2C_COUNTRY_GETVAR[4];
    public static MSGS2C_COUNTRY_GETVAR[] countryInfoList2 = new MSGS2C_COUNTRY_GETVAR[4];

    /// <summary>
    /// Counts shown for channel bosses on maps 1002 and 1402. A value of 0 or less leaves the label
    /// empty and shows the dead sprite.
    /// </summary>
    public static int SYKS_RANBoss1 = -1;
    public static int SYKS_RANBoss2 = -1;

    UISprite sprIcon;
    UISprite sprDeath;
    UILabel labLv;
    UILabel labName;
    UILabel labState;

    GameObject objCare;
    GameObject objCheck;

    GameObject objMainObj;
    int CurBossID;

    int activeID;

    bool bInit = false;

    int CurBossType;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objMainObj = transform.FindChild("MainObj").gameObject;
        sprIcon = objMainObj.transform.FindChild("SprIcon").GetComponent<UISprite>();
        labLv = objMainObj.transform.FindChild("LabLv").GetComponent<UILabel>();
        labName = objMainObj.transform.FindChild("LabName").GetComponent<UILabel>();
        labState = objMainObj.transform.FindChild("LabState").GetComponent<UILabel>();
        sprDeath = objMainObj.transform.FindChild("ObjDeath").GetComponent<UISprite>();
        objCare = objMainObj.transform.FindChild("ObjIsCare").gameObject;
        objCheck = objMainObj.transform.FindChild("ObjCheck").gameObject;
        // The level label resizes to fit its text, so its printed width can place the name label
        // beside it.
        labLv.overflowMethod = UILabel.Overflow.ResizeFreely;
        labLv.transform.localPosition = new Vector3(-65, 28, 0);
    }

    public void SetData(MyBossInfo mbi, int cID)
    {
        InitComponent();
        // MainObj is switched on before the null check, and Hide switches it off again for a null
        // record.
        objMainObj.SetActive(true);

        if (mbi == null)
        {
            Hide();
            return;
        }
        CurBossID = mbi.Index;
        CurBossType = mbi.BossType;

        activeID = mbi.SpecialTimeActiveID;
        sprIcon.spriteName = mbi.BossIconName;
        sprDeath.spriteName = mbi.BossIconName;
        // For a non-zero BMineOrElite the name goes into the level label and the name label is
        // emptied. Otherwise the level label reads "LV." plus the level.
        labLv.text = mbi.BMineOrElite != 0 ? UnitySingleton<DataManager>.Instance.GetString(mbi.NameIndex) : "LV." + mbi.BossLv;
        labName.text = mbi.BMineOrElite != 0 ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(mbi.NameIndex);

        // The name starts 3 units right of the level label's x, plus its printed width: a level
        // text 40 wide puts the name at x = -22.
        labName.transform.localPosition = new Vector3(-62 + (int)labLv.printedSize.x, 28);
        BossServerInfo bsInfo = UnitySingleton<ActiveManager>.Instance.GetBossServerData((uint)mbi.Index);

        objCare.SetActive(bsInfo.bIsinterest == 1);
        // Bosses tied to a timed activity never show the dead sprite. The label counts down to the
        // activity's next time when that is positive, and shows string 98705 otherwise.
        if (mbi.SpecialTimeActiveID != 0)
        {
            sprDeath.gameObject.SetActive(false);
            int curActiveNextTime = UnitySingleton<ActiveManager>.Instance.GetActiveNextTimeByDay(mbi.SpecialTimeActiveID);
            if (curActiveNextTime > 0)
            {
                bTimeGo = true;
                RefreshTime = Mathf.Abs(curActiveNextTime);
                labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                bTimeGo = false;
            }
        }
        else if (bsInfo.endtime == 0 || Global.ServerTimeForSecond >= bsInfo.endtime)
        {
            // No activity and an end time of 0 or already reached: string 98705, no dead sprite
            // and no countdown.
            labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
            sprDeath.gameObject.SetActive(false);
            bTimeGo = false;
        }
        else
        {
            bTimeGo = true;
            sprDeath.gameObject.SetActive(true);
            // Remaining seconds: an end time of 1000 at server time 940 gives 60.
            RefreshTime = (int)(bsInfo.endtime - Global.ServerTimeForSecond);
            labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
        }

        // Sanctuary bosses replace any countdown with their level. The level is red when the
        // player's level is below BossEnterLv, and the timer stops.
        if (mbi.BossType == (int)BossType.Sanctury)//庇护圣殿
        {
            labState.text = "LV." + mbi.BossLv;
            labState.color = mbi.BossEnterLv <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel ? Color.white : Color.red;
            bTimeGo = false;
        }
        // The colour is reset to white because an earlier sanctuary boss shown in this reused
        // entry may have turned it red.
        if (mbi.BossType == (int)BossType.Channel) //伊甸的试炼
        {
            labState.color = Color.white;
            #region 伊甸的试炼服务器框架提供数据
            if (mbi.BMineOrElite == 6)
            {
                //王国副本大概写法  分server处理
                if (mbi.MapID == 1002)
                {
                    // The formatted count shows only when the boss has a script name and the
                    // static count for its map is positive.
                    if (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_RANBoss1 > 0)
                    {
                        labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900290), SYKS_RANBoss1);
                        sprDeath.gameObject.SetActive(false);

                    }
                    else
                    {
                        labState.text = string.Empty;
                        sprDeath.gameObject.SetActive(true);
                    }
                }

                //帝国副本大概写法  分server处理
                if (mbi.MapID == 1402)
                {
                    if (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_RANBoss2 > 0)
                    {
                        labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900290), SYKS_RANBoss2);
                        sprDeath.gameObject.SetActive(false);
                    }
                    else
                    {
                        labState.text = string.Empty;
                        sprDeath.gameObject.SetActive(true);
                    }
                }
            }
            #endregion

            // Other non-zero kinds clear the status text. Kind 0 defaults to string 900293 with
            // the dead sprite, then switches to string 98705 without it when a country variable
            // named like its SLScript is positive.
            if (mbi.BMineOrElite > 0 && mbi.BMineOrElite != 6)
            {
                labState.text = string.Empty;
            }
            else if (mbi.BMineOrElite == 0)
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(900293);
                sprDeath.gameObject.SetActive(true);

                if (mbi.MapID == 1002 && countryInfoList1 != null)
                {
                    // All four slots are scanned, and a later matching slot with value 0 does not
                    // undo an earlier positive match.
                    for (int i = 0; i < 4; i++)
                    {
                        if (countryInfoList1[i].szVarName == mbi.SLScript)
                        {
                            if (countryInfoList1[i].nValue > 0)
                            {
                                labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                                sprDeath.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                if (mbi.MapID == 1402 && countryInfoList2 != null)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (countryInfoList2[i].szVarName == mbi.SLScript)
                        {
                            if (countryInfoList2[i].nValue > 0)
                            {
                                labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                                sprDeath.gameObject.SetActive(false);

                            }
                        }
                    }
                }
            }
        }
        // The check mark is refreshed last, after CurBossID holds the new index.
        CheckMe(cID);
    }

    bool bTimeGo = false;
    int RefreshTime;
    float useTime = 1;
    void FixedUpdate()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        if (bTimeGo)
        {
            // Inside FixedUpdate, Time.deltaTime equals the fixed step, so useTime runs out after
            // about one second of fixed updates.
            useTime -= Time.deltaTime;
            // The small tolerance absorbs float error. Each time it is crossed, useTime reloads to
            // one second and RefreshTime drops by one.
            if (useTime <= 0.0001f)
            {
                useTime = 1;
                RefreshTime--;
                labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
                if (RefreshTime <= 0)
                {
                    // At zero, a boss linked to an activity reloads the next activity time if
                    // there is one. A plain boss stops the timer, hides the dead sprite and shows
                    // string 98705.
                    if (activeID != 0)
                    {
                        int ctime = UnitySingleton<ActiveManager>.Instance.GetActiveNextTimeByDay(activeID);
                        if (ctime > 0)
                        {
                            RefreshTime = Mathf.Abs(ctime);
                            labState.text =  MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
                        }
                        else
                        {
                            labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                            bTimeGo = false;
                        }
                    }
                    else
                    {
                        bTimeGo = false;
                        sprDeath.gameObject.SetActive(false);
                        labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                    }
                }
            }
        }
    }

    public void CheckMe(int cID)
    {
        objCheck.SetActive(CurBossID == cID);
    }

    /// <summary>
    /// Setting CurBossID to zero makes RefreshMe skip this entry and OnClick ignore it.
    /// </summary>
    public void Hide()
    {
        CurBossID = 0;
        CurBossType = 0;
        InitComponent();
        objMainObj.SetActive(false);
    }

    /// <summary>
    /// Reads the boss record again by the stored index and reruns SetData, so the label and timer
    /// restart from current server data.
    /// </summary>
    public void RefreshMe(int cID)
    {
        if (CurBossID != 0)
        {
            SetData(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(CurBossID), cID);
        }
    }

    void OnClick()
    {
        if (CurBossID > 0)
        {

            // Union bosses go to UIKFBoss, and every other type goes to UIWorldBoss.
            if (CurBossType == (int)BossType.UnionBoss)
            {
                UIKFBoss.WantShowBossID = CurBossID;
            }
            else
            {
                UIWorldBoss.WantShowBossID = CurBossID;
            }
        }
    }
}
