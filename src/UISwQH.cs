/*
 * Shows one item at a given level: current property values, next-level values while below the
 * item's maxLv, name and level text, and one or two currency costs showing owned versus needed
 * amounts. It also loads the icon and background textures asynchronously. _SendMsg checks the cost
 * flags and the server-side level before sending the item's id. Once other code stores a reply in
 * the static qhMsg and sets IsRefreshUI, FixedUpdate redraws at that reply's level and plays the
 * effect.
 */
using UnityEngine;

public class UISwQH : MonoBehaviour
{
    public static bool IsRefreshUI = false;
    ShengWuInfo curSWInfo = new ShengWuInfo();
    SWlevelInfo nexLvInof = new SWlevelInfo();
    SWlevelInfo lvInfo = new SWlevelInfo();
    ShengWuType swtype = new ShengWuType();
    bool bInit = false;
    UILabel lablv;
    UILabel labname;
    UILabel labatk;
    UILabel labhp;
    UILabel labdef;
    UILabel labHP;//当前属性生命
    UILabel labDEF;//当前属性物防
    UILabel labATK;//当前属性攻击
    UITexture texBG;//背景图片
    UITexture texIcon;//ICon
    GameObject objgood;
    //goods1 goods2
    UILabel labnum1;
    UILabel labnum2;
    GameObject obj_jt;
    GameObject obj_next;
    Item_Good good1;
    Item_Good good2;
    ParticleSystem effectQH;
    bool IsCanQH1 = false;
    bool IsCanQH2 = false;
    string swIconName = string.Empty;
    string swbgName = string.Empty;
    /// <summary>
    /// Last level-up reply, shared statically. GetCurSwLv uses it only when its index matches the
    /// shown item.
    /// </summary>
    public static MSGS2C_SHENGWU_LVUP qhMsg = new MSGS2C_SHENGWU_LVUP();
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lablv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labname = transform.FindChild("Lab_name").GetComponent<UILabel>();
        labatk = transform.FindChild("obj_Next/Lab_atk").GetComponent<UILabel>();
        labATK = transform.FindChild("Lab_ATK").GetComponent<UILabel>();
        labhp = transform.FindChild("obj_Next/Lab_hp").GetComponent<UILabel>();
        labHP = transform.FindChild("Lab_HP").GetComponent<UILabel>();
        labdef = transform.FindChild("obj_Next/Lab_def").GetComponent<UILabel>();
        labDEF = transform.FindChild("Lab_DEF").GetComponent<UILabel>();
        texBG = transform.FindChild("Texture_BG").GetComponent<UITexture>();
        texIcon = transform.FindChild("Tex_Icon").GetComponent<UITexture>();
        objgood = transform.FindChild("goods2").gameObject;
        obj_jt = transform.FindChild("Frame/bg_jts").gameObject;
        obj_next = transform.FindChild("obj_Next").gameObject;
        good1 = transform.FindChild("goods1").GetComponent<Item_Good>();
        good2 = transform.FindChild("goods2").GetComponent<Item_Good>();
        labnum1 = transform.FindChild("goods1/Lab_num").GetComponent<UILabel>();
        labnum2 = transform.FindChild("goods2/Lab_num").GetComponent<UILabel>();
        effectQH = transform.FindChild("qianghua_effect").GetComponent<ParticleSystem>();
    }

    public void ShowUI(ShengWuInfo swInfo, int lv)
    {
        Init();
        this.gameObject.SetActive(true);
        curSWInfo = swInfo;
        swtype = DataManager.Instance.GetSwTypeByID(swInfo.type);
        // Missing level data stops the method after activation, leaving the earlier labels in
        // place.
        lvInfo = swInfo.GetOneSWLvInfoByLv(lv);
        if (lvInfo == null)
        {
            return;
        }
        //当前等级大于配置的默认满等不显示下级属性信息
        if (lv < swInfo.maxLv)
        {
            // The current and next rows are both filled from the same three property ids, each id
            // feeding its matching pair of labels.
            nexLvInof = swInfo.GetOneSWLvInfoByLv(lv + 1);
            if (nexLvInof == null)
            {
                return;
            }
            labhp.text = nexLvInof.GetSWProValueByType(6503).ToString();
            labatk.text = nexLvInof.GetSWProValueByType(6501).ToString();
            labdef.text = nexLvInof.GetSWProValueByType(6502).ToString();
            labHP.text = lvInfo.GetSWProValueByType(6503).ToString();
            labATK.text = lvInfo.GetSWProValueByType(6501).ToString();
            labDEF.text = lvInfo.GetSWProValueByType(6502).ToString();
            obj_jt.SetActive(true);
            obj_next.SetActive(true);
        }
        else
        {
            // At max level only the current values are shown, each followed by a looked-up string.
            // The arrow and the next-level group are hidden.
            labHP.text = string.Format(lvInfo.GetSWProValueByType(6503) + DataManager.Instance.GetString(900272));
            labATK.text = string.Format(lvInfo.GetSWProValueByType(6501) + DataManager.Instance.GetString(900272));
            labDEF.text = string.Format(lvInfo.GetSWProValueByType(6502) + DataManager.Instance.GetString(900272));
            obj_next.SetActive(false);
            obj_jt.SetActive(false);
        }
        lablv.text = string.Format(DataManager.Instance.GetString(900267),lv);
        labname.text = DataManager.Instance.GetString(swInfo.nameId);
        if (lvInfo.swqhList.Count > 0)
        {
            for (int i = 0; i < lvInfo.swqhList.Count; ++i)
            {
                if (lvInfo.swqhList[i].id == 1)
                {
                    GoodsData goods = GoodsManager.Instance.GetGoods(lvInfo.swqhList[i].goodid);
                    good1.SetData(goods);
                    // The owned amount comes from the currency mapped from hbType, not from
                    // inventory. An unmapped hbType queries EML_MAX.
                    uint nowNum = GameCurrency.GetCurrency(GetEMoneyListType(lvInfo.swqhList[i].hbType));
                    IsCanQH1 = nowNum >= lvInfo.swqhList[i].nNum;
                    if (IsCanQH1)
                    {
                        labnum1.text = string.Format(nowNum + "/" + lvInfo.swqhList[i].nNum);
                    }
                    else
                    {
                        labnum1.text = string.Format("[FF0000]" + nowNum + "[-]/" + lvInfo.swqhList[i].nNum);
                    }
                }
                if (lvInfo.swqhList[i].id == 2)
                {
                    GoodsData goods = GoodsManager.Instance.GetGoods(lvInfo.swqhList[i].goodid);
                    good2.SetData(goods);
                    uint nowNum = GameCurrency.GetCurrency(GetEMoneyListType(lvInfo.swqhList[i].hbType));
                    IsCanQH2 = nowNum >= lvInfo.swqhList[i].nNum;
                    if (IsCanQH2)
                    {
                        labnum2.text = string.Format(nowNum + "/" + lvInfo.swqhList[i].nNum);
                    }
                    else
                    {
                        labnum2.text = string.Format("[FF0000]" + nowNum + "[-]/" + lvInfo.swqhList[i].nNum);
                    }
                }
            }
            // The second cost slot is shown only when at least two entries exist.
            objgood.SetActive(lvInfo.swqhList.Count >= 2);
        }
        else
        {
            good1.ShowEmpty(null);
            objgood.SetActive(false);
        }
        swIconName = curSWInfo.texName;
        swbgName = swtype.texBG;
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swIconName, LoadedHander));
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swbgName, LoadedHander1));
    }

    /// <summary>
    /// Maps hbType 17..20 onto the four EML_SWHB currencies in order, so 19 gives EML_SWHB3. Any
    /// other value returns EML_MAX.
    /// </summary>
    EMoneyList GetEMoneyListType(int type)
    {
        if (type == 17)
        {
            return EMoneyList.EML_SWHB1;
        }
        else if(type == 18)
        {
            return EMoneyList.EML_SWHB2;
        }
        else if (type == 19)
        {
            return EMoneyList.EML_SWHB3;
        }
        else if (type == 20)
        {
            return EMoneyList.EML_SWHB4;
        }
        return EMoneyList.EML_MAX;
    }

    private void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // The icon is applied only when its name matches the latest request; otherwise the texture
        // is destroyed along with its asset. A destroyed component makes the callback a no-op.
        if (this == null)
        {
            return;
        }
        if (request != null)
        {
            Texture temp = request.GetAsset<Texture>();
            if ((temp != null) && (temp.name == swIconName))
            {
                texIcon.mainTexture = temp;

                texIcon.enabled = true;
            }
            else if ((temp != null) && (temp.name != swIconName))
            {
                Object.DestroyImmediate(temp, true);
            }
        }
    }
    /// <summary>
    /// Background counterpart of LoadedHander; it applies the texture when its name matches
    /// swbgName.
    /// </summary>
    private void LoadedHander1(AssetBundleLoadAssetOperation request)
    {
        if (this == null)
        {
            return;
        }
        if (request != null)
        {
            Texture temp = request.GetAsset<Texture>();
            if ((temp != null) && (temp.name == swbgName))
            {
                texBG.mainTexture = temp;

                texBG.enabled = true;
            }
            else if ((temp != null) && (temp.name != swIconName))
            {
                Object.DestroyImmediate(temp, true);
            }
        }
    }

    public void _SendMsg()
    {
        // The cost checks use flags from the last ShowUI: two entries need both flags, one entry
        // needs the first, and other counts skip the check.
        if (lvInfo.swqhList.Count == 2)
        {
            if (!IsCanQH1 || !IsCanQH2)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900274));
                return;
            }
        }
        if (lvInfo.swqhList.Count == 1)
        {
            if (!IsCanQH1)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900274));
                return;
            }
        }
        // The level check reads the player's server record, not the level last displayed.
        if (PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(curSWInfo.id).swLv >= curSWInfo.maxLv)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900277));
            return;
        }
        MSGC2S_SHENGWU_LVUP msg = new MSGC2S_SHENGWU_LVUP();
        msg.index = curSWInfo.id;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Returns the reply's level for the shown item, or 0 when there is no reply or it belongs to a
    /// different item.
    /// </summary>
    int GetCurSwLv()
    {
        if ((qhMsg != null) && (qhMsg.index == curSWInfo.id))
        {
            return qhMsg.level;
        }
        else
        {
            return 0;
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            // Redraws the stored item at the reply's level, then plays the particle effect.
            ShowUI(curSWInfo, GetCurSwLv());
            effectQH.Play();
        }
    }
}
