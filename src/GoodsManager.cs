/*
 * Holds the item table loaded from GoodsSet assets and the drop objects currently spawned in the
 * scene. Load_Goods passes each asset to OnGoodsXmlRead, which fills a name-to-id map and an
 * id-to-GoodsData map. Most lookups turn a name into an id through GetGoodsIndex, then read one
 * field of GoodsData, logging and returning a default on a miss. CreateDrop creates drops when the
 * server reports them and tracks them in a Hashtable by drop id; DeleteDropGoods or
 * ClearAllDropGoods destroys them. Init must run before any drop method, because it creates that
 * table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoodsManager : UnitySingleton<GoodsManager>, IManager
{
    /// <summary>
    /// Maps a uint drop id to its DropGoods component; it stays null until Init runs, so the drop
    /// methods throw if called before then.
    /// </summary>
    private Hashtable DropGoodsList;

    private Dictionary<string, int> GoodsIDList = new Dictionary<string, int>();                //物品名称-ID索引
    private Dictionary<int, GoodsData> GoodsInfo = new Dictionary<int, GoodsData>();            //物品信息

    /// <summary>
    /// For an unknown positive id this logs and falls back to the entry stored under 33155. An
    /// unknown id of zero or below, or a missing fallback entry, yields null, so GetGoods(-5)
    /// returns null even when 33155 is loaded.
    /// </summary>
    public GoodsData GetGoods(int id)
    {
        if (GoodsInfo.ContainsKey(id))
        {
            return GoodsInfo[id];
        }
        if (LOG.LogError)
        {
            Debug.LogError("GoodsData Can't find id: " + id);
        }
        if (id > 0 && GoodsInfo.ContainsKey(33155))
        {
            return GoodsInfo[33155];
        }
        return null;
    }

    /// <summary>
    /// Unlike GetGoods, no fallback entry is used here: an unknown id gives an empty string.
    /// </summary>
    public string GetGoodsOrcName(int id)
    {
        if (GoodsInfo.ContainsKey(id))
        {
            return GoodsInfo[id].GoodsName;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GoodsData Can't find id: " + id);
        }
        return string.Empty;
    }

    /// <summary>
    /// An unknown name becomes id 0 through GetGoodsIndex, which logs once; unless some item has id
    /// 0, the int overload then logs again and returns 0. The other string overloads below take the
    /// same two-step path.
    /// </summary>
    public int GetGoodsLevel(string orgName)
    {
        return this.GetGoodsLevel(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsLevel(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].LevelLimit;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetGoodsMaxUpLevel(int id)
    {
        if (GoodsInfo.ContainsKey(id))
        {
            return GoodsInfo[id].MaxUpgradeLevel;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsMaxUpLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetGoodsStepLv(string orgName)
    {
        return this.GetGoodsStepLv(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsPeiShiExp(string orgName)
    {
        return this.GetGoodsPeiShiExp(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsPeiShiExpConst(string orgName)
    {
        return this.GetGoodsPeiShiExpConst(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsPeiShiExpCanAdd(string orgName)
    {
        return this.GetGoodsPeiShiExpCanAdd(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsStepLv(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].StepLv;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetGoodsPeiShiExp(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].OrnamentBaseExp;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetGoodsPeiShiExpConst(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].OrnamentAddCost;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetGoodsPeiShiExpCanAdd(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].OrnamentCanAdd;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public EQUIP_PeiShiPOS GetGoodsPeiShiPos(string orgName)
    {
        return this.GetGoodsPeiShiPos(this.GetGoodsIndex(orgName));
    }

    public EQUIP_PeiShiPOS GetGoodsPeiShiPos(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].OrnamentPos;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return EQUIP_PeiShiPOS.ORNAMENT_POS_UNKNOW;
    }

    public int GetGoodsPeiShiCanUP(string orgName)
    {
        return this.GetGoodsPeiShiCanUP(this.GetGoodsIndex(orgName));
    }

    public int GetGoodsPeiShiCanUP(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].CondRoomCanUP;
        }
        if (LOG.LogError)
        {
            Debug.LogError("GetGoodsLevel Can't find id: " + id);
        }
        return 0;
    }

    public int GetModelID(int goodsindex)
    {
        if (this.GoodsInfo.ContainsKey(goodsindex))
        {
            return this.GoodsInfo[goodsindex].Modelid;
        }
        return 0;
    }

    public int GetWeaponModelID(int ID)
    {
        return this.GetModelID(ID);
    }

    //根据武器ID和性别获取模型ID
    public int GetModelIDBySex(int id, byte sex)
    {
        return this.GetModelID(id);
    }

    public int GetStarLv(int id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            return this.GoodsInfo[id].StarLv;
        }
        return 0;
    }

    /// <summary>
    /// Reports which of the item's two suit slots matches suit_id: 1 for SuitID1, 2 for SuitID2, 0
    /// for no match or an unknown id. SuitID1 is checked first, so an item whose two slots hold the
    /// same suit gives 1.
    /// </summary>
    public int GetSuitLv(int id, int suit_id)
    {
        if (this.GoodsInfo.ContainsKey(id))
        {
            if (suit_id == this.GoodsInfo[id].SuitID1)
            {
                return 1;
            }
            if (suit_id == this.GoodsInfo[id].SuitID2)
            {
                return 2;
            }
        }
        return 0;
    }



    /// <summary>
    /// An unknown name logs and then asks for id 33155, so it returns that fallback entry, or null
    /// after a second log when that entry is not loaded.
    /// </summary>
    public GoodsData GetGoods(string oldname)
    {
        if (GoodsIDList.ContainsKey(oldname))
        {
            int id = GoodsIDList[oldname];

            return GetGoods(id);
        }

        if (LOG.LogError)
        {
            Debug.LogError("GoodsData Can't find name: " + oldname);
        }

        return GetGoods(33155);
    }

    /// <summary>
    /// Returns 0 for an unknown name, and the int overloads treat that 0 as just another id to look
    /// up.
    /// </summary>
    public int GetGoodsIndex(string orgName)
    {
        if (GoodsIDList.ContainsKey(orgName))
        {
            return GoodsIDList[orgName];
        }

        if (LOG.LogError)
        {
            Debug.LogError("GoodsData Can't find name: " + orgName);
        }

        return 0;
    }

    //和添加属性key value
    public EnchantInfo AddInfoToEnchantInfo(PropertyBase aInfo)
    {
        // Only Type and Value are copied into the new EnchantInfo; Value2 is not carried over.
        EnchantInfo tempInfo = new EnchantInfo();
        tempInfo.type = aInfo.Type;
        tempInfo.value = aInfo.Value;

        return tempInfo;
    }

    //获得物品品质
    public int GetGoodsQuality(string orgName)
    {
        // Because GetGoods(string) falls back to the 33155 entry, an unknown name yields that
        // entry's quality, and 0 only when the fallback is missing too. GetGoodsStarLv and
        // GetGoodsEquipType behave the same way.
        if (GetGoods(orgName) != null)
        {
            return GetGoods(orgName).Quality;
        }
        return 0;
    }

    public int GetGoodsStarLv(string orgName)
    {
        if (GetGoods(orgName) != null)
        {
            return GetGoods(orgName).StarLv;
        }
        return 0;
    }

    public int GetGoodsEquipType(string orgName)
    {
        if (GetGoods(orgName) != null)
        {
            return GetGoods(orgName).EquipType;
        }
        return 0;
    }

    public string GetGoodsName(string orgName, bool withColor = true)
    {
        return GetGoodsName(GetGoods(orgName), withColor);
    }

    /// <summary>
    /// The uint is cast to int unchecked, so values above int.MaxValue turn negative; GetGoods
    /// returns null for them without the fallback, giving an empty string.
    /// </summary>
    public string GetGoodsName(uint goodsindex, bool withColor = true)
    {
        return GetGoodsName(GetGoods((int)goodsindex), withColor);
    }

    private string GetGoodsName(GoodsData gd, bool withColor = true)
    {
        if (gd != null)
        {
            return gd.GetName(withColor);
        }
        return string.Empty;
    }

    // ------------------IManager------------------------
    public bool Init()
    {
        // Creates the drop table that every drop method reads; the item maps are not touched, so
        // loaded goods stay available after another Init.
        DropGoodsList = new Hashtable();
        return true;
    }
    /// <summary>
    /// Each asset is cast with as, so anything that is not a GoodsSet arrives as null and is
    /// skipped inside OnGoodsXmlRead. The DataManager counter goes up once per call, not once per
    /// asset.
    /// </summary>
    public void Load_Goods(Object[] oo)
    {
        for (int i = 0; i < oo.Length; i++)
        {
            OnGoodsXmlRead(oo[i] as GoodsSet);
        }
        DataManager.unity3dCount++;
    }

    /// <summary>
    /// Builds each item's additionIndex from its addInfo list, keeping the first entry of each type
    /// and logging later duplicates. It then registers the item by name and by id; in both maps the
    /// first item loaded wins, and later clashes are only logged. The name map is filled
    /// independently of the id map, so a name is stored even when its id was already taken.
    /// </summary>
    void OnGoodsXmlRead(GoodsSet Allgoods)
    {
        if (Allgoods != null && Allgoods.GoodsList.Count != 0)
        {
            for (int i = 0; i < Allgoods.GoodsList.Count; ++i)
            {
                GoodsData gd = Allgoods.GoodsList[i];
                gd.additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>();
                for (int q = 0; q < gd.addInfo.Count; ++q)
                {
                    if (gd.additionIndex.ContainsKey((EGOODS_ADDON_PRO)gd.addInfo[q].Type))
                    {
                        if (LOG.LogError)
                        {
                            Debug.LogError("物品配置表错误，附加属性类型重复：" + gd.GoodsName);
                        }
                    }
                    else
                    {
                        gd.additionIndex.Add((EGOODS_ADDON_PRO)gd.addInfo[q].Type, gd.addInfo[q]);
                    }
                }
                // When either base attack bound is present, one combined entry of type 2001 is
                // appended to addInfo, with the minimum in Value and the maximum in Value2. It is
                // added after the index is built, so additionIndex does not contain it. For
                // example, min 10 and max 20 add an entry (2001, 10, 20).
                if (gd.additionIndex.ContainsKey(EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK) || gd.additionIndex.ContainsKey(EGOODS_ADDON_PRO.EGAP_BASE_MAX_ATK))
                {
                    PropertyBase pb = new PropertyBase();
                    pb.Type = 2001;
                    pb.Value = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK);  //最小攻击力
                    pb.Value2 = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MAX_ATK); //最大攻击力
                    gd.addInfo.Add(pb);
                }
                if (!GoodsIDList.ContainsKey(gd.GoodsName))
                {
                    GoodsIDList.Add(gd.GoodsName, gd.GoodIndex);
                }
                else
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("物品名重复  " + gd.GoodsName);
                    }
                }
                if (!GoodsInfo.ContainsKey(gd.GoodIndex))
                {
                    GoodsInfo.Add(gd.GoodIndex, gd);
                }
                else
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("物品ID重复 " + gd.GoodIndex);
                    }
                }
                gd = null;
            }
        }
        Allgoods = null;
    }
    //创建掉落物---服务器驱动
    public void CreateDrop(uint id, float x, float z, BinarySerializer bin, Goods goods)
    {
        // A drop id already in the table is ignored, so a repeated server message does not spawn a
        // second object.
        if (!DropGoodsList.ContainsKey(id))
        {
            GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("DropObj").GetObject();
            go.transform.parent = App.DynamicObject.transform;
            go.SetActive(true);
            go.layer = LayerMask.NameToLayer("Monster");
            DropGoods drogo = Helper.TryGetComponent<DropGoods>(go);
            drogo.Init(id, x, z, bin, goods);
            DropGoodsList.Add(id, drogo);
            drogo = null;
        }
    }
    /// <summary>
    /// Logs and returns null for an id that was never created or was already deleted.
    /// </summary>
    public DropGoods GetDropGoods(uint id)
    {
        if (DropGoodsList.ContainsKey(id))
        {
            return DropGoodsList[id] as DropGoods;
        }
        if (LOG.LogError)
        {
            Debug.LogError("Not found this DropGoods: " + id);
        }
        return null;
    }

    /// <summary>
    /// Only empties the drop's pick list; the drop stays registered.
    /// </summary>
    public void ClearDropGoodsInfo(uint id)
    {
        if (DropGoodsList.ContainsKey(id))
        {
            (DropGoodsList[id] as DropGoods).ClearCanPickList();
        }
    }

    /// <summary>
    /// The drop runs DestoryDrop, passing needFly through, while still in the table, and is removed
    /// only afterwards.
    /// </summary>
    public void DeleteDropGoods(uint id, bool needFly = false)
    {
        if (DropGoodsList.ContainsKey(id))
        {
            (DropGoodsList[id] as DropGoods).DestoryDrop(needFly);
            DropGoodsList.Remove(id);
        }
    }

    /// <summary>
    /// Destroys every drop without the fly option, then empties the table. Clearing waits until
    /// after the loop because a Hashtable cannot be modified while it is being enumerated.
    /// </summary>
    public void ClearAllDropGoods()
    {
        IDictionaryEnumerator IE = DropGoodsList.GetEnumerator();
        while (IE.MoveNext())
        {
            (IE.Value as DropGoods).DestoryDrop(false);
        }
        DropGoodsList.Clear();
    }

    //获取基础属性的文字部分
    public string GetBaseString(PropertyBase info)
    {
        string str = string.Empty;
        return str;
    }

    /// <summary>
    /// 获取可以拾取物品
    /// </summary>
    /// <returns></returns>
    public DropGoods GetOneDropGoods(bool onlyCurrency, uint pID)
    {
        // Walks the drops in Hashtable order, which is unspecified, and skips any that CanPickUp
        // rejects for pID. A pickable Therion item is returned at once unless SSPackageIsFull,
        // even when onlyCurrency is set. Otherwise the first currency drop is taken when
        // onlyCurrency is set, or else the first pickable drop of any kind. Null means nothing
        // qualified.
        DropGoods drg = null;
        lock (DropGoodsList)
        {
            foreach (DropGoods dropGoods in DropGoodsList.Values)
            {
                if (!dropGoods.CanPickUp(pID))
                {
                    continue;
                }
                GoodsData gd = dropGoods.GetGoodsData();
                if (gd.Type == GOODS_TYPE.GT_Therion)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SSPackageIsFull)
                    {
                        continue;
                    }
                    return dropGoods;
                }
                else if (onlyCurrency)
                {
                    if (dropGoods.isCurrency)
                    {
                        drg = dropGoods;
                        break;
                    }
                }
                else
                {
                    drg = dropGoods;
                    break;
                }

            }
        }
        return drg;
    }

    /// <summary>
    /// 获取可以拾取物品
    /// </summary>
    /// <returns></returns>
    public List<DropGoods> GetAllDropGoods()
    {
        // The copy lets callers iterate while drops are added to or removed from the table.
        List<DropGoods> list = new List<DropGoods>();
        lock (DropGoodsList)
        {
            foreach (DropGoods dropGoods in DropGoodsList.Values)
            {
                list.Add(dropGoods);
            }
        }
        return list;
    }

    public void GetSafeLockGoodsID(int goodsID)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsID);
    }

    public void ShowAllDropGoods(bool bshow)
    {
        // Only toggles each GameObject, so hidden drops stay in the table and InGoodsList still
        // reports them.
        List<DropGoods> vObj = GetAllDropGoods();
        for (int i = 0; i < vObj.Count; i++)
        {
            vObj[i].gameObject.SetActive(bshow);
        }
        vObj = null;
    }

    public bool InGoodsList(uint id)
    {
        return DropGoodsList.ContainsKey(id);
    }

    /// <summary>
    ///装备镶嵌
    /// </summary>
    /// <param name="equiptype"></param>
    /// <param name="stonetype"></param>
    /// <returns></returns>
    public bool bCanInlay(int equiptype, int stonetype)
    {
        // Allowed stones per equipment slot: slots 1 to 6 take stones 1, 4 and 5; slots 7 and 8
        // take 6, 7 and 9; slots 9 and 10 take 2, 3 and 8. Any other slot gives false. For
        // example, equiptype 7 with stonetype 6 gives true, but with stonetype 1 gives false.
        bool bCan = false;
        switch (equiptype)
        {
            case 1://帽子
            case 2://项链
            case 3://坐骑
            case 4://手镯
            case 5://披肩
            case 6://腰带
                if (stonetype == 1 || stonetype == 4 || stonetype == 5)
                {
                    bCan = true;
                }
                break;
            case 7://武器
            case 8://衣甲
                if (stonetype == 6 || stonetype == 7 || stonetype == 9)
                {
                    bCan = true;
                }
                break;
            case 9://左指
            case 10://右指
                if (stonetype == 2 || stonetype == 3 || stonetype == 8)
                {
                    bCan = true;
                }
                break;

        }
        return bCan;
    }
    /// <summary>
    /// Compares BaseScore strictly, so equal scores give false. A missing b counts as worse than
    /// anything, so IsBetter(null, null) is true.
    /// </summary>
    public bool IsBetter(Goods a, Goods b)
    {
        if (b == null)
        {
            return true;
        }
        if (a == null)
        {
            return false;
        }
        return a.BaseScore > b.BaseScore;
    }
}
