/*
 * Shows the tooltip panel for one goods item, built from top, middle and bottom sections over a
 * background sprite, and resizes it a few frames after its content changes. SetData stores the
 * static record and the optional runtime record, finds the child sections once through
 * InitComponent, then calls the HideAll and SetAllData overrides and arms a frame countdown.
 * Update counts frames until the countdown passes __upframe, then calls SetSize, which by default
 * runs SetPos. SetPos clamps the summed section heights to 420..680, sizes the background, offsets
 * the sections and tells the owning UIGoodsTips to reposition. Subclasses must assign labName,
 * itemGood and labLimit in InitComponent, because SetAllData uses them.
 */
using UnityEngine;

public class UIGoodsTipBase : MonoBehaviour
{
    private const float DefaultSize = 290f; //默认大小
    /// <summary>
    /// MaxSize and MinSize clamp the total tip height in SetPos; 185 + 150 + 85 default section
    /// heights add up to exactly MinSize.
    /// </summary>
    protected const int MaxSize = 680;             //显示最大高度
    private const int MinSize = 420;               //显示最小高度
    private const int defalut_width = 412;       //defalut width

    /// <summary>
    /// SetMidSize caps the middle section at max_mid.
    /// </summary>
    protected const int max_mid = 410;             //Mid最大size
    protected const int min_mid = 150;             //Mid最小size

    /// <summary>
    /// SetPos compares the dynamic sizes with these defaults to work out how far each section must
    /// move.
    /// </summary>
    protected const int default_top_size = 185;      //top默认高度
    protected const int default_mid_size = 150;      //mid默认高度
    protected const int default_bottom_size = 85;    //bottom默认高度

    protected int top_size = 185;     //top动态高度
    protected int mid_size = 150;     //mid动态高度
    protected int bottom_size = 85;   //bottom动态高度


    private bool SetBtnPos = false;   //需要设置任务栏按钮位置？

    protected UIGoodsTips uigtips = null;

    protected UISprite uiBG = null;                   //背景
    protected Transform tranTop;                      //顶层
    protected Transform tranMid;                      //中间层
    protected Transform tranBottom;                   //底部
    
    protected GoodsData gd = null;                    //静态数据（Goods 表）
    protected Goods gs = null;                        //运行时数据

    protected Item_Good itemGood = null;              //图标
    protected UILabel labLimit = null;                //时装类时限
    protected UILabel labName = null;                 //类型，部位，品质
    protected UISprite sprProcess = null;             //滚动条

    private bool binit = false;
    /// <summary>
    /// Number of frames Update lets pass before SetSize runs; SetData uses 3 when button positions
    /// are also set and 2 otherwise.
    /// </summary>
    private int __upframe = 2;

    protected bool isRealGood = false;                //是否是实际物品（商城物品没有实际物品）


    private int mySize = 0;            //动态size
    private bool up_size = false;      //开启size计算？
    private int up_size_frame = 0;     //process渲染一帧后再计算size
                                       //(所有动作请在以下几个重载函数内完成)

    internal void Init(UIGoodsTips uIGoodsTips)
    {
        uigtips = uIGoodsTips;
    }

    protected virtual void InitComponent()
    {
        // Hide and SetData both call this, so the flag keeps the child lookups to a single pass.
        if (binit)
        {
            return;
        }
        binit = true;
        tranTop = transform.FindChild("Item_TipTop");
        tranMid = transform.FindChild("Item_TipMid");
        tranBottom = transform.FindChild("Item_TipBottom");
        uiBG = transform.FindChild("Frame/bg").GetComponent<UISprite>();
    }

    #region   模块设置接口
    public virtual void Hide()
    {
        InitComponent();
        isRealGood = false;
        gameObject.SetActive(false);
    }

    public void SetData(GoodsData _gd, Goods _gs, bool setBtn = true)
    {
        gd = _gd;
        gs = _gs;
        InitComponent();

        // With no static record the method stops after storing the inputs, so no content is set,
        // no resize is armed and the object's active state is left as it was.
        if (gd == null)
        {
            return;
        }
        __upframe = !setBtn ? 2 : 3;

        isRealGood = (gs != null);

        HideAll();

        SetBtnPos = setBtn;

        // HideAll runs before SetAllData so subclasses can reset optional widgets before filling
        // them, and SetBtnPos is stored before the resize that reads it.
        SetData();

        gameObject.SetActive(true);
    }

    //神炉指引 设置数据
    public void SetMoling()
    {
        // Arms a resize with button positioning but does not call SetAllData or reset
        // up_size_frame, so the current content is only laid out again.
        __upframe = 3;

        SetBtnPos = true;

        up_size = true;        
    }

    # endregion

    //训练所幸运服饰
    public void SetYsFuShi()
    {
        __upframe = 2;
        SetBtnPos = true;
        up_size = true;
    }

    //设置界面显示
    private void SetData()
    {
        SetAllData();

        //计算 
        up_size_frame = 0;
        up_size = true;
    }

    //获取物品Icon图片名
    public string GetItemGoodIconName()
    {
        return itemGood.GetSprIconName();
    }

