/*
 * Shows the live score and kill rankings in a window that slides between two positions. SetData
 * fills each pair of labels from one TradeManager call, which returns the left text and writes the
 * right text to an out parameter. Other code sets the static refreshUI flag, and the next
 * FixedUpdate rebuilds the labels. MoveUI toggles the panel between expanded and collapsed, and
 * flips the arrow sprite to match.
 */
using UnityEngine;

/// <summary>
/// 押镖对抗实时排行
/// </summary>
public class UITradeWarRank : UIWindow 
{
    public static bool      refreshUI;          // 刷新界面

    private UILabel         labJS_L;            // 击杀排行左侧标题
    private UILabel         labJS_R;            // 击杀排行右侧内容
    private UILabel         labJF_L;            // 积分排行左侧标题
    private UILabel         labJF_R;            // 积分排行右侧内容
    private UISprite        sprMove;            // 操作箭头
    private TweenPosition   tp;                 // 移动控制
    private bool            IsOutUI; 		    // 展开
    private bool bInit;

	void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labJF_L = transform.FindChild("LabJFR_L").GetComponent<UILabel>();
        labJF_R = transform.FindChild("LabJFR_R").GetComponent<UILabel>();
        labJS_L = transform.FindChild("LabJS_L").GetComponent<UILabel>();
        labJS_R = transform.FindChild("LabJS_R").GetComponent<UILabel>();
        sprMove = transform.FindChild("BtnMove").GetComponent<UISprite>();
        tp = GetComponent<TweenPosition>();
    }

    public override void Show()
    {
        base.Show();
        SetData();
    }

    void SetData()
    {
        InitComponent();
        string strInfo = string.Empty;
        // strInfo is reused for both calls, so each right label has to be assigned before the next
        // call overwrites it.
        labJF_L.text = UnitySingleton<TradeManager>.Instance.GetTradeWarScoreRankStr(out strInfo);
        labJF_R.text = strInfo;
        labJS_L.text = UnitySingleton<TradeManager>.Instance.GetTradeWarKillStr(out strInfo);
        labJS_R.text = strInfo;
    }

    void FixedUpdate()
    {
        if(refreshUI)
        {
            refreshUI = false;
            SetData();
        }
    }

    /// <summary>
    /// Uses tp and sprMove, which are assigned only in InitComponent, so Show must have run first.
    /// The tween starts at the current position, so toggling in the middle of a move does not jump.
    /// The panel moves between y 146 and y 0, with x fixed at -156.
    /// </summary>
    public void MoveUI()
    {
        tp.from = transform.localPosition;
        if (!IsOutUI)
        {
            tp.to = new Vector3(-156f, 146f, 0);
            sprMove.flip = UIBasicSprite.Flip.Vertically;
            IsOutUI = true;
        }
        else
        {
            tp.to = new Vector3(-156f, 0f, 0f);
            sprMove.flip = UIBasicSprite.Flip.Nothing;
            IsOutUI = false;
        }
        tp.ResetToBeginning();
        tp.Play();

    }
}
