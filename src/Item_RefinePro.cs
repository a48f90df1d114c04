/*
 * Shows one refine property row. InitComponent caches the child widgets and the slot position.
 * SetData then fills the label with a quality-coloured value and its min-max range, scores the
 * property, and shows either the lock toggle or the unlock button. The user lock state is kept in
 * NowIsLockPurple across SetData calls, so the owning panel can read it through isLockPurple and
 * RedIsNotLock and reset it through ClearLock.
 */
using System.Text;
using UnityEngine;

public class Item_RefinePro : MonoBehaviour
{
    private UILabel labProInfo;
    private GameObject objLockProperty;
    private GameObject objLockItem;
    private GameObject objUnLock;
    /// <summary>
    /// Guards InitComponent so it runs once; it must run before SetData, which uses the cached
    /// widgets.
    /// </summary>
    private bool bInit = false;
    private bool NowIsLockPurple = false;
    private int myLockPos;

    private int myProID = 0;
    private bool isQualitySix = false;
    private uint myEquipID;

    public int MyScroe = 0;//评分值
    public void InitComponent(int pos,OnMessageEvent ome)
    {
        if (bInit)
            return;
        bInit = true;
        labProInfo = transform.FindChild("Lab_CurValue").GetComponent<UILabel>();
        objLockItem = transform.FindChild("Lock").gameObject;
        objLockProperty = objLockItem.transform.FindChild("Checkmark").gameObject;
        objUnLock = transform.FindChild("Btn_UnLock").gameObject;
        myLockPos = pos;
    }
    public void SetData(uint eID, bool bLock, int proType, int proV,bool NeedShowLockItem)
    {
        objLockItem.SetActive(!bLock);
        // A row the user has already locked keeps its lock visible even when the caller asks to
        // hide locks.
        if (NeedShowLockItem==false && NowIsLockPurple == false)//如果要隐藏当前没有解锁的锁，需要针对已经选择过
            objLockItem.SetActive(false);
        objUnLock.SetActive(bLock);
        // Reset first, so an unknown property, which returns early, leaves a score of 0 and no
        // property ID.
        MyScroe = 0;
        myProID = 0;
        myEquipID = eID;
        isQualitySix = false;
        if (proType>0)
        {
            RecastProperty proInfo = DataManager.Instance.GetRecastPropertyInfo(proType);
            if(proInfo==null)
            {
                Debug.LogError("出现未知的洗炼属性 "+proType);
                return;
            }
            //1.装备评分属性：装备评分 = [百分比值（将该属性取值与属性最大值对比所得百分比的值）] *[属性评分值]；
            //(装备类型策划中定配置)，装备评分 = sum（各属性的评分值）；
	        //百分比值 = [属性实际取值（道具表里配置的随机范围的实际取值）][除以][属性最大值（配置表里读取该属性的最大值，即上表的区间最大值）]。
            int percent = (int)((proV * 10000f) / proInfo.MaxValue);
            int quality = DataManager.Instance.GetRecastQuality(percent);
            isQualitySix = quality == 6;
            labProInfo.text = MyColor.SetColor(DataManager.Instance.GetAddtionProFomatString(proType, proV), (EMyColor)quality);
            myProID = proType;
            SetProString(proType, proInfo.MinValue, proInfo.MaxValue);
            // Integer division truncates, so Scroe 80 with percent 2500 gives 80*2500/10000 = 20.
            MyScroe = (proInfo.Scroe * percent) / 10000;
        }
        else
        {
            objLockItem.SetActive(false);
            labProInfo.text = bLock ? string.Format(DataManager.Instance.GetString(501907), myLockPos) : DataManager.Instance.GetString(501906);
            objLockProperty.SetActive(false);
        }
    }
    /// <summary>
    /// 设置属性信息
    /// </summary>
    private void SetProString(int addType, int Min, int Max)
    {
        AddtionCInfo info = DataManager.Instance.GetAddtionInfo(addType);
        if (info != null)
        {
            if (info.isFloatData == 1)//小数
            {
                // The 0.00001 offset keeps float truncation from dropping a hundredth, so Min 150
                // with scale 0.01 yields 150 (shown as 1.5) and not 149.
                int newmin = (int)(100f * (Min * info.GetValueScale + 0.00001f));
                int newmax = (int)(100f * (Max * info.GetValueScale + 0.00001f));
                if (info.ShowPercent == 1)
                    labProInfo.text += "(" + newmin / 100f + "%-" + newmax / 100f + "%)";
                else
                    labProInfo.text += "(" + newmin / 100f + "-" + newmax / 100f + ")";
            }
            else if (info.ShowPercent == 1)
            {
                labProInfo.text += "(" + Min + "%-" + Max + "%)";
            }
            else
            {
                labProInfo.text += "(" + Min + "-" + Max + ")";
            }
        }
    }
    /// <summary>
    /// 设置是否锁定
    /// </summary>
    public void SetLock()
    {
        NowIsLockPurple = !NowIsLockPurple;
        objLockProperty.SetActive(NowIsLockPurple);
        // Publishes this row's property ID whether the toggle locked or unlocked it, so only the
        // last toggled row is recorded.
        UIRefine.wantChangeLockPro = (uint)myProID;
    }
    /// <summary>
    /// 是否没有被锁住
    /// </summary>
    public bool RedIsNotLock()
    {
        // True only for a quality 6 property that the user has not locked.
        return isQualitySix && NowIsLockPurple == false;
    }
    public void SetLockShow(bool bshow)
    {
        //如果已经是用户选择锁定的，则锁必须显示
        if (NowIsLockPurple)
        {
            objLockItem.SetActive(true);
        }
        else
            objLockItem.SetActive(bshow && myProID > 0);
    }
    /// <summary>
    /// 是否是紫色锁打开
    /// </summary>
    public bool isLockPurple()
    {
        return NowIsLockPurple;
    }
    /// <summary>
    /// 清除锁的紫色状态
    /// </summary>
    public void ClearLock()
    {
        NowIsLockPurple = false;
        objLockProperty.SetActive(false);
    }
}
