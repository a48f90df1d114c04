/*
 * Shows conversion rows, each turning a quantity of one goods into a quantity of another.
 * Item_TJFJ.Show loads both goods and the output label, then ShowDetailed works out whether the
 * player holds enough of the input and stores that in bHave. SendDH later reads bHave to choose
 * between sending the request and showing a tip. Item_TJFJList maps a list onto two fixed child
 * rows, hides unused rows and hides itself when no row is filled. RefreshData re-runs only the
 * holdings check, so counts can be updated without reloading goods data.
 */
using UnityEngine;

public class Item_TJFJ : MonoBehaviour 
{
    private Item_Good beGoods;
    private Item_Good afGoods;
    private UILabel lab_be;
    private UILabel lab_af;

    private bool bInit;
    public int tjIndex;
    private bool bHave;//是否够兑换的数量

    /// <summary>
    /// Starts as a fresh instance with ID 0, so ShowDetailed before any Show returns without
    /// touching the labels.
    /// </summary>
    PokedexFJInfo pokedexFJInfo = new PokedexFJInfo();

    /// <summary>
    /// Looks up the child widgets once; later calls return at once, so each child named here must
    /// already exist under this row.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        beGoods = transform.FindChild("beGoods").GetComponent<Item_Good>();
        afGoods = transform.FindChild("afGoods").GetComponent<Item_Good>();
        lab_be = transform.FindChild("Lab_be").GetComponent<UILabel>();
        lab_af = transform.FindChild("Lab_af").GetComponent<UILabel>();
    }

    /// <summary>
    /// The info is stored before ShowDetailed runs, because ShowDetailed reads it from the field.
    /// If either goods ID is unknown, ShowEmpty hides and resets the row.
    /// </summary>
    public void Show(PokedexFJInfo thGoods)
    {
        InitComponent();
        pokedexFJInfo = thGoods;
        tjIndex = thGoods.ID;
        GoodsData gdatabefo = UnitySingleton<GoodsManager>.Instance.GetGoods(thGoods.BefoGoodsID);
        if (gdatabefo == null)
        {
            ShowEmpty();
            return;
        }
        beGoods.SetData(gdatabefo, 0);
        GoodsData gdataafter = UnitySingleton<GoodsManager>.Instance.GetGoods(thGoods.AfterGoodsID);
        if (gdataafter == null)
        {
            ShowEmpty();
            return;
        }
        // NGUI colour markup: the output count appears in green on a new line under the goods
        // name.
        lab_af.text = string.Format("{0}\n[96ff00]{1}[-]", gdataafter.GetName(true), thGoods.AfterNum);
        afGoods.SetData(gdataafter, 0);

        ShowDetailed();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Recomputes bHave and the input label from current holdings. A row emptied by ShowEmpty has
    /// ID 0 and is skipped, which also leaves bHave unchanged.
    /// </summary>
    public void ShowDetailed()
    {
        InitComponent();
        if (pokedexFJInfo.ID == 0)
            return;
        GoodsData gdatabefo = UnitySingleton<GoodsManager>.Instance.GetGoods(pokedexFJInfo.BefoGoodsID);
        if (gdatabefo == null)
        {
            ShowEmpty();
            return;
        }
        // Type 1 compares against the currency selected by MoneyType. Any other type counts the
        // player's goods with the ID goodsID, not BefoGoodsID.
        if (pokedexFJInfo.Type == 1)//货币
        {
            uint currency = GameCurrency.GetCurrency((EMoneyList)pokedexFJInfo.MoneyType);
            bHave = currency >= pokedexFJInfo.BefoNum;
            // Both branches format string 532714 with the input name, the required count and the
            // held amount; only the colour of the held amount differs. Example: BefoNum 5 and 3
            // held gives bHave false and a red 3.
            lab_be.text = bHave ? string.Format(UnitySingleton<DataManager>.Instance.GetString(532714), gdatabefo.GetName(true), pokedexFJInfo.BefoNum, "[96ff00]" + Helper.GetNumShowString(currency, 1) + "[-]")
                : string.Format(UnitySingleton<DataManager>.Instance.GetString(532714), gdatabefo.GetName(true), pokedexFJInfo.BefoNum, "[ff0000]" + Helper.GetNumShowString(currency, 1) + "[-]");
        }
        else//物品
        {
            uint havenum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(pokedexFJInfo.goodsID);
            bHave = havenum >= pokedexFJInfo.BefoNum;
            lab_be.text = bHave ? string.Format(UnitySingleton<DataManager>.Instance.GetString(532714), gdatabefo.GetName(true), pokedexFJInfo.BefoNum, "[96ff00]" + Helper.GetNumShowString(havenum, 1) + "[-]")
                : string.Format(UnitySingleton<DataManager>.Instance.GetString(532714), gdatabefo.GetName(true), pokedexFJInfo.BefoNum, "[ff0000]" + Helper.GetNumShowString(havenum, 1) + "[-]");
        }
    }

    public void RefreshData()
    {
        InitComponent();
        ShowDetailed();
    }

    /// <summary>
    /// Depends on bHave from the last ShowDetailed, so holdings are not re-checked at click time.
    /// </summary>
    public void SendDH()
    {
        if (bHave)
        {
            MSGC2S_POKEDEX_SALE msg = new MSGC2S_POKEDEX_SALE();
            msg.id = (uint)tjIndex;
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532715));
        }
    }

    /// <summary>
    /// Zeroing tjIndex and the info makes later ShowDetailed and RefreshData calls no-ops for this
    /// row.
    /// </summary>
    public void ShowEmpty()
    {
        tjIndex = 0;
        pokedexFJInfo = new PokedexFJInfo();
        gameObject.SetActive(false);
    }
}

public class Item_TJFJList : MonoBehaviour 
{
    private const int ItemMaxNum = 2;
    private bool bInit;
    private Item_TJFJ[] item_TJFJ = new Item_TJFJ[ItemMaxNum];

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_TJFJ[i] = transform.FindChild("Item_TJFJ_" + (i + 1)).GetComponent<Item_TJFJ>();
        }
    }

    /// <summary>
    /// List entries past the second are ignored. Example: one entry fills slot 0 and empties slot
    /// 1, so emptyNum is 1 and the list stays visible. An empty list gives emptyNum 2, and Hide is
    /// called.
    /// </summary>
    public void SetData(System.Collections.Generic.List<PokedexFJInfo> tjList)
    {
        gameObject.SetActive(true);
        InitComponent();
        int emptyNum = 0;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < tjList.Count)
            {
                item_TJFJ[i].Show(tjList[i]);
            }
            else
            {
                emptyNum++;
                item_TJFJ[i].ShowEmpty();
            }
        }
        if (emptyNum >= ItemMaxNum)
        {
            Hide();
        }
    }

    /// <summary>
    /// Empty rows return early in ShowDetailed, so only filled rows update.
    /// </summary>
    public void RefreshData()
    {
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_TJFJ[i].RefreshData();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_TJFJ[i].ShowEmpty();
        }
    }
}
