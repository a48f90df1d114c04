/*
 * Fills a detail panel for one item: property labels coloured by how close each value is to its
 * configured maximum, a summed score, one or two material slots showing owned versus needed
 * counts, and an icon and background loaded asynchronously. ShowUI builds all of this from a
 * ShengWuInfo plus the player's server record. _SendMsg sends the item's id once the material
 * flags recorded by ShowUI pass. Other code sets the static IsRefreshUI, and FixedUpdate then
 * redraws with the stored item and plays the particle effect. allScore only accumulates inside
 * ShowUI; Hide and FixedUpdate zero it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISwHL : MonoBehaviour
{
    ServerSWInfo sSwInfos = new ServerSWInfo();
    List<SwPropertyBase> sSwPropList = new List<SwPropertyBase>();
    bool bInit = false;
    public static bool IsRefreshUI = false;
    UILabel labvalue;
    UILabel[] labPros = new UILabel[4];
    UITexture texBG;//背景图片
    UITexture texIcon;//ICon
    GameObject objgoods;
    Item_Good goods1;
    Item_Good goods2;
    UILabel labnum1;
    UILabel labnum2;
    ParticleSystem effectHL;
    ShengWuInfo SInfo = new ShengWuInfo();
    ShengWuType swtype = new ShengWuType();
    /// <summary>
    /// Set by ShowUI from the material counts for slots 1 and 2, and read by _SendMsg.
    /// </summary>
    bool IsCanHL1 = false;
    bool IsCanHL2 = false;
    /// <summary>
    /// Names of the textures last requested. The load callbacks compare against these to drop
    /// results from earlier requests.
    /// </summary>
    string swIconName = string.Empty;
    string swbgName = string.Empty;
    float allScore = 0;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labvalue = transform.FindChild("Lab_value").GetComponent<UILabel>();
        for (int i = 0; i < 4; ++i)
        {
            labPros[i] = transform.FindChild("Lab_" + (i + 1)).GetComponent<UILabel>();
        }
        texBG = transform.FindChild("Texture_BG").GetComponent<UITexture>();
        texIcon = transform.FindChild("Tex_Icon").GetComponent<UITexture>();
        objgoods = transform.FindChild("goods2").gameObject;
        goods1 = transform.FindChild("goods1").GetComponent<Item_Good>();
        goods2 = transform.FindChild("goods2").GetComponent<Item_Good>();
        labnum1 = transform.FindChild("goods1/Lab_num").GetComponent<UILabel>();
        labnum2 = transform.FindChild("goods2/Lab_num").GetComponent<UILabel>();
        effectHL = transform.FindChild("huanling_effect").GetComponent<ParticleSystem>();
    }
    public void ShowUI(ShengWuInfo swInfo)
    {
        Init();
        this.gameObject.SetActive(true);
        SInfo = swInfo;
        swtype = DataManager.Instance.GetSwTypeByID(swInfo.type);
        sSwInfos = PlayerManager.Instance.MainPlayer.GetServerSwInfoByID(swInfo.id);
        // Without a server record the panel is shown, but no labels are refreshed.
        if (sSwInfos == null)
        {
            return;
        }
        sSwPropList = sSwInfos.sSwhlInfo;
        List<SWHLInfos> temp = swInfo.hlProInfo.proList;
        int nValue = 0;
        // Server and configured properties are matched by position. A label is written only when
        // the types at the same index agree.
        if (sSwPropList != null)
        {
            for (int x = 0; x < sSwPropList.Count; ++x)
            {
                if ((sSwPropList[x].Type == temp[x].type) && (sSwPropList[x].Value > 0))
                {
                    allScore += GetOneHLScore(sSwPropList[x].Type, sSwPropList[x].Value);
                    // Percent of the configured maximum, truncated. Value 30 with MaxVa 120 gives
                    // 25, which GetLabColorByValue maps to 3.
                    nValue = (int)((sSwPropList[x].Value / (float)temp[x].MaxVa) * 100);
                    if (IsFloatByType(sSwPropList[x].Type))
                    {
                        labPros[x].text = string.Format(MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[x].pLanID), (sSwPropList[x].Value / 10) + "%"), (EMyColor)GetLabColorByValue(nValue))+"(" + nValue + "%)");
                    }
                    else
                    {
                        labPros[x].text = string.Format(MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[x].pLanID), sSwPropList[x].Value), (EMyColor)GetLabColorByValue(nValue)) + "(" + nValue + "%)");
                    }

                }
                // A zero value shows the configured IVa in gray, with a looked-up string appended
                // instead of a percentage.
                if ((sSwPropList[x].Type == temp[x].type) && (sSwPropList[x].Value == 0))
                {
                    if (IsFloatByType(sSwPropList[x].Type))
                    {
                        labPros[x].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[x].pLanID), (temp[x].IVa / 10) + "%" + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                    }
                    else
                    {
                        labPros[x].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[x].pLanID), temp[x].IVa + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                    }
                }
            }
        }
        else
        {
            // With no server properties at all, every configured property is shown in the
            // zero-value gray form.
            for (int i = 0; i < temp.Count; i++)
            {
                if (IsFloatByType(temp[i].type))
                {
                    labPros[i].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[i].pLanID), (temp[i].IVa / 10) + "%" + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                }
                else
                {
                    labPros[i].text = MyColor.SetColor(string.Format(DataManager.Instance.GetString(temp[i].pLanID), temp[i].IVa + DataManager.Instance.GetString(900271)), EMyColor.GRAY);
                }
            }
        }
        if (swInfo.swhlList.Count > 0)
        {
            for (int i = 0; i < swInfo.swhlList.Count; ++i)
            {
                // Entries are routed to slots by id: id 1 fills goods1 and labnum1, and id 2 fills
                // goods2 and labnum2.
                if (swInfo.swhlList[i].id == 1)
                {
                    GoodsData goods = GoodsManager.Instance.GetGoods(swInfo.swhlList[i].goodid);
                    goods1.SetData(goods);
                    uint nowNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(goods.GoodsName);
                    // The owned count is looked up by goods name. When it falls short, NGUI colour
                    // markup turns the owned number red.
                    IsCanHL1 = nowNum >= swInfo.swhlList[i].needNum;
                    if (IsCanHL1)
                    {
                        labnum1.text = string.Format(nowNum + "/" + swInfo.swhlList[i].needNum);
                    }
                    else
                    {
                        labnum1.text = string.Format("[FF0000]" + nowNum + "[-]/" + swInfo.swhlList[i].needNum);
                    }
                }
                if (swInfo.swhlList[i].id == 2)
                {
                    GoodsData goods = GoodsManager.Instance.GetGoods(swInfo.swhlList[i].goodid);
                    goods2.SetData(goods);
                    uint nowNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(goods.GoodsName);
                    IsCanHL2 = nowNum >= swInfo.swhlList[i].needNum;
                    if (IsCanHL2)
                    {
                        labnum2.text = string.Format(nowNum + "/" + swInfo.swhlList[i].needNum);
                    }
                    else
                    {
                        labnum2.text = string.Format("[FF0000]" + nowNum + "[-]/" + swInfo.swhlList[i].needNum);
                    }
                }
            }
            // The second slot is shown only when at least two entries exist.
            objgoods.SetActive(swInfo.swhlList.Count >= 2);
        }
        else
        {
            goods1.ShowEmpty(null);
            objgoods.SetActive(false);
        }
        labvalue.text = ((int)allScore).ToString();
        swIconName = SInfo.texName;
        swbgName = swtype.texBG;
        // The coroutines run on App.Instance, so they continue even if this panel is deactivated;
        // the callbacks check for a destroyed component.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swIconName, LoadedHander));
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(swbgName, LoadedHander1));
    }
    /// <summary>
    /// Maps a percentage to a colour code in bands of 20, with the upper bound included. 40 gives
    /// 3, 41 gives 4, and 0 or below falls through to 9.
    /// </summary>
    int GetLabColorByValue(int value)
    {
        if ((value > 0)&&(value<=20))
        {
            return 1;//白
        }
        else if ((value>20)&&(value<=40))
        {
            return 3;//绿
        }
        else if ((value>40)&&(value<=60))
        {
            return 4;//蓝
        }
        else if ((value>60)&&(value<=80))
        {
            return 5;//紫
        }
        else if (value>80)
        {
            return 6;//橙
        }
        return 9;//灰
    }
    /// <summary>
    /// Types in this fixed set are displayed divided by 10 with a percent sign, and they are scored
    /// on the divided value.
    /// </summary>
    bool IsFloatByType(int type)
    {
        bool IsF = false;
        if (type == 6508 || type == 6510 || type == 6511 || type == 6513 || type == 6514 || type == 6515 || type == 6516 || type == 6517 || type == 6518 || type == 6519 || type == 6520 || type == 6521 || type == 6522 || type == 6523 || type == 6524)
        {
            IsF = true;
        }
        return IsF;
    }
    /// <summary>
    /// Score for one property from DataManager. For the types above the value is integer-divided by
    /// 10 first, so 35 is scored as 3.
    /// </summary>
    float GetOneHLScore(int type, int value)
    {
        float Score = 0;
        if (IsFloatByType(type))
        {
            Score = DataManager.Instance.GetPropertyScore(type, value / 10);
        }
        else
        {
            Score = DataManager.Instance.GetPropertyScore(type, value);
        }
        return Score;
    }
    /// <summary>
    /// With two material entries both flags must be set; with one entry only the first must be. Any
    /// other count skips the check and sends.
    /// </summary>
    public void _SendMsg()
    {
        if (SInfo.swhlList.Count == 2)
        {
            if (!IsCanHL1 || !IsCanHL2)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900275));
                return;
            }
        }
        if (SInfo.swhlList.Count == 1)
        {
            if (!IsCanHL1)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900275));
                return;
            }
        }
        MSGC2S_SHENGWU_HUANLING msg = new MSGC2S_SHENGWU_HUANLING();
        msg.index = SInfo.id;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    public void ShowHelp()
    {
        UIManager.Instance.ShowHelp(11100042, 100242, NGUIText.Alignment.Left);
    }
    public void Hide()
    {
        allScore = 0;
        this.gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            allScore = 0;
            ShowUI(SInfo);
            effectHL.Play();
        }
    }

    private void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded equality reports a destroyed component as null, so a load that
        // finishes after destruction does nothing.
        if (this == null)
        {
            return;
        }
        if (request != null)
        {
            // The icon is applied only if its name matches the latest request. A texture with any
            // other name is destroyed, with asset destruction allowed.
            Texture temp = request.GetAsset<Texture>();
            if ((temp != null) && (temp.name == swIconName))
            {
                texIcon.mainTexture = temp;

                texIcon.enabled = true;
            }
            else if((temp != null) && (temp.name != swIconName))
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
}
