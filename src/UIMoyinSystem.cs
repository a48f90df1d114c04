/*
 * Hosts six sub-panels and shows one of them per button press; Show and Hide first hide all six.
 * It also holds list code: SetMyUIData counts rows at OneLineCount goods per row, and
 * ShowUIListData lays out MaxItemNum row objects. OnInitializeItem refills those rows while a wrap
 * content recycles them. The red-tip flags and EquipPosChange are static, so all instances share
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoyinSystem : MonoBehaviour
{
    private const int MaxItemNum = 7;
    private bool bInit = false;
    private List<Goods> myMoYinShowList = new List<Goods>();
    UIMoyinJP uiMoyinJP;
    UIMoyinQHJD uiMoyinQHJD;
    UIMoyinZL uiMoyinZL;
    UIMoyinFJ uiMoyinFJ;
    UIMoyinTZ uiMoyinTZ;
    UIMoyinQH uiMoyinQH;
    /// <summary>
    /// Static, shared state; FixedUpdate puts any value above MOYIN_POS_UNKNOW back to
    /// MOYIN_POS_UNKNOW.
    /// </summary>
    public static MOYIN_POS EquipPosChange = MOYIN_POS.MOYIN_POS_UNKNOW;
    private Item_PeiShiList[] items = new Item_PeiShiList[MaxItemNum];
    /// <summary>
    /// Number of goods shown on one row object.
    /// </summary>
    private int OneLineCount = 4;
    private int MaxItemLine;

    UIScrollView panelView;
    UIMyWrapContent myWrap;

    UIPanel uiPanel;
    SpringPanel springP;

    private void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;        

        uiMoyinJP = transform.FindChild("UIMoyinJP").GetComponent<UIMoyinJP>();
        uiMoyinQHJD = transform.FindChild("UIMoyinQHJD").GetComponent<UIMoyinQHJD>();
        uiMoyinZL = transform.FindChild("UIMoyinZL").GetComponent<UIMoyinZL>();
        uiMoyinFJ = transform.FindChild("UIMoyinFJ").GetComponent<UIMoyinFJ>();
        uiMoyinTZ = transform.FindChild("UIMoyinTZ").GetComponent<UIMoyinTZ>();
        uiMoyinQH = transform.FindChild("UIMoyinQH").GetComponent<UIMoyinQH>();
    }
    
    public void Show()
    {
        InitComponent();
        // All sub-panels are hidden first, so the main view opens with none of them showing.
        HideGameObject();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 非窗口模式隐藏界面
    /// </summary>
    public void Hide()
    {
        InitComponent();
        HideGameObject();
        gameObject.SetActive(false);
    }

    private void HideGameObject()
    {
        uiMoyinJP.Hide();
        uiMoyinQHJD.Hide();
        uiMoyinZL.Hide();
        uiMoyinFJ.Hide();
        uiMoyinTZ.Hide();
        uiMoyinQH.Hide();
    }
    
    private void FixedUpdate()
    {
        if (EquipPosChange > MOYIN_POS.MOYIN_POS_UNKNOW)
        {
            EquipPosChange = MOYIN_POS.MOYIN_POS_UNKNOW;
        }
    }
    
	/// <summary>
	/// 按钮点击方法回调
	/// </summary>
	/// <param name="btnName">按钮名-点击事件触发后占位符会替换为按钮名称</param>
    public void _OnClick(string btnName)
    {
        // Names starting with "Btn_Type" return before the switch and have no effect here.
        if (btnName.StartsWith("Btn_Type"))
        {
            return;
        }

        switch (btnName)
        {
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(532600, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_JP":
                uiMoyinJP.Show();
                break;
            case "Btn_QHJD":
                uiMoyinQHJD.Show();
                break;
            case "Btn_ZL":
                uiMoyinZL.Show();
                break;
            case "Btn_TZ":
                uiMoyinTZ.Show();
                break;
            case "Btn_FJ":
                uiMoyinFJ.Show();
                break;
            case "Btn_HC":
                break;
            case "Btn_QH":
                uiMoyinQH.Show();
                break;
            default:
                break;
        }   
    }

    private void SetMyUIData()
    {
        CheckShowGoodsList();
        // This is ceiling division: 9 goods at 4 per row gives 2 remainder 1, so 3 rows, and 8
        // goods gives 2.
        MaxItemLine = (myMoYinShowList.Count % OneLineCount == 0) ? myMoYinShowList.Count / OneLineCount : (myMoYinShowList.Count / OneLineCount + 1);
        // The row count is raised to at least MaxItemNum (7), so every row object is placed.
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }
        ShowUIListData();
    }
    
    static bool HaveUpTip = false;
    static bool HaveEquipTip = false;
    static bool HaveAddTip = false;
    /// <summary>
    /// The getter first runs CheckRedTip, whose body only resets the three flags to false, and then
    /// ORs them.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return HaveUpTip || HaveEquipTip || HaveAddTip;
        }
    }

    public static void CheckRedTip()
    {
        HaveUpTip = false;
        HaveEquipTip = false;
        HaveAddTip = false;
    }

    private void CheckShowGoodsList()
    {
        myMoYinShowList.Clear();
        myMoYinShowList.Sort(ComperPackegPos);
    }

    /// <summary>
    /// Sort order is PeiShi position ascending, then quality, step level and TotalScore descending,
    /// then PackegPos ascending; a null on either side returns 1.
    /// </summary>
    private int ComperPackegPos(Goods a, Goods b)
    {
        if (a == null || b == null)
        {
            return 1;
        }
        else if (a.GetPeiShiPos() < b.GetPeiShiPos())
        {
            return -1;
        }
        else if (a.GetPeiShiPos() == b.GetPeiShiPos())
        {
            if (a.GetQuality() > b.GetQuality())
            {
                return -1;
            }
            else if (a.GetQuality() == b.GetQuality())
            {
                if (a.GetStepLV() > b.GetStepLV())
                {
                    return -1;
                }
                else if (a.GetStepLV() == b.GetStepLV())
                {
                    if (a.TotalScore > b.TotalScore)
                    {
                        return -1;
                    }
                    else if (a.TotalScore == b.TotalScore)
                    {
                        // When all keys tie, equal PackegPos returns 1, which puts a after b.
                        return a.PackegPos >= b.PackegPos ? 1 : -1;
                    }
                }
            }
        }       
        return 1;
    }

    private void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        // The wrap indices count downward, so 10 rows give the range -9 to 0.
        myWrap.minIndex = 1 - MaxItemLine;
        // With more rows than objects, the wrap is enabled and all 7 objects stay active for
        // OnInitializeItem to recycle. Otherwise every row fits, and objects past MaxItemLine are
        // emptied with Hide.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);

                if (i < MaxItemLine)
                {
                    SetItemData(i, i);
                }
                else
                {
                    items[i].Hide();
                }
            }
        }

        // The scroll is reset as in the sub-panels: spring stopped, panel placed, clip zeroed,
        // bounds recomputed.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(290, 244, 0);
        uiPanel.clipOffset = Vector2.zero;
        panelView.ResetPosition(); 
    }

    /// <summary>
    /// Loads the goods from row LinePos into row object itemPos: up to OneLineCount of them, fewer
    /// on the last row.
    /// </summary>
    private void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> tempList = new List<Goods>();
        for (int i = 0; i < OneLineCount; i++)
        {
            // For LinePos 2 and OneLineCount 4, this reads indices 8 to 11 and stops early at the
            // end of the list.
            if (OneLineCount * LinePos + i < myMoYinShowList.Count)
            {
                tempList.Add(myMoYinShowList[OneLineCount * LinePos + i]);
            }            
        }
        items[itemPos].SetData(tempList, false);
    }
    
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is only needed when there are more rows than MaxItemNum.
        if (MaxItemLine < MaxItemNum + 1)
        {
            return;
        }

        if (bInit == false)
        {
            return;
        }

        if (go.name.StartsWith("Item_PeiS_"))
        {
            int itemi = 0;
            // An object named "Item_PeiS_3" maps to items[2].
            int.TryParse(go.name.Replace("Item_PeiS_", string.Empty), out itemi);

            // A positive realIndex lies above the first row, so that object is hidden; otherwise
            // the row number is -realIndex, bounded by MaxItemLine.
            if (realIndex > 0)
            {                
                items[itemi - 1].gameObject.SetActive(false);
            }
            else
            {
                int LineIndex = Mathf.Abs(realIndex);
                if (MaxItemLine > LineIndex)
                {
                    SetItemData(itemi - 1, LineIndex);
                }                
            }
        }
    }
}
