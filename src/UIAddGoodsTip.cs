/*
 * Queues gained-goods notices in a static list shared by all instances and plays them one at a
 * time as flying tips. AddFlyEffect and SetShow only set static state, and Update consumes it: it
 * plays the oldest queued entry every 0.4 seconds and applies any pending visibility change to the
 * obj container. Tips are cloned from the Goods0 template when no pooled tip is free. Step puts a
 * tip back into the pool once it reports stage 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAddGoodsTip : UIWindow 
{
	private const float timeInterval = 0.4f;
	private UIOneTip tip0;
	private float timeTemp = 0;
	private List<UIOneTip> free_tips = new List<UIOneTip>();
	private bool bInit = false;

	struct _GoodsBaseInfo
	{
		public string name;
		public string icon;
		public int quality;

		public _GoodsBaseInfo(string icon,int quality,string name)
		{
			this.name= name;
			this.icon= icon;
			this. quality= quality;
		}
	};
	private static List<_GoodsBaseInfo> goods_list = new List<_GoodsBaseInfo>();
	private static bool _UpdateShow = false;
	private static bool _bShow = false;

	static public void AddFlyEffect(string icon,int quality,string name)
	{
		// When more than ten entries are waiting, the newest one is dropped before the new entry
		// is added. This caps the queue at eleven entries.
		if(goods_list.Count>10)
		{
			goods_list.RemoveAt(goods_list.Count-1);
		}
		goods_list.Add(new _GoodsBaseInfo(icon,quality,name));
	}

	static public void SetShow(bool bShow)
	{
		_bShow=bShow;
		_UpdateShow =true;
	}

	void Init()
	{
		if(bInit)
		{
			return;
		}
		bInit = true;
		tip0 = transform.FindChild("obj/Goods0").GetComponent<UIOneTip>();
	}

	public override void Show()
	{
		base.Show ();
		Init();
	}

	void Update()
	{
		if(goods_list.Count>0)
		{
			timeTemp+= Time.deltaTime;
			// The timer only advances while entries are waiting. It resets each time one plays, so
			// queued tips appear about 0.4 seconds apart.
			if(timeTemp>timeInterval)
			{
				timeTemp = 0;
				PlayEffect(goods_list[0]);
				goods_list.RemoveAt(0);
			}
		}
		if(_UpdateShow)
		{
			_UpdateShow = false;
			transform.FindChild("obj").gameObject.SetActive(_bShow);
		}
	}

	void PlayEffect(_GoodsBaseInfo info)
	{
		Init();
		if(free_tips.Count>0)
		{
			free_tips[0].Play(info.icon,info.quality,info.name);
			free_tips.RemoveAt(0);
		}
		else
		{
			// When the pool is empty, a new tip is cloned from the template under obj, with its
			// position and scale reset before it plays.
			UIOneTip newObj = Instantiate(tip0);
			newObj.transform.parent = transform.FindChild("obj");
			newObj.transform.localPosition = Vector3.zero;
			newObj.transform.localScale = Vector3.one;
			newObj.Play(info.icon,info.quality,info.name);
		}
	}

	public void Step(UIOneTip oneTip)
	{	
		// DoStep moves the tip to its next stage. Only a tip that has reached stage 2, and is
		// therefore hidden, goes back into the pool.
		if(oneTip.DoStep()==2)
		{
			free_tips.Add(oneTip);
		}
	}
}
