/*
 * Builds a language picker and switches the game language on confirmation. The static Load stores
 * the language list, and the first Show clones the "Btn" template once per entry under the grid.
 * SetCheck places the "ck" marker on the button whose name matches a language, with the name "0"
 * read as the empty language code. A click marks the chosen language and, if it differs from the
 * current one, shows a confirm tip. OK calls RestLanguage, which sets the language, clears the
 * managers and loads the "restart" scene; any other answer moves the marker back. Load must run
 * before the first Show.
 */
using System;
using UnityEngine;

public class UILocalization : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and set only through Load. It stays null until then.
    /// </summary>
    private static XMLLocalization lanInfo;
    public static void Load(UnityEngine.Object text)
    {
        // Because of the as-cast, an object of any other type leaves lanInfo null, and Init then
        // builds no buttons.
        lanInfo = text as XMLLocalization;
    }

    private bool bInit = false;
    private Transform ck;
    private UIGrid grid;

    private static string curLanguage = string.Empty;

    /// <summary>
    /// Returns the first entry whose type equals the argument, or null if none matches. It assumes
    /// Load has already set lanInfo.
    /// </summary>
    private static LanInfo GetLanInfo(string type)
    {
        LanInfo info = null;
        for (int i = 0; i < lanInfo.lans.Count; i++)
        {
            if (type == lanInfo.lans[i].type)
            {
                info = lanInfo.lans[i];
                break;
            }
        }
        return info;
    }

    void Init()
    {
        if (bInit) return;
        // bInit is set before the null checks. A Show before Load therefore leaves the picker
        // empty for the life of this component, and grid stays null, so Show skips SetCheck.
        bInit = true;
        if (lanInfo == null) return;

        if (lanInfo.lans == null) return;

        GameObject goBtn = transform.FindChild("Btn").gameObject;
        Transform panel = transform.FindChild("Grid");
        grid = panel.GetComponent<UIGrid>();
        ck = transform.FindChild("ck");
        for (int i = 0; i < lanInfo.lans.Count; i++)
        {
            GameObject go = Instantiate(goBtn);
            // Each clone is named after its language type. SetCheck matches the current language
            // against these names.
            go.name = lanInfo.lans[i].type.ToString();
            go.transform.parent = panel;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(lanInfo.lans[i].desc);
            go.SetActive(true);
        }
        SetCheck();
        grid.Reposition();
    }

    public void Show()
    {
        Init();
        if (grid != null) SetCheck();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reparents the marker under the button and resets its local scale and position so it sits on
    /// that button. If no "ck" child was found, nothing happens.
    /// </summary>
    private void SetCheck(GameObject btn)
    {
        if (ck != null)
        {
            ck.parent = btn.transform;
            ck.localScale = Vector3.one;
            ck.localPosition = Vector3.zero;
            ck.gameObject.SetActive(true);

        }
    }
    /// <summary>
    /// A null argument means the current AppLocalization.Localization. For example, when
    /// Localization is "", the child named "0" gets the marker. If no child matches, the marker
    /// stays where it was.
    /// </summary>
    private void SetCheck(string checkName = null)
    {
        string itemNane = string.Empty;
        if (checkName == null) checkName = AppLocalization.Localization;

        for (int j = 0; j < grid.transform.childCount; j++)
        {
            itemNane = grid.transform.GetChild(j).name;
            if (itemNane == "0") itemNane = string.Empty;
            if (itemNane == checkName)
            {
                SetCheck(grid.transform.GetChild(j).gameObject);
                break;
            }
        }
    }

    public void _OnClick(string name)
    {

        // Unknown names are ignored. The marker moves at once, before any confirmation. Picking
        // the already active language does nothing more.
        LanInfo info = GetLanInfo(name);
        if (info != null)
        {
            // Stored in a static field because RestLanguage, which runs later from the tip
            // callback, reads it.
            curLanguage = info.type;
            if (curLanguage == "0") curLanguage = string.Empty;
            SetCheck(curLanguage);
            if (AppLocalization.Localization != curLanguage)
            {
                // The owned check picks the tip text: tip_switch when owned, tip_download
                // otherwise. Both tips report back to OnMessageEvent.
                if (AppLocalization.BeOwned(curLanguage))
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, info.tip_switch, MessageDisposType.NULL, new OnMessageEvent(OnMessageEvent), null);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, info.tip_download, MessageDisposType.NULL, new OnMessageEvent(OnMessageEvent), null);
                }
            }
        }
    }

    /// <summary>
    /// OK applies curLanguage. Any other button calls SetCheck() to put the marker back on the
    /// language still in use.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            RestLanguage();
        }
        else
        {
            SetCheck();
        }
    }

    private static void RestLanguage()
    {


        // Both server scene types are reset before the language is set. Player, trade and UI state
        // is then cleared, the "restart" scene is loaded and the socket is closed.
        SceneManager.CurServerSceneType = ServerSceneType.EMPTY;
        SceneManager.preServerSceneType = ServerSceneType.EMPTY;
        AppLocalization.SetLanguage(curLanguage);
        UICheckData.IsReStart = true;
        UnitySingleton<DataManager>.Instance.SetBaseLanguage();
        UnitySingleton<NetManager>.Instance.bReConnet = false;
        UnitySingleton<UIManager>.Instance.CloseAllUI();
        UnitySingleton<UIManager>.Instance.CloseAllCommon(true);
        UnitySingleton<BuildingManager>.Instance.RemoveAll();
        UnitySingleton<PlayerManager>.Instance.RemoveAll();
        UnitySingleton<PlayerManager>.Instance.ClearArenaStatue();
        UnitySingleton<DataManager>.Instance.ClearPlayerData();
        UnitySingleton<TradeManager>.Instance.ClearTradeInfo(true);
        UnitySingleton<TradeManager>.Instance.ClearTradeOccInfo();
        UnitySingleton<ActiveManager>.Instance.EndCheck();
        UnitySingleton<SceneManager>.Instance.LoadScene("restart", true);
        UnitySingleton<NetManager>.Instance.LS_SocketQuit();
        UnitySingleton<PlayerManager>.Instance.ClearMain();
    }

}
