/*
 * Shows the pending friend requests held in DataManager's friendcensorList and sends the player's
 * replies to the server. Show raises two static flags, and the next Update clears them, refreshing
 * the wrap list and the checkbox that mirrors FriendNeedCensor. The wrap content calls
 * OnInitializeItem to fill each row, mapping its realIndex (zero or negative) back into the list
 * from the end. Child components are looked up once, on the first refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISocialAsk:UIWindow
{
	 const int MaxPageNum = 5;
    //一键开启设置
    GameObject objGou;
   /// <summary>
   /// Public and static, so any code can request a refresh; Update clears the flag before doing the
   /// work.
   /// </summary>
   public static bool up_need_lists = false;
   public static bool up_need_state = false;

   UIMyWrapContent uiWrap;
   List<UISocialAskItem> items = new List<UISocialAskItem>();

    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        uiWrap = transform.FindChild("RoleList/Wrap").GetComponent<UIMyWrapContent>();
		objGou = transform.FindChild("btnNeed/check").gameObject;

		uiWrap.InitThis();
		uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);
        items.Clear();
        // Exactly seven pooled rows, ItemRole0 to ItemRole6, are expected under the wrap, and all
        // start hidden until the wrap fills them.
        for (int i = 0; i < 7;i++)
        {
            items.Add(uiWrap.transform.FindChild("ItemRole" + i).GetComponent<UISocialAskItem>());
            items[i].Hide(); 
        }

    }





	 UISocialAskItem item=null;
	public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		
		int maxNum = UnitySingleton<DataManager>.Instance.friendcensorList.Count;
		int _index = -realIndex;
		// realIndex runs from minIndex up to 0, so _index = maxNum - 1 + realIndex; with 3
		// requests, realIndex 0 gives 2, -2 gives 0, and -3 gives -1, which hides the row.
		_index = maxNum - 1 - _index;
		item = null;
		item = go.GetComponent<UISocialAskItem> ( );
		if(_index >=0 && _index < maxNum)
			item.SetData (_index);
		else item.Hide ();
	}  


    public override void Show()
    {
        up_need_lists = true;
        up_need_state = true;
        base.Show();

    }

    public void _OnClick(string btnName)
    {
        switch(btnName)
        {
			case "btnNeed":
			// The message has no fields set; the checkbox changes only when up_need_state is
			// raised again.
			MSGC2S_NRELATION_FRIEND_APPLYALLOWED msg=new MSGC2S_NRELATION_FRIEND_APPLYALLOWED();
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
			break;
            case "btnYesAll":
                SendOneKeyCensor(1);
                break;
            case "btnNoAll":
                SendOneKeyCensor(0);
                break;
            case "btnClose":
                Hide();
                break;
		


        }

    }

	void SendOneKeyCensor(int type)
	{
		MSGC2S_NRELATION_ADD_REPLY msg=new MSGC2S_NRELATION_ADD_REPLY();
		// id 0 rather than a character id is what the all-at-once buttons send, with nOpt 1 from
		// btnYesAll and 0 from btnNoAll.
		msg.id=0;
		msg.nOpt=type;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        Hide();
		// Only the reject-all path shows the system tip.
		if(type==0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510014));
		}
	}
	void Update()
	{
		if(up_need_lists)
		{
			up_need_lists=false;
			UpList();
		}
		if(up_need_state)
		{
			up_need_state=false;
            UpNeedState();
		}
	}

    void UpList()
    {
        InitComponent();
        int maxNum = UnitySingleton<DataManager>.Instance.friendcensorList.Count;
        // With 3 requests minIndex is -2, which limits scrolling to realIndex -2..0; with none it
        // becomes 1.
        uiWrap.minIndex = -(maxNum - 1);
        uiWrap.MyUpdate();
    }





    void UpNeedState()
    {
        InitComponent();
        objGou.SetActive(UnitySingleton<DataManager>.Instance.FriendNeedCensor);
    }

}
