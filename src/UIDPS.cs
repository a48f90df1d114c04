/*
 * Measures and shows damage per second for a session. Other code sets the static info and raises
 * bRefresh, and FixedUpdate then calls UpdateDPS. UpdateDPS adds the hit to the running total,
 * merges it into a per-skill record, sorts the records by damage and redraws the detail list if it
 * is open. While a session runs and damage exists, FixedUpdate also accumulates elapsed time and
 * redraws the rate about once a second. Buttons start, stop and reset sessions, open and close the
 * detail panel, and close the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDPS : UIWindow
{
    private bool bInit = false;
    private UILabel labDPS;         //dps显示
    private GameObject labDetail;   //重复利用的技能列表
    private GameObject uiDetail;    //技能列表界面
    private UIGrid grid;            //列表子项

    /// <summary>
    /// These are public static so that other code can set them. bRefresh is consumed and cleared in
    /// the next FixedUpdate.
    /// </summary>
    static public bool bOpen = false;
    static public bool bStart = false;
    static public bool bRefresh = false;    //是否刷新界面
    static public MSGS2C_SKILLHURTRESULT info;  //伤害结果

    private float useTime;          //挨打时间
    private float allDPS;           //一共的dps
    /// <summary>
    /// Countdown in seconds until the next redraw of the rate. It is set back to 1 after each
    /// redraw and by Reset.
    /// </summary>
    private float updatetime = 1.0f;//更新频率

    private List<GameObject> listDetail = new List<GameObject>();       //重复利用的技能列表
    private List<DPSInfo> listSkill = new List<DPSInfo>();              //调用的技能
    private Dictionary<int, DPSInfo> dic = new Dictionary<int, DPSInfo>(); 

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        labDPS = transform.FindChild("Lab_DPS").GetComponent<UILabel>();
        labDetail = transform.FindChild("UIDetail/lab_Panel/Lab_Detail").gameObject;
        grid = transform.FindChild("UIDetail/lab_Panel/Grid").GetComponent<UIGrid>();
        uiDetail = transform.FindChild("UIDetail").gameObject;
    }
    /// <summary>
    /// Each opening starts from zeroed totals with the detail panel hidden and the session stopped,
    /// so Btn_Start is needed before any hits are counted.
    /// </summary>
    public override void Show()
    {
        Init();
        Reset();
        uiDetail.SetActive(false);
        bStart = false;

        base.Show();
    }

    /// <summary>
    /// 刷新Dps
    /// </summary>
    public void UpdateDPS()
    {
        Init();

        if (bStart == false || info == null)
            return;

        allDPS += info.nHpHurt;

        // Before any time has elapsed, the raw total is shown instead of dividing by zero. For
        // example, a first hit of 500 shows 500; after 2.0 s with a total of 1200, the label shows
        // 600.
        if(useTime == 0)
        {
            labDPS.text = ((int)allDPS).ToString();
        }
        else
        {
            labDPS.text = ((int)(allDPS / useTime)).ToString();
        }
        //计算技能list
        bool skillFound = false;
        for(int i=0;i<listSkill.Count;i++)
        {
            if( listSkill[i].skillID == info.nSkillID)
            {
                listSkill[i].nHpHurt += info.nHpHurt;
                listSkill[i].useNum += 1;
                listSkill[i].CtNum += info.ucCt;
                listSkill[i].DodgeNum += info.ucDodge;
                skillFound = true;
            }
        }
        if(!skillFound)
        {
            DPSInfo info2 = new DPSInfo();
            info2.skillID = info.nSkillID;
            info2.useNum = 1;
            info2.nHpHurt = info.nHpHurt;
            info2.CtNum = info.ucCt;
            info2.DodgeNum = info.ucDodge;
            listSkill.Add(info2);
        }
        // Orders the records by total damage, highest first, so the detail list puts the
        // heaviest-hitting skill at the top.
        listSkill.Sort(new System.Comparison<DPSInfo>(Compare));
        UpdateDetail();
    }

    /// <summary>
    /// 比较方法
    /// </summary>
    private int Compare(DPSInfo a,DPSInfo b)
    {
        if (a.nHpHurt > b.nHpHurt)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// 刷新详情
    /// </summary>
    private void UpdateDetail()
    {
        // Does nothing while the panel is hidden. The "bg" click calls this again after showing
        // the panel, so the list catches up then.
        if (uiDetail.activeSelf == false)
            return;
        
        //先初始化
        for(int i=0;i<listDetail.Count;i++)
        {
            listDetail[i].GetComponent<UILabel>().text = string.Empty;
        }

        for (int i = 0; i < listSkill.Count; i++)
        {
            // A clone of the template label is made only when the list outgrows the pool. Each new
            // row sits 80 units lower than the one before, so the fourth row (i = 3) lands at y =
            // -240.
            if(i>=listDetail.Count)
            {
                GameObject go = GameObject.Instantiate(labDetail);

                go.transform.parent = grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, -80 * i, 0);
                go.SetActive(true);

                listDetail.Add(go);
                go.name = "Detail" + i;
            }
            listDetail[i].name = "Detail"+i;
            string str = string.Empty;
            if(UnitySingleton<DataManager>.Instance.GetSkillByID(listSkill[i].skillID) != null)
            {
                str = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetSkillByID(listSkill[i].skillID).SkillName) + ":";
            }

            str += UnitySingleton<DataManager>.Instance.GetString(150840) + listSkill[i].nHpHurt + "\n";     //伤害
            str += UnitySingleton<DataManager>.Instance.GetString(150837) + listSkill[i].useNum + " ";       //使用
            str += UnitySingleton<DataManager>.Instance.GetString(150838) + listSkill[i].DodgeNum + " ";     //闪避
            str += UnitySingleton<DataManager>.Instance.GetString(150839) + listSkill[i].CtNum + " ";        //暴击

            listDetail[i].GetComponent<UILabel>().text = str;
        }

        grid.repositionNow = true;          //立即重新排序
    }   

    public void _OnClick(string name)
    {
        switch(name)
        {
            case "bg":
                uiDetail.SetActive(true);
                UpdateDetail();
                break;
            case "Collider2":
                uiDetail.SetActive(false);
                break;
            case "Btn_Start":
                Reset();
                bStart = true;
                break;
            case "Btn_End":
                bStart = false;
                break;
            case "Btn_Reset":
                Reset();
                break;
            case "Btn_Close":
                bOpen = false;
                base.Hide();
                break;
        }
    }

    private void Reset()
    {
        // Clears the pending hit, the per-skill records, the elapsed time, the total and the
        // countdown. Pooled detail labels are kept for reuse.
        info = null;
        listSkill.Clear();
        useTime = 0;
        allDPS = 0;
        updatetime = 1f;
        labDPS.text = "0";
    }

    void FixedUpdate()
    {
        // Time advances only once damage exists, so the rate is measured from the first hit rather
        // than from Btn_Start.
        if (bStart && allDPS > 0)
        {
            useTime += Time.deltaTime;
            updatetime -= Time.deltaTime;

            if (updatetime < 0.01f)
            {
                labDPS.text = ((int)(allDPS / useTime)).ToString();
                updatetime = 1.0f;
            }
        }

        if(bRefresh)
        {
            UpdateDPS();
            bRefresh = false;
        }
    }
}

/// <summary>
/// 技能列表
/// </summary>
public class DPSInfo
{
    public int skillID;
    public int useNum;
    public int DodgeNum;
    public int CtNum;
    public ulong nHpHurt;
}
