/*
 * Shows entries that can be bought, five to a strip, in Item_TjBuy rows. Each row holds its index
 * in tjIndex. Show sets the quality frame, the currency icon, the cost, the limit flag and the
 * name, and starts an asynchronous texture load. ShowDetailed reads the remaining count from
 * DataManager. ShowCheck compares tjIndex with the static UITJ_DH.CurrCheckID, so RefreshCheck on
 * the list redraws the selection marker on every row after that ID changes. RefreshData repeats
 * only the remaining-count step. Item_TjBuyList fills the rows from a list, hides spare rows, and
 * hides itself when the list is empty.
 */
using UnityEngine;

public class Item_TjBuy : MonoBehaviour 
{
    private UISprite sprPingZhi;
    private UISprite sprIcon;
    private UITexture texture;
    private UILabel lab_Name;
    private UILabel lab_Cost;
    private UILabel lab_Num;
    private UISprite sprFlag;
    private GameObject objCheck;

    private bool bInit;
    /// <summary>
    /// Public so the selection ID can be matched against it; it is 0 after ShowEmpty.
    /// </summary>
    public uint tjIndex;
    /// <summary>
    /// Remaining count from GetPokedexDHNum; -1 leaves the count label blank.
    /// </summary>
    private int SYSL;

    PokedexInfo pokedexInfo = new PokedexInfo();
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        sprPingZhi = transform.FindChild("sprPingZhi").GetComponent<UISprite>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        texture = transform.FindChild("texture").GetComponent<UITexture>();
        lab_Name = transform.FindChild("lab_Name").GetComponent<UILabel>();
        lab_Cost = transform.FindChild("lab_Cost").GetComponent<UILabel>();
        lab_Num = transform.FindChild("lab_Num").GetComponent<UILabel>();
        sprFlag = transform.FindChild("sprFlag").GetComponent<UISprite>();
        objCheck = transform.FindChild("ObjCheck").gameObject;
    }

    public void Show(PokedexInfo thGoods)
    {
        InitComponent();
        pokedexInfo = thGoods;
        tjIndex = thGoods.index;
        Helper.SetSkillQualityName(sprPingZhi, thGoods.Quality);
        // The icon does not depend on the entry, so every row shows the same currency icon.
        sprIcon.spriteName = GameCurrency.GetCurrencyIcon(24);
        // Runs on the App singleton, so SetTexture is called when loading finishes, which may be
        // after Show has returned.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(thGoods.TextureName, SetTexture));

        lab_Name.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(thGoods.NameDes), (EMyColor)thGoods.Quality);

        lab_Cost.text = thGoods.BuyCost.ToString();

        // LimitType 0 hides the flag. 1 uses one tag sprite, and any other non-zero value uses the
        // other.
        if (thGoods.LimitType == 0)
        {
            sprFlag.gameObject.SetActive(false);
        }
        else
        {
            sprFlag.gameObject.SetActive(true);
            sprFlag.spriteName = thGoods.LimitType == 1 ? "lanwei_biaoqian03" : "lanwei_biaoqian02";
        }

        ShowDetailed();
        ShowCheck();
    }

    public void ShowDetailed()
    {
        InitComponent();
        SYSL = UnitySingleton<DataManager>.Instance.GetPokedexDHNum(tjIndex);
        // Example: SYSL 3 formats string 532711 with 3, while SYSL -1 clears the label.
        lab_Num.text = SYSL != -1 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(532711), SYSL) : string.Empty;
    }

    public void ShowCheck()
    {
        InitComponent();
        objCheck.SetActive(UITJ_DH.CurrCheckID == tjIndex);
    }

    void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture asset = request.GetAsset<Texture>();
        texture.mainTexture = asset;
    }

    public void RefreshData()
    {
        InitComponent();
        ShowDetailed();
    }

    public void ShowEmpty()
    {
        tjIndex = 0;
        pokedexInfo = new PokedexInfo();
        gameObject.SetActive(false);
    }
}

public class Item_TjBuyList : MonoBehaviour 
{
    private const int ItemMaxNum = 5;
    private bool bInit;
    private Item_TjBuy[] Item_TjBuy = new Item_TjBuy[ItemMaxNum];

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for (int i = 0; i < ItemMaxNum; i++)
        {
            // The lookup uses the original child names. It runs once, before SetData renames the
            // objects, so the renaming does not break it.
            Item_TjBuy[i] = transform.FindChild("Item_TjBuy_" + (i + 1)).GetComponent<Item_TjBuy>();
        }
    }

    public void SetData(System.Collections.Generic.List<PokedexInfo> tjList)
    {
        gameObject.SetActive(true);
        InitComponent();
        int emptyNum = 0;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < tjList.Count)
            {
                // Renames the slot after the entry index, so its object name follows the data
                // rather than the slot position.
                Item_TjBuy[i].gameObject.name = "Item_TjBuy_" + tjList[i].index;
                Item_TjBuy[i].Show(tjList[i]);
            }
            else
            {
                emptyNum++;
                Item_TjBuy[i].ShowEmpty();
            }
        }
        if (emptyNum >= ItemMaxNum)
        {
            Hide();
        }
    }

    public void RefreshData()
    {
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_TjBuy[i].RefreshData();
        }
    }

    /// <summary>
    /// Call after UITJ_DH.CurrCheckID changes so that the marker moves to the matching row.
    /// </summary>
    public void RefreshCheck()
    {
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_TjBuy[i].ShowCheck();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_TjBuy[i].ShowEmpty();
        }
    }
}
