/*
 * Shows the sweep rewards for a range of tower floors, four per page. setData activates the
 * object, caches references once, loads parallel lists of goods ids and counts for the floor range
 * and fills page 1. Other code requests paging through the static PageType, which FixedUpdate
 * reads and resets. Pages wrap around at both ends.
 */
using UnityEngine;
using System.Collections.Generic;


public class UISaoDangThousand : MonoBehaviour 
{
    Item_Good[] rewards = new Item_Good[4];

    UILabel labFloor;
    bool bInit = false;

    List<int> goodIndexList = new List<int>();
    List<long> goodNumList = new List<long>();
    int CurShowPage = 1;
    int MAX_PAGE = 1;
    int OnePageNum = 4;

    public static int PageType = 0;
    
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labFloor = transform.FindChild("Lab_PassTip").GetComponent<UILabel>();
		for (int i = 0; i < 4; i++) {
			rewards [i] = transform.FindChild ("Item_Goods" + (i + 1).ToString ()).GetComponent<Item_Good> ();
            rewards[i].Init(GoodsPosType.ThousandTower, true);

		}
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void changePage()
    {
        // 1 goes back a page and 2 goes forward. The value is reset to 0 so each request turns
        // exactly one page.
        if (PageType > 0)
        {
            if (PageType == 1)
            {
                PageUp();
            }
            else if (PageType == 2)
            {
                PageDown();
            }
            PageType = 0;
        }
    }

    void PageDown()
    {
        if (CurShowPage == MAX_PAGE)
        {
            CurShowPage = 1;
        }
        else
        {
            CurShowPage += 1;
        }
        _ShowGoods();
    }

    void PageUp()
    {
        if (CurShowPage == 1)
        {
            // From page 1 it wraps to the last page. Max keeps it at 1 when there are no goods.
            CurShowPage = Mathf.Max(MAX_PAGE, 1);
        }
        else
        {
            CurShowPage -= 1;
        }
        _ShowGoods();
    }

    void _ShowGoods()
    {
        for (int i = 0; i < OnePageNum; i++)
        {
            // The first goods index on a page is 4 × (page - 1). On page 3 with 9 goods, slot 0
            // shows index 8 and slots 1 to 3 are empty.
            if ((OnePageNum * (CurShowPage - 1) + i) > goodIndexList.Count - 1)
            {
                rewards[i].ShowEmpty();
            }
            else
            {
                int _tmpShowIndex = OnePageNum * (CurShowPage - 1) + i;
                rewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndexList[_tmpShowIndex]), goodNumList[_tmpShowIndex], false);
            }
        }

    }



	void FixedUpdate()
	{
        changePage();
	}

    public void setData(MSGS2C_THOUSAND_RAIDS_REWARDRESULT sdInfo)
    {
        gameObject.SetActive(true);
        InitComponent();
        
        labFloor.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100354), sdInfo.beginlayer.ToString() + "~" + sdInfo.endlayer.ToString());



        // goodNumList is filled through the out parameter and is read at the same indices as
        // goodIndexList.
        goodIndexList = UnitySingleton<DataManager>.Instance.GetThousandSaodangGoods(sdInfo.beginlayer, sdInfo.endlayer, out goodNumList);
        
        CurShowPage = 1;
        // The page count is the goods count divided by four, rounded up: 9 goods give 2 + 1 = 3
        // pages, 8 give 2, and none give 0.
        MAX_PAGE = goodIndexList.Count / OnePageNum;
        if ((goodIndexList.Count % OnePageNum != 0))
        {
            MAX_PAGE += 1;
        }

        for (int i = 0; i < 4; i++)
        {
            if (i >= goodIndexList.Count)
            {
                rewards[i].ShowEmpty();
                continue;
            }
            rewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndexList[i]), goodNumList[i]);
        }

    }
}
