/*
 * Drives a two-column hour and minute picker built on endlessly wrapping scroll lists of five
 * recycled labels each. Show stores the starting hour and minute, builds the component references
 * once through InitComponent, and then InitWrapData resets the layout and triggers the first label
 * fill. Each time a label is recycled, its callback maps the label's realIndex to a value, updates
 * m_LeftValue or m_RightValue for the center row, re-sorts the labels by height and enlarges the
 * middle one. The momentum and stop handlers pull the value back to the column bounds and center
 * the matching label. ChangeClose passes the final hour, minute and type to the delegate given to
 * Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINotificationTime : MonoBehaviour {

	//item数量固定
	private const int MaxItemNum = 5;

	private UIPanel panelLeft = null;
	private UIPanel panelRight = null;

	private SpringPanel spL = null;
	private SpringPanel spR = null;

	private UIScrollView panelViewLeft;
	private UIMyWrapContent wrapLeft;
	private UIScrollView panelViewRight;
	private UIMyWrapContent wrapRight;

	//这种方法强制其居中，弃用．
	private UICenterOnChild centerLeft;
	private UICenterOnChild centerRight;

	//索引数值，供外部回调
	public int m_LeftValue = 0;
	public int m_RightValue = 0;

	//实现无限轮循的两边界
	static readonly int m_MinValue_Left = 0;
	static readonly int m_MinValue_Right = 0;

	//最早显示的数值索引，与现在的所显示的数值对比，确定滚动方向
	private int m_lastLeftShowIndex = 0;
	private int m_lastRightShowIndex = 0;
	
	//列表内的Label，需排序
	private List<UILabel> itemLeft = new List<UILabel>();
	private List<UILabel> itemRight = new List<UILabel>();

	private int leftMoveNum = 0;
	private int rightMoveNum = 0;

	//顶部item字体大小
	static readonly int m_FontNormalSize = 24;
	//中部对象字体大小
	static readonly int m_FontCenterSize = 35;
	//下标
	static readonly int m_CenterIndex = 2;

	//左边最大数值
	static readonly int m_MaxValue_Left = 23;
	//右边最大数值
	static readonly int m_MaxValue_Right = 59;

	/// <summary>
	/// Makes InitComponent run only once, although Show can be called many times.
	/// </summary>
	private bool bInit = false;
	//确保时间为正确数值后显示
	private bool bWrapInit = false;
	//解决UI的天坑
	void InitComponent()
	{
		if(bInit)
		{
			return;
		}
		bInit = true;
		// Expects children GridHour and GridMinite, each holding labels Item_H_1 to Item_H_5; a
		// missing child makes the GetComponent call throw.
		panelViewLeft = transform.FindChild("GridHour").GetComponent<UIScrollView>();
		panelLeft = panelViewLeft.GetComponent<UIPanel>();//被wrapcontent控制的panel；
		spL = panelViewLeft.GetComponent<SpringPanel>();
		wrapLeft = panelViewLeft.GetComponent<UIMyWrapContent>();
		wrapLeft.InitThis();
		wrapLeft.onInitializeItem = OnWrapLeftUpdateItem;
		centerLeft = panelViewLeft.GetComponent<UICenterOnChild>();

		panelViewRight = transform.FindChild("GridMinite").GetComponent<UIScrollView>();
		wrapRight = panelViewRight.GetComponent<UIMyWrapContent>();
		centerRight = panelViewRight.GetComponent<UICenterOnChild>();
		panelRight = panelViewRight.GetComponent<UIPanel>();
		spR = panelViewRight.GetComponent<SpringPanel>();
		wrapRight.InitThis();
		wrapRight.onInitializeItem = OnWrapRightUpdateItem;


		//循环得到设置在Grid内的UILabel，用于排序
		for ( int i = 0 ; i < MaxItemNum ; i++)
		{
			itemLeft.Add(panelViewLeft.transform.FindChild("Item_H_" + (i + 1)).GetComponent<UILabel>());
			itemRight.Add(panelViewRight.transform.FindChild("Item_H_" + (i + 1)).GetComponent<UILabel>());
		}
		// With the component disabled, centering is driven by the callbacks wired below: Recenter
		// when a drag ends, and the bound check on momentum and on stopping.
		centerLeft.enabled = false;
		//stopped是拖动item会调用的函数，可以强制使其居中
		//拖动最后会调用Recenter
		panelViewLeft.onDragFinished = centerLeft.Recenter;
		panelViewLeft.onMomentumMove = OnLeftPutCenterRight;
		panelViewLeft.onStoppedMoving = OnLeftPutCenterRight;
		wrapLeft.SortAlphabetically();
		panelViewLeft.UpdatePosition();

		centerRight.enabled = false;
		//stopped是拖动item会调用的函数，可以强制使其居中
		//拖动最后会调用Recenter
		panelViewRight.onDragFinished = centerRight.Recenter;
		panelViewRight.onMomentumMove = OnRightPutCenterRight;
		panelViewRight.onStoppedMoving = OnRightPutCenterRight;
		wrapRight.SortAlphabetically();
		panelViewRight.UpdatePosition();
	}


	private OnChangeNoticationTime myDisAction = null;
	private int myType = 0;
	public void Show(int H, int M, int mType, OnChangeNoticationTime cnt)
	{
		m_LeftValue = H;
		m_RightValue = M;
		myType = mType;
		myDisAction = cnt;
		// Cleared before initialization so item callbacks stay idle until InitWrapData has set the
		// new ranges.
		bWrapInit = false;
		InitComponent();
		InitWrapData(m_LeftValue, m_RightValue);
		this.gameObject.SetActive(true);
	}
	//初始化数据
	void InitWrapData(int LeftH, int RightM)
	{


		// Panels, clip offsets and label positions return to fixed start values and any running
		// spring is stopped, so the realIndex-to-value mapping starts from the same layout on
		// every Show.
		panelRight.transform.localPosition = new Vector3(75f, 88f );
		panelLeft.transform.localPosition = new Vector3(-90f, 88f );
		panelRight.clipOffset = Vector2.zero;
		panelLeft.clipOffset = Vector2.zero;
		spL.enabled = false;
		spR.enabled = false;


		for ( int index = 0 ; index < MaxItemNum ; index++)
		{
			itemLeft[index].transform.localPosition = new Vector3( 0f, -wrapLeft.itemSize * index); 
			itemRight[index].transform.localPosition = new Vector3( 0f, -wrapRight.itemSize * index); 
		}

		//小时先计算，不然索引在外边转不回来了．
		wrapLeft.minIndex = LeftH -  m_MaxValue_Left - 4;
		wrapLeft.maxIndex = LeftH;
		leftMoveNum = LeftH;


		//再计算分钟索引．
		wrapRight.minIndex = RightM -  m_MaxValue_Right - 4;
		wrapRight.maxIndex = RightM;
		rightMoveNum = RightM;

		panelViewLeft.UpdatePosition();
		panelViewRight.UpdatePosition();

		// Set only now so that the MyUpdate calls below are the first to fill labels.
		bWrapInit = true;
		wrapLeft.MyUpdate();
		wrapRight.MyUpdate();
	}
	//关闭界面
	public void CloseMe()
	{
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// Reports the values to the delegate given to Show, along with the type passed there; CloseMe
	/// hides without reporting.
	/// </summary>
	public void ChangeClose()
	{
		if(myDisAction != null)
			myDisAction(m_LeftValue, m_RightValue, myType);
		this.gameObject.SetActive(false);
	}
	//父类Item初始化调用，修改数值，及字体显示
	void OnWrapLeftUpdateItem(GameObject go, int index, int realIndex)
	{
		if(!bWrapInit)
		{
			return;
		}
		// Maps the recycled label's realIndex to an hour; values outside 0 to 23 show as blank
		// text.
		int leftValue = -realIndex - 2 + leftMoveNum;
		string iValue = string.Empty;

		if(leftValue >= m_MinValue_Left && leftValue <= m_MaxValue_Left)
		{
			iValue =  leftValue.ToString();
		}

		//回传的值必须小于等于实际显示中间值
		if(m_lastLeftShowIndex >= leftValue)
		{
			m_LeftValue = leftValue + 2;
		}
		else
		{
			m_LeftValue = leftValue - 2;
		}

		// Only the lower bound is clamped here; the upper bound of 23 is applied in
		// OnLeftPutCenterRight.
		m_LeftValue = m_LeftValue < m_MinValue_Left ? m_MinValue_Left : m_LeftValue;

		m_lastLeftShowIndex = leftValue;

		go.GetComponent<UILabel>().text = iValue;

		if(string.IsNullOrEmpty(iValue))
		{
			if( m_LeftValue < m_MaxValue_Left)
			{
				go.name = "-1";
			}
			else
			{
				go.name = "999";
			}
		}

		go.name = iValue;

		// After each refresh the labels are re-sorted and restyled, so the enlarged font follows
		// the middle row.
		OnComputeLeftEffect();
	}

	
	/// <summary>
	/// Sorts the five labels top to bottom by height, gives every label the normal size, then
	/// enlarges the one at index 2, which is the middle row.
	/// </summary>
	void OnComputeLeftEffect()
	{
		itemLeft.Sort(SortLabel);

		for( int i = 0 ; i < itemLeft.Count; i++)
		{
			itemLeft[i].fontSize = m_FontNormalSize;
		}

		if(itemLeft.Count > m_CenterIndex)
		{
			itemLeft[m_CenterIndex].fontSize = m_FontCenterSize;
		}
	}

	//按照坐标排序
	int SortLabel(UILabel la , UILabel lb)
	{
		// A higher y sorts first, giving top-to-bottom order; equal heights return 1, never 0.
		Vector3 vec = la.transform.localPosition;
		if(vec.y > lb.transform.localPosition.y)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

	//传递值，使中介对象居中
	void OnLeftPutCenterRight()
	{
		// Acts only when the value has reached or passed 0 or 23: it snaps the value to that bound
		// and centers the label showing it, falling back to the middle row if no label shows it.
		// Inside the range nothing happens.
		Transform centerObj = null;
		if(m_LeftValue >= m_MaxValue_Left || m_LeftValue <= m_MinValue_Left)
		{
			m_LeftValue = m_LeftValue >= m_MaxValue_Left ? m_MaxValue_Left : m_MinValue_Left;
			//找到中介值．
			for(int i = 0 ; i < MaxItemNum ; i++)
			{
				if(itemLeft[i].text.Equals(m_LeftValue.ToString()))
				{
					centerObj = itemLeft[i].transform;
					break;
				}
			}


			//在没有找到数据的情况下使显示的对象归中
			if(centerObj == null)
			{
				centerObj = itemLeft[m_CenterIndex].transform;
			}

			//CenterOn会准确的居中．
			centerLeft.CenterOn(centerObj);
		}
	}






	//父类Item初始化调用，修改数值，及字体显示
	void OnWrapRightUpdateItem(GameObject go, int index, int realIndex)
	{
		if(!bWrapInit)
		{
			return;
		}
		// Same mapping as the hour column, with values 0 to 59 shown and the rest left blank.
		int rightValue = -realIndex - 2 + rightMoveNum;
		string iValue = string.Empty;

		if(rightValue >= m_MinValue_Right && rightValue <= m_MaxValue_Right)
		{
			iValue =  rightValue.ToString();
		}

		//回传的值必须小于等于实际显示中间值
		if(m_lastRightShowIndex >= rightValue)
		{
			m_RightValue = rightValue + 2;
		}
		else
		{
			m_RightValue = rightValue - 2;
		}

		// Minutes are clamped below at 0; the bound of 59 is applied in OnRightPutCenterRight.
		m_RightValue = m_RightValue < m_MinValue_Right ? m_MinValue_Right : m_RightValue;

		m_lastRightShowIndex = rightValue;
		
		go.GetComponent<UILabel>().text = iValue;
		
		if(string.IsNullOrEmpty(iValue))
		{
			if( m_RightValue < m_MaxValue_Right)
			{
				go.name = "-1";
			}
			else
			{
				go.name =  "999";
			}
		}

		go.name = iValue;
		
		OnComputeRightEffect();
	}
	
	
	/// <summary>
	/// Same restyling as OnComputeLeftEffect, applied to the minute labels.
	/// </summary>
	void OnComputeRightEffect()
	{
		itemRight.Sort(SortLabel);
		
		for( int i = 0 ; i < itemRight.Count; i++)
		{
			itemRight[i].fontSize = m_FontNormalSize;
		}
		
		if(itemRight.Count > m_CenterIndex)
		{
			itemRight[m_CenterIndex].fontSize = m_FontCenterSize;
		}
	}
	
	
	
	
	//传递值，使中介对象居中
	void OnRightPutCenterRight()
	{
		// Same bound snapping as the hour column, using 0 and 59.
		Transform centerObj = null;

		//两端有强行阻止，使两个值不超过范围
		if(m_RightValue >= m_MaxValue_Right || m_RightValue <= m_MinValue_Right)
		{
			m_RightValue = m_RightValue >= m_MaxValue_Right ? m_MaxValue_Right : m_MinValue_Right;
			//找到中介值．
			for(int i = 0; i < MaxItemNum ; i++)
			{
				if(itemRight[i].text.Equals(m_RightValue.ToString()))
				{
					centerObj = itemRight[i].transform;
					break;
				}
			}
			
			
			//在没有找到数据的情况下使显示的对象归中
			if(centerObj == null)
			{
				centerObj = itemRight[m_CenterIndex].transform;
			}
			
			//CenterOn会准确的居中．
			centerRight.CenterOn(centerObj);
		}
	}
	
}
