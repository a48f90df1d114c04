/*
 * Shows the player's own entries in four slots, each with level, progress toward the next level
 * and a level-up button. Show records the index, the quality and the data, starts the texture
 * load, then calls ShowDetailed. ShowDetailed reads the player's record by index and decides the
 * label colours and whether the button is visible. A zero index, zero quality or empty data makes
 * ShowDetailed hide the row through ShowEmpty. OnClick publishes the index through the static
 * UITJ_TJ.showTuJianInfoNum, and UpLevel sends a level-up request for it. Item_myTjList maps a
 * list onto the slots and hides itself when nothing is filled.
 */
using UnityEngine;

public class Item_myTj : MonoBehaviour 
{
    private UISprite sprPingZhi;
    private UILabel lab_Lv;
    private UILabel lab_Name;
    private UILabel lab_JingDu;
    private UITexture texture;
    private GameObject Btn_UP;
    private UILabel lab_Up;

    private bool bInit;
    // 策划数据
    private uint tjIndex;
    private int tjQuality;

    PokedexInfo pokedexInfo = new PokedexInfo();
    /// <summary>
    /// Holds the last requested texture name so that the load callback can tell a current load from
    /// an outdated one.
    /// </summary>
    string swIconName = string.Empty;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        sprPingZhi = transform.FindChild("sprPingZhi").GetComponent<UISprite>();
        lab_Lv = transform.FindChild("lab_Lv").GetComponent<UILabel>();
        lab_Name = transform.FindChild("lab_Name").GetComponent<UILabel>();
        lab_JingDu = transform.FindChild("lab_JingDu").GetComponent<UILabel>();
        texture = transform.FindChild("texture").GetComponent<UITexture>();
        Btn_UP = transform.FindChild("Btn_UP").gameObject;
        lab_Up = Btn_UP.transform.FindChild("lab_Up").GetComponent<UILabel>();
    }

    public void Show(PokedexInfo thGoods)
    {
        InitComponent();
        pokedexInfo = thGoods;
        tjIndex = thGoods.index;
        tjQuality = thGoods.Quality;
        Helper.SetSkillQualityName(sprPingZhi, thGoods.Quality);
        swIconName = thGoods.TextureName;
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swIconName, LoadedHander));
        lab_Name.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(thGoods.NameDes), (EMyColor)thGoods.Quality);
        
        ShowDetailed();
        gameObject.SetActive(true);
    }

    public void ShowDetailed()
    {
        //只有当自己图鉴合理，且图鉴数据不为空 才会显示
        if (tjIndex == 0 || tjQuality == 0 || pokedexInfo.index == 0)
        {
            ShowEmpty();
            return;
        }
        // A null record means the player has no data for this entry, so the level shows as Lv.0
        // with 0 held, measured against the requirement for level 0.
        PlayerPokedexInfo info = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTjDataInfoByIndex(tjIndex);
        lab_Lv.text = info != null ? "Lv."+info.TuJianLv : "Lv.0";
        int curNum = info != null ? info.TuJianHaveNum : 0;
        int upNum = info != null ? pokedexInfo.GetNextLvCountByLv(info.TuJianLv) : pokedexInfo.GetNextLvCountByLv(0);
        // At or above MaxLevel only the held count is shown, with no target.
        if(info != null && info.TuJianLv >= pokedexInfo.MaxLevel)
        {
            lab_JingDu.text = curNum.ToString();
        }
        else
        {
            // Example: 3 held with 5 needed shows a red "3/5". With 5 or more held, the held count
            // turns green.
            lab_JingDu.text = curNum < upNum ? "[ff0000]" + curNum + "[-]/" + upNum : "[96ff00]" + curNum + "[-]/" + upNum;
        }

        // Text 100076 is shown when the player has a record above level 0; otherwise text 100314
        // is shown.
        lab_Up.text = info != null && info.TuJianLv > 0 ? UnitySingleton<DataManager>.Instance.GetString(100076)
                            : UnitySingleton<DataManager>.Instance.GetString(100314);

        // The button appears only when a record exists, the count reaches the next requirement and
        // the level is below MaxLevel, so an entry with no record never shows it.
        Btn_UP.SetActive(info != null && curNum >= upNum && info.TuJianLv < pokedexInfo.MaxLevel);
    }

    /// <summary>
    /// this != null uses Unity's destroyed-object check, so a load finishing after this row is
    /// destroyed is ignored. When an earlier Show asked for a different texture, the loaded asset's
    /// name no longer matches swIconName; the asset is then destroyed instead of being displayed.
    /// </summary>
    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        if (this != null && request != null)
        {
            Texture asset = request.GetAsset<Texture>();
            if (asset != null && asset.name == swIconName)
            {
                texture.mainTexture = asset;
                texture.enabled = true;
            }
            else if (asset != null && asset.name != swIconName)
            {
                // 卸载下来可以删除
                DestroyImmediate(asset, true);
            }
        }
    }

    public void RefreshData()
    {
        InitComponent();
        ShowDetailed();
    }

    /// <summary>
    /// Sends tjIndex with no client-side check of level or count; the button's visibility is the
    /// only gate.
    /// </summary>
    public void UpLevel()
    {
        MSGC2S_POKEDEX_LEVELUP msg = new MSGC2S_POKEDEX_LEVELUP();
        msg.id = tjIndex;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public void OnClick()
    {
        UITJ_TJ.showTuJianInfoNum = tjIndex;
    }

    /// <summary>
    /// Also clears tjQuality, so the guard in ShowDetailed hides the row on any later refresh.
    /// </summary>
    public void ShowEmpty()
    {
        tjIndex = 0;
        tjQuality = 0;
        pokedexInfo = new PokedexInfo();
        gameObject.SetActive(false);
    }
}

public class Item_myTjList : MonoBehaviour
{
    private const int ItemMaxNum = 4;
    private bool bInit;
    private Item_myTj[] Item_myTJ = new Item_myTj[ItemMaxNum];

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for(int i = 0;i < ItemMaxNum;i++)
        {
            Item_myTJ[i] = transform.FindChild("Item_myTj_" + (i + 1)).GetComponent<Item_myTj>();
        }
    }

    public void SetData(System.Collections.Generic.List<PokedexInfo> tjList)
    {
        gameObject.SetActive(true);
        InitComponent();
        int emptyNum = 0;
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < tjList.Count )
            {
                // The object name follows the entry index; the child lookup in InitComponent has
                // already run by this point, so renaming is harmless.
                Item_myTJ[i].gameObject.name = "Item_myTj_" + tjList[i].index;
                Item_myTJ[i].Show(tjList[i]);
            }
            else
            {
                emptyNum++;
                Item_myTJ[i].ShowEmpty();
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
            Item_myTJ[i].RefreshData();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myTJ[i].ShowEmpty();
        }
    }

}
