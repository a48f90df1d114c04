/*
 * Builds one expandable entry of the crafting menu. SetData names the entry, clones the child
 * template once per sub-entry and keys each clone by its MakeID. CheckByID and SetCheck reparent
 * the menu's selection markers into the matching clone, and leave them alone when the MakeID is
 * not in this entry. PlayTweenByType toggles the entry whose type matches; any other open entry
 * collapses at once.
 */
using UnityEngine;
using System.Collections.Generic;



public class Item_MolMakeTag : MonoBehaviour {
	/// <summary>
	/// UIPlayTween 物件
	/// </summary>
	private UIPlayTween uiPT;
	/// <summary>
	/// 类型
	/// </summary>
	private int myType = 0;
	/// <summary>
	/// 标识该节点是否已开启
	/// </summary>
	private bool bOpen = false;
	private GameObject objTween;
	
	/// <summary>
	/// 该节点对应的合成物品的ID
	/// </summary>
	
	private int TagID=0;
	
	//TagID(MakeID)  Transform
	Dictionary<int, Transform> myTagDic = new Dictionary<int, Transform>();
	/// <summary>
	/// 初始化
	/// </summary>
	private bool bInit = false;
	private void InitComponent()
	{
		if(bInit)
		{
			return ;
		}
		bInit = true;
		uiPT = GetComponent<UIPlayTween>();
		bOpen = false;
	}
	
	public int GetTagType()
	{
		return TagID;
	}
	
	public void SetData( MolComTag tagData)
	{
		InitComponent();
		myType = tagData.Type;
		TagID = tagData.Type;
		// The object name carries type and MakeID; an entry with sub-entries is renamed below so
		// its name ends in 0.
		this.name = "Btn_O_"+tagData.Type+"_"+tagData.MakeID;
		transform.FindChild("LabTag").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(tagData.TagIndex);
		Transform tanTemp = transform.FindChild("tween");
		objTween = tanTemp.gameObject;
		
		Transform tranT = tanTemp.FindChild("Btn_T_");
		
		myTagDic.Clear();
		for(int i=0; i<tagData.wts.Count; ++i)
		{
			Transform transS = GameObject.Instantiate(tranT);
			transS.FindChild("LabTag").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(tagData.wts[i].TagIndex);
			transS.name = "Btn_T_"+tagData.Type+"_"+tagData.wts[i].MakeID;
			transS.parent = tanTemp;
			// Clones stack downward 80 units apart, starting one step below the header: the first
			// sits at -80, the third at -240.
			transS.localPosition = new Vector3(0f, -80*(i+1), 0f);
			transS.localScale = Vector3.one;
			
			myTagDic[tagData.wts[i].MakeID] = transS;
			transS.gameObject.SetActive(true);
		}
		
		if(tagData.wts.Count > 0)
		{
			this.name = "Btn_O_"+tagData.Type+"_"+0;
		}

		GameObject.Destroy(tranT.gameObject);

	}
	
	
	/// <summary>
	/// 选中物品，将menu中检查点的显示父物体改变在item中显示
	/// </summary>
	/// <param name="mID">MakeID</param>
	/// <param name="tranCheck">MakeID 对应的检查点</param>
	public void CheckByID(int mID, Transform tranCheck)
	{
		if(myTagDic.ContainsKey(mID))
		{
			tranCheck.transform.parent = myTagDic[mID];
			tranCheck.transform.localPosition = Vector3.zero;
			tranCheck.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// 选中物品 将menu中检查点的显示父物体改变在item中显示
	/// </summary>
	/// <param name="makeID">MakeID</param>
	/// <param name="tranSmall">MakeID 对应的检查点</param>
	public bool SetCheck(int makeID, Transform tranBig, Transform tranSmall)
	{
		bool Refresh = false;
		if(myTagDic.ContainsKey(makeID))
		{
			
			// The large marker goes under this entry and the small one under the MakeID's
			// sub-entry, both at the parent's origin. If the MakeID is not in this entry, nothing
			// moves and the method returns false.
			tranBig.parent = transform;
			tranBig.gameObject.SetActive(true);
			tranBig.localPosition = Vector3.zero;
			
			tranSmall.localScale = Vector3.one;
			tranSmall.parent = myTagDic[makeID];
			tranSmall.localPosition = Vector3.zero;
			tranSmall.localScale = Vector3.one;
			tranSmall.gameObject.SetActive(true);
			return true;
		}
		return Refresh;
	}
	
	/// <summary>
	/// 控制显示的
	/// </summary>
	public void PlayTweenByType(int Type)
	{
		//播放
		if(uiPT != null && uiPT.enabled )
		{
			if(myType == Type)
			{
				bOpen = !bOpen;
				uiPT.playDirection = bOpen ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
				uiPT.Play(bOpen);
			}else
			{
				// Other entries collapse by deactivating the tween object rather than playing the
				// reverse tween.
				if(bOpen)
				{
					bOpen = false;
					objTween.gameObject.SetActive(false);
				}
			}
		}
	}
}
