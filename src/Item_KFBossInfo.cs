/*
 * Shows one boss entry with its icon, level and name, a followed marker, a selection check and a
 * state label counting down seconds. SetData stores the boss index, type and activity id, reads
 * the boss's server data and starts one of two countdowns: to the next window of a timed activity,
 * or to the boss's end time. FixedUpdate lowers RefreshTime once per accumulated second. When it
 * reaches zero, activity bosses query the schedule again, and other bosses stop counting.
 * RefreshMe reloads the boss by its stored index. A click writes that index into UIKFBoss or
 * UIWorldBoss, depending on the boss type.
 */
using UnityEngine;

public class Item_KFBossInfo : MonoBehaviour
{
    UISprite sprIcon;
    UISprite sprDeath;
    UILabel labLv;
    UILabel labName;
    UILabel labState;
    GameObject objCare;
    GameObject objCheck;
    int CurBossID;
    int activeID;
    bool bInit = false;
    int CurBossType = 0;

    /// <summary>
    /// Resolves the children once. The level label is set to resize freely and pinned at x -65
    /// because SetData places the name label from the level label's printed width.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = this.transform.FindChild("SprIcon").GetComponent<UISprite>();
        labLv = this.transform.FindChild("LabLv").GetComponent<UILabel>();
        labName = this.transform.FindChild("LabName").GetComponent<UILabel>();
        labState = this.transform.FindChild("LabState").GetComponent<UILabel>();
        sprDeath = this.transform.FindChild("ObjDeath").GetComponent<UISprite>();
        objCare = this.transform.FindChild("ObjIsCare").gameObject;
        objCheck = this.transform.FindChild("ObjCheck").gameObject;

        labLv.overflowMethod = UILabel.Overflow.ResizeFreely;
        labLv.transform.localPosition = new Vector3(-65, 28, 0);
    }


    bool bTimeGo = false;
    int RefreshTime = 0;
    public void SetData(MyBossInfo mbi,int cID)
    {
        InitComponent();
        this.gameObject.SetActive(true);
        if (mbi == null)
        {
            this.Hide();
            return;
        }
        CurBossID = mbi.Index;
        CurBossType = mbi.BossType;
        activeID = mbi.SpecialTimeActiveID;

        sprIcon.spriteName = mbi.BossIconName;
        sprDeath.spriteName = mbi.BossIconName;
        // When BMineOrElite is nonzero, the name string goes into the level label and the name
        // label is left empty.
        labLv.text = (mbi.BMineOrElite != 0) ? UnitySingleton<DataManager>.Instance.GetString(mbi.NameIndex) : ("LV." + mbi.BossLv);
        labName.text = (mbi.BMineOrElite != 0) ? string.Empty :UnitySingleton<DataManager>.Instance.GetString(mbi.NameIndex);
        // Places the name just after the level text; for example, a printed width of 40 puts it at
        // x -10.
        labName.transform.localPosition = new Vector3(-50 + (int)labLv.printedSize.x, 28);

        BossServerInfo bsi = UnitySingleton<ActiveManager>.Instance.GetBossServerData((uint)mbi.Index);
        

        // The followed marker is shown only when bIsinterest is 1.
        objCare.SetActive(bsi.bIsinterest == 1);

        // Bosses tied to a timed activity never show the death overlay; they count down to the
        // activity's next time instead.
        if (mbi.SpecialTimeActiveID != 0)
        {
            sprDeath.gameObject.SetActive(false);
            int nextTime = UnitySingleton<ActiveManager>.Instance.GetActiveNextTimeByDay(mbi.SpecialTimeActiveID);
            if (nextTime > 0)
            {
                bTimeGo = true;
                RefreshTime = Mathf.Abs(nextTime);
                labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                bTimeGo = false;
            }
            
        }
        else
        {
            // Otherwise a nonzero end time still in the future shows the death overlay with the
            // seconds left; for example, endtime 1000 at server time 940 gives 60.
            if (bsi.endtime != 0 && Global.ServerTimeForSecond < bsi.endtime)
            {
                bTimeGo = true;
                sprDeath.gameObject.SetActive(true);
                RefreshTime = (int)(bsi.endtime - Global.ServerTimeForSecond);
                labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(98705);
                sprDeath.gameObject.SetActive(false);
                bTimeGo = false;
            }
        }

        CheckMe(cID);

    }

    /// <summary>
    /// Accumulates frame time so that the countdown drops by one whole second at a time.
    /// </summary>
    float useTime = 1.0f;    

    void FixedUpdate()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;
            // Resets to a full second instead of carrying the overshoot over, then lowers the
            // count and redraws the label.
            if (useTime <= 0.0001f)
            {
                useTime = 1.0f;
                RefreshTime--;
                labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
                // At zero, an activity boss reloads its next time and keeps counting if that is
                // positive. Otherwise the countdown stops and the label shows the fixed string.
                if (RefreshTime <= 0)
                {
                    // 如果是活动时间到了，再次读取数据
                    if (activeID != 0)
                    {
                        int nextTime = UnitySingleton<ActiveManager>.Instance.GetActiveNextTimeByDay(activeID);
                        if (nextTime > 0)
                        {
                            RefreshTime = Mathf.Abs(nextTime);
                            labState.text = MySingleton<Helper>.Instance.SetLastTimeShow(RefreshTime);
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

    //检查我是谁
    public void CheckMe(int cID)
    {
        // The check mark shows only on the entry whose stored index equals cID.
        objCheck.SetActive(CurBossID == cID);
    }

    //隐藏
    public void Hide()
    {
        // Clearing the index makes RefreshMe and OnClick do nothing until SetData runs again.
        CurBossID = 0;
        CurBossType = 0;
        this.gameObject.SetActive(false);

    }

    public void RefreshMe(int cID)
    {
        if (CurBossID != 0)
            SetData(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(CurBossID),cID);
    }
    void OnClick()
    {
        // Only a stored positive index is passed on; type 6 goes to UIKFBoss, and every other type
        // goes to UIWorldBoss.
        if (CurBossID > 0)
        {
            if (CurBossType == 6)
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