    protected virtual void HideAll()
    {
    }
    protected virtual void SetAllData()
    {
        labName.text = gd.GetName(true);
        if (gs != null)
        {
            itemGood.SetData(gs, 0, false);
        }
        else
        {
            itemGood.SetData(gd, 0, false);
        }
        SetLimitTime();
    }

    //设置时间限制
    private void SetLimitTime()
    {
        labLimit.enabled = false;
        Goods goods = null;
        //和成
        if (gs == null &&
            UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIHeCheng) &&
            UIHeCheng.SubType == 403 &&
            gd != null)
        {
            goods = UnitySingleton<DataManager>.Instance.CheckGoodsTime_HC(UIHeCheng.SubType, gd.GoodIndex);
        }

        //有限期时装
        if (gs != null || goods != null)
        {
            uint timeLimit = 0;

            if (gs != null)
            {
                // A runtime timeout is treated as an absolute server time in seconds, so the
                // remaining time is the timeout minus the current server time.
                timeLimit = (uint)gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            }
            else if (goods != null)
            {
                timeLimit = (uint)goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            }
 
            labLimit.enabled = timeLimit != 0;
            if (timeLimit > 0)
            {
                int tempTime = (int)(timeLimit - Global.ServerTimeForSecond);

                // A timeout at or before the current server time shows the expired string 500039
                // instead of a countdown.
                if (tempTime <= 0)
                {
                    labLimit.text = UnitySingleton<DataManager>.Instance.GetString(500039);
                }
                else
                {
                    labLimit.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500040), Helper.GetFashionTimeShow(tempTime));
                }
            }
        }
        else if (gd != null)
        {
            // For a static record the timeout value is passed directly to the time formatter as a
            // duration, with no server-time subtraction.
            uint timeLimit = (uint)gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            labLimit.enabled = timeLimit != 0;
            if (timeLimit > 0)
            {
                labLimit.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500040), Helper.GetFashionTimeShow((int)timeLimit));
            }
        }

        goods = null;
    }

    public int ItemSize
    {
        get { return mySize; }
    }

    //设置顶部长
    protected void SetTopSize(int size)
    {
        top_size = size;
    }

    protected void SetMidSize(int size)
    {
        // Adds 10 of padding, then caps the result; for example 405 becomes 415 and is capped to
        // 410.
        mid_size = size + 10;
        if (mid_size > max_mid)
        {
            mid_size = max_mid;
        }
    }
    //设置底部长
    protected void SetBottomSize(int size)
    {
        bottom_size = size;
    }

    //设置位置
    protected void SetPos()
    {
        mySize = 0;
        // Example: 185 + 410 + 85 = 680 reaches MaxSize exactly, while 185 + 150 + 85 = 420 stays
        // at MinSize.
        mySize = mid_size + top_size + bottom_size;
        if (mySize > MaxSize)
        {
            mySize = MaxSize;
        }
        else
            if (mySize < MinSize)
            {
                mySize = MinSize;
            }

        uiBG.SetDimensions(defalut_width, mySize);
        // Half of the height above MinSize; for a height of 520, fixtop is 50, so the top section
        // moves up 50 and the bottom section down 50.
        int fixtop = (mySize - MinSize) / 2;   //底边偏移
        tranTop.localPosition = new Vector3(0, fixtop);
        // A taller top section pushes the middle section down by its extra height.
        tranMid.localPosition = new Vector3(0, fixtop - top_size + default_top_size);

        if (mid_size > default_mid_size)
        {
            // When the middle section has grown, the bottom section is also shifted by the top
            // section's extra height, so it stays level with the middle content.
            tranBottom.localPosition = new Vector3(0, -fixtop - top_size + default_top_size); //确保与中间物品对齐
        }
        else
        {
            tranBottom.localPosition = new Vector3(0, -fixtop);
        }
        if (bottom_size > default_bottom_size)
        {
            // A taller bottom section is raised by its extra height over the default.
            tranBottom.localPosition += new Vector3(0, bottom_size - default_bottom_size);
        }

        if (uigtips != null)
        {
            uigtips.SetUIPos();
            if (SetBtnPos)
            {
                uigtips.SetBtnState(-fixtop);
            }
        }
    }

    private void SetTopPos()
    {
        tranTop.localPosition = new Vector3(0, (mySize - MinSize) / 2);
    }

    private void SetMidPos()
    {
        tranMid.localPosition = new Vector3(0, top_size);
    }

    private void SetBottomPos()
    {
        tranBottom.localPosition = new Vector3(0, mySize - top_size - bottom_size);
    }

    //检测tip大小
    private void Update()
    {
        if (up_size)
        {
            // With __upframe 2, the first two Updates only count and the third one resizes; with
            // 3, the resize happens on the fourth.
            if (++up_size_frame > __upframe)
            {
                up_size_frame = 0;
                up_size = false;
                SetSize();
            }
        }
    }

    //设置tip大小
    protected virtual void SetSize()
    {
        // Subclasses override this to measure their content and set the section sizes before
        // calling back to SetPos.
        SetPos();
    }
}
