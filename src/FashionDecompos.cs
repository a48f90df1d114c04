/*
 * Lists fashion goods that can be decomposed, lets the player tick or untick them across at most
 * five pages of 18 slots, and previews the experience and level the ticked set would give. The
 * goods list, the tick dictionary, the current page and the refresh flags are static, so every
 * instance shares them and they outlive any one of them. Show, item clicks and the static
 * SetUpdate only raise flags, and Update redraws on the next frame. DoDecompos passes the ticked
 * keys to UIRoleFashion.Decompose.
 */
using UnityEngine;
using System.Collections.Generic;

public class FashionDecompos : MonoBehaviour
{
	private const int MAX_PAGE = 5;
	private const int OnePageNum = 18;
	private Item_Good[] items = new Item_Good[OnePageNum];
	private UISprite[] uiChecks = new UISprite[OnePageNum];
	
	private UILabel labExp;
	private GameObject objLevel;
	private UILabel labLevel;

	private static List<Goods> goodsList = new List<Goods>();
	/// <summary>
	/// Ticked goods, keyed by the good's ID (the value GetGoodRealID returns on a click). The value
	/// is the good's index, which UpdateCheck uses to look up experience.
	/// </summary>
	private static Dictionary<uint,int> checks = new Dictionary<uint, int>();

	private static int curPage = 1;

	private bool bInit = false;

	private static bool up_goods = false;
	private static bool up_check = false;
	private static bool update_all = false;


	private void InitComponent()
	{	
		// The flag makes repeated Show calls look up the child widgets only once.
		if (bInit) return;	
		bInit = true;

		for (int i = 0; i < OnePageNum; i++) {
			items[i] = transform.FindChild("Items/goods"+(i+1).ToString()).GetComponent<Item_Good>();
			items[i].Init(GoodsPosType.UIFashion,true);
			items[i].InitEvent(OnChangePage,OnItemClick);
			items[i].ShowEmpty();
			uiChecks[i] = transform.Find("Items1/Item_"+(i+1)).GetComponent<UISprite>();
			uiChecks[i].enabled = false;
		}

		labExp = transform.FindChild ("labExp").GetComponent<UILabel> ();
		objLevel = transform.FindChild ("up").gameObject;
		labLevel = transform.FindChild ("up/labLv").GetComponent<UILabel> ();
	}

	public void Show()
	{
		InitComponent ();
		goodsList.Clear ();
		checks.Clear ();
		goodsList = PlayerManager.Instance.MainPlayer.GetFashionDecompos ();
		// Ticking covers only the 5 * 18 = 90 entries the pages can reach, so later entries start
		// unticked.
		for (int i = 0; i < goodsList.Count && i < MAX_PAGE * OnePageNum; i++) {
			// Every item that a page can show starts ticked.
			checks[goodsList[i].ID] = goodsList[i].GoodIndex;
		}
		gameObject.SetActive (true);
		up_goods = true;
		up_check = true;
	}

	public void Hide()
	{
		goodsList.Clear ();
		checks.Clear ();
		curPage = 1;
		gameObject.SetActive (false);
	}

	private void ShowGoods()
	{
		for (int i = 0; i < OnePageNum; i++) {
			// Example: page 2, slot 0 gives 18 * (2 - 1) + 0 = 18, the 19th good. Indices past the
			// list end show an empty slot with no tick.
			int index = OnePageNum*(curPage - 1)+i;
			if(index >=0 && index < goodsList.Count)
			{
				items[i].SetData(goodsList[index],0,false);
				uiChecks[i].enabled = checks.ContainsKey(goodsList[index].ID);
			}
			else
			{
				items[i].ShowEmpty();
				uiChecks[i].enabled = false;
			}
		}
	}

	private void PageDown()
	{
		// Paging stops at page 5 whatever the list length, so some pages can hold only empty
		// slots.
		if (curPage == MAX_PAGE)
			return;
		curPage += 1;
		ShowGoods ();
	}
	
	private void PageUp()
	{
		if (curPage == 1)
			return;
		curPage -= 1;
		ShowGoods ();
	}

	private void OnItemClick(Item_Good item)
	{
		if (item == null)
			return;
		uint guid = item.GetGoodRealID ();
		int id = item.GetGoodsID ();
		// A click toggles membership: a ticked good is removed, and an unticked one is added with
		// its goods ID as the value.
		if (checks.ContainsKey (guid)) {
			checks.Remove(guid);
		}else{
			checks[guid] = id;
		}
		up_goods = true;
		up_check = true;
	}

	private void OnChangePage(bool bPageUp)
	{
		if (bPageUp) {
			PageUp();
		}else{
			PageDown();
		}
	}
	 
	public void _OnClick(string _name)
	{
		switch (_name) {
		case "DoDecompos" :
			DoDecompos();
			break;
		case "BtnClose" :
			Hide();
			break;
		}
	}

	//时装分解
	private void DoDecompos()
	{
		UIRoleFashion.Decompose (new List<uint>(checks.Keys));
	}


	private void Update()
	{
		// Flags raised by Show, clicks and SetUpdate are consumed here once per frame, in this
		// order: goods, ticks, then a full reload.
		if (up_goods) {
			up_goods = false;
			ShowGoods();
			up_goods = false;
		}
		if (up_check) {
			up_check = false;
			UpdateCheck();
			up_check = false;
		}
		if (update_all) {
			update_all = false;
			UpdateAll();
			update_all = false;
		}
	}

	/// <summary>
	/// Static, so other code can ask for a full reload without a reference. The reload runs in the
	/// next Update of an active instance.
	/// </summary>
	public static void SetUpdate()
	{
		 update_all = true;
	}

	private void UpdateAll()
	{
		//更新所有数据
		goodsList.Clear ();
		// A full reload clears every tick and returns to page 1, unlike Show, which ticks the
		// first 90 entries.
		checks.Clear ();
		goodsList = PlayerManager.Instance.MainPlayer.GetFashionDecompos ();
		curPage = 1;
		ShowGoods ();
		UpdateCheck ();
	}

	private void UpdateCheck()
	{
		// With nothing ticked, both the experience text and the level preview are hidden.
		if (checks.Count > 0) {
		
			if(PlayerManager.Instance.MainPlayer!=null)
			{
				int level = PlayerManager.Instance.MainPlayer.fashionData.ExtraLv;
				int exp = PlayerManager.Instance.MainPlayer.fashionData.ExtraExp;
				int nextlevel = 0;

				int sumexp=0;
				foreach(int check in checks.Values)
				{
					// Each ticked value is a good index, which is turned into a fashion index and
					// then into the experience it gives.
					sumexp += DataManager.Instance.GetFashionExp(DataManager.Instance.GetFashionIndex(check));
				}
				if(sumexp > 0)
				{
					labExp.text = string.Format(DataManager.Instance.GetString(160618),sumexp);
				}else{
					labExp.text = string.Empty;
				}

				// Asks for the level reached from the next level, given current experience plus
				// the ticked sum. A result of 0 or less hides the preview.
				nextlevel = DataManager.Instance.GetFashionAddLevel(level + 1, exp, sumexp);
				if(nextlevel > 0)
				{
					objLevel.SetActive(true);
					labLevel.text = nextlevel.ToString();
				}else{
					objLevel.SetActive(false);
				}
			}
		}else{
			labExp.text = string.Empty;
			objLevel.SetActive(false);
		}
	}
}
