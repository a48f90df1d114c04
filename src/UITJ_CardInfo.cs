/*
 * Fills and shows a detail view for one catalogue card found by index: its quality sprite, its
 * name coloured by quality, its source text, a scrollable story and a scrollable list of bonus
 * properties at the player's level for that card. Show and Hide both call Init first, so child
 * references are looked up once, on first use. The card texture arrives later through
 * LoadedHander, which checks it against the icon name stored by the latest Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITJ_CardInfo : MonoBehaviour
{
    private bool bInit = false;

    private UISprite sprPingZhi;
    private UITexture texture;

    private UIPanel panelAdd;
    private SpringPanel springAdd;
    private UILabel lab_Add;

    private UIPanel panelStory;
    private SpringPanel springStory;
    private UILabel lab_Story;

    private UILabel lab_Name;
    private UILabel lab_LaiYuan;

    private string swIconName = string.Empty;

    void Init()
    {
        if (bInit) { return; }
        bInit = true;
        sprPingZhi = transform.FindChild("sprPingZhi").GetComponent<UISprite>();
        texture = transform.FindChild("texture").GetComponent<UITexture>();

        panelAdd = transform.FindChild("PanelAdd").GetComponent<UIPanel>();
        springAdd = transform.FindChild("PanelAdd").GetComponent<SpringPanel>();
        lab_Add = transform.FindChild("PanelAdd/lab_Add").GetComponent<UILabel>();

        panelStory = transform.FindChild("ObjStory/Panel").GetComponent<UIPanel>();
        springStory = transform.FindChild("ObjStory/Panel").GetComponent<SpringPanel>();
        lab_Story = transform.FindChild("ObjStory/Panel/lab_Story").GetComponent<UILabel>();

        lab_Name = transform.FindChild("lab_Name").GetComponent<UILabel>();
        lab_LaiYuan = transform.FindChild("lab_LaiYuan").GetComponent<UILabel>();
    }

    /// <summary>
    /// 拿到卡片信息等等
    /// </summary>
    /// <param name="index">图鉴表的索引</param>
    public void Show(uint index)
    {
        Init();

        PokedexInfo pokedexInfo = UnitySingleton<DataManager>.Instance.GetPokedexInfoByIndex(index);

        // An unknown index hides the view rather than leaving the previous card's data on screen.
        if (pokedexInfo == null) { Hide(); return; }

        Helper.SetSkillQualityName(sprPingZhi, pokedexInfo.Quality);

        // Kept so that LoadedHander can tell whether a texture that arrives later still belongs to
        // the card shown now; a second Show before the first load ends makes the older result
        // mismatch.
        swIconName = pokedexInfo.TextureName;
        // The coroutine runs on the App singleton, not on this component, so the load keeps going
        // even if this view is deactivated first.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swIconName, LoadedHander));
        
        lab_Name.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.NameDes), (EMyColor)pokedexInfo.Quality);
        lab_LaiYuan.text = UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.FromDes);
        lab_Story.text = UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.StoryDes);

        // The spring is stopped so no scroll animation is left running, and the position and clip
        // offset are put back so each card's story starts from the same place.
        springStory.enabled = false;
        panelStory.transform.localPosition = new Vector3(-238, -70, 0);
        panelStory.clipOffset = Vector2.zero;

        PlayerPokedexInfo playerpokedexInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTjDataInfoByIndex(index);
        // A card the player has not collected yet falls back to the level-1 property list.
        List<PropertyBase> po = playerpokedexInfo != null ? pokedexInfo.GetCurrLvProByLv(playerpokedexInfo.TuJianLv) : pokedexInfo.GetCurrLvProByLv(1);
        string addString = string.Empty;

        for (int i = 0; i < po.Count; i++)
        {
            // Only property types 7010 to 7030 inclusive are listed.
            if (po[i].Type < 7010 || po[i].Type > 7030)
            {
                continue;
            }
            // The newline goes before every entry except the first, so the text never ends with a
            // line break.
            if (!string.IsNullOrEmpty(addString))
            {
                addString += "\n";
            }
            addString += string.Format("{0}+[96ff00]{1}[-]", UnitySingleton<DataManager>.Instance.GetAddtionProName(po[i].Type),
                UnitySingleton<DataManager>.Instance.GetAddtionProValue(po[i].Type, po[i].Value, 1));
        }
        // Collected cards put the player's level and the bonus text into one localized format;
        // uncollected cards use another format with level 0.
        lab_Add.text = playerpokedexInfo != null ?
            string.Format(UnitySingleton<DataManager>.Instance.GetString(532706), playerpokedexInfo.TuJianLv, addString) :
            string.Format(UnitySingleton<DataManager>.Instance.GetString(532707), 0, addString);//还没收集显示的文本

        springAdd.enabled = false;
        panelAdd.transform.localPosition = new Vector3(15, 240, 0);
        panelAdd.clipOffset = Vector2.zero;

        gameObject.SetActive(true);
    }
    
    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded null check makes a callback that arrives after this component is
        // destroyed do nothing.
        if (this != null && request != null)
        {
            Texture texture = request.GetAsset<Texture>();

            if (texture != null && texture.name == swIconName)
            {
                this.texture.mainTexture = texture;
                this.texture.enabled = true;
            }
            else if (texture != null && texture.name != swIconName)
            {
                // A texture from an older request is destroyed, asset included, instead of being
                // shown.
                DestroyImmediate(texture, true);
            }
        }
    }

    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }

    #region OnClickEvent
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }
    #endregion
}
