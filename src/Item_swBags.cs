/*
 * Fills a fixed row of goods slots from a list and shows or hides the row. InitMaxNum must run
 * before the first SetData, because Init reads MaxItemNum and the slot type only once to find and
 * set up the child slots. After that, each SetData hands every slot one entry or marks it empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 道具背包单元
/// </summary>
public class Item_swBags : MonoBehaviour
{
    /// <summary>
    /// 是否已创建
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// 物品单元
    /// </summary>
    private Item_swGoods[] swgoods;
    /// <summary>
    /// 物品类型
    /// </summary>
    private GoodsPosType thisGpt;
	/// <summary>
	/// 最大个数
	/// </summary>
    public int MaxItemNum;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (bInit) { return; }
        bInit = true;
        swgoods = new Item_swGoods[MaxItemNum];
        for (int i = 0; i < MaxItemNum; i++)
        {
            // Slots are found by child name, so a MaxItemNum of 3 expects children named
            // Item_swGoods1 to Item_swGoods3.
            swgoods[i] = transform.FindChild("Item_swGoods" + (i + 1)).GetComponent<Item_swGoods>();
            swgoods[i].InitPos(thisGpt, true);
        }
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="goodsList"></param>
    public void SetData(List<Goods> goodsList)
    {
        Init();
        for (int i = 0; i < MaxItemNum; i++)
        {
            // A list of 2 with MaxItemNum 3 fills slots 0 and 1 and empties slot 2, and entries
            // past MaxItemNum are not shown.
            if (i < goodsList.Count)
            {
				swgoods[i].SetData(goodsList[i]);
            }
            else
            {
                swgoods[i].SetEmpty();
            }
        }
        gameObject.SetActive(true);
    }

		/// <summary>
		/// 设定最大个数及物品类型
		/// </summary>
    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        MaxItemNum = num;
        thisGpt = gpt;
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
