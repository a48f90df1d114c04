/*
 * Caches config tables that arrive as loaded Unity assets and answers lookups on them for fashion,
 * relic, composition, equipment casting and recasting, buildings, daily vitality, equipment
 * effects, intimacy and the radish game. Each load callback casts its asset, then either keeps the
 * object or fills dictionaries and lists that the public getters read. The getters for fashion,
 * composition and effects probe dictionaries, and the others scan lists in order. A callback must
 * run before the getters that read what it fills. Fashion and composition lookups pack two small
 * ints into one key as (high << 8) | low. Daily vitality progress is the player's live state, not
 * config: SetVitalityData replaces it from server bytes, later calls update single entries, and
 * ResetVitality zeroes it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;//不要改数据结构库,用我们的
using System.Xml;//用于vip配置表
//----
// 数据管理器，加载所有的表
//----

public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    /// <summary>
    /// 跟新好友亲密度
    /// </summary>
    public void UpdateFriendIntimacyGrade(uint friendId, int intimacyValue)
    {
        // Only the first friend whose id matches is updated, and the loop stops there.
        for(int i=0;i<FriendList.Count;i++)
        {
            if(FriendList[i].id==friendId)
            {
                FriendList[i].intimacy=intimacyValue;
                break;
            }
        }
        // The UI refresh flag is raised even when no friend matched friendId.
        UISocialNew.up_friend=true;
    }

    #region 时装车展

    /// <summary>
    /// 通过物品索引取得时装车展列表索引
    /// </summary>
    /// <param name="goods_index"></param>
    /// <returns></returns>
    public uint GetFashionIndex(int goods_index)
    {
        // Returns 0 for a goods index that no fashion row uses, so 0 stands for "not a fashion
        // item".
        if (fashion_goods.ContainsKey(goods_index))
        {
            return fashion_goods[goods_index];
        }
        return 0;
    }

    /// <summary>
    /// 时装车展
    /// </summary>
    /// <param name="text"></param>
    private void OnFashionConfigRead(UnityEngine.Object text)
    {
        // Fills four lookups from one pass over the rows: fashions by Index, goods index to
        // fashion Index, fashion Index lists grouped by position and occupation, and extras by
        // Level.
        FashionConfig cfg = text as FashionConfig;
        DefaultProperty = cfg.DefaultProperty;
        for (int i = 0; i < cfg.fashion_list.Count; i++)
        {
            fashions[cfg.fashion_list[i].Index] = cfg.fashion_list[i];
            fashion_goods[cfg.fashion_list[i].GoodsIndex] = cfg.fashion_list[i].Index;
            // Packs position and occupation into one key, e.g. EPos 3 and Occ 2 give (3 << 8) | 2
            // = 770. The keys stay distinct only while Occ is below 256.
            int pi = (cfg.fashion_list[i].EPos << 8) | cfg.fashion_list[i].Occ;
            // Creates each group list the first time its key is seen, so the lists hold fashion
            // indexes in table order.
            if (!fashions_goodsindex.ContainsKey(pi))
            {
                fashions_goodsindex[pi] = new List<uint>();
            }
            fashions_goodsindex[pi].Add(cfg.fashion_list[i].Index);
        }
        // The extra-bonus rows are keyed by Level. GetFashionExtra and GetFashionAddLevel read
        // this dictionary.
        for (int i = 0; i < cfg.extra_list.Count; i++)
        {
            extras[cfg.extra_list[i].Level] = cfg.extra_list[i];
        }
    }
    /// <summary>
    /// 时装
    /// </summary>
    /// <param name="fashion_index"></param>
    /// <returns></returns>
    public FashionInfo GetFashion(uint fashion_index)
    {
        // Returns null for an unknown index, and GetFashionRedTip skips such entries.
        if (fashions.ContainsKey(fashion_index))
        {
            return fashions[fashion_index];
        }
        return null;
    }
    /// <summary>
    /// 取一个位置下的所有时装
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="occ"></param>
    /// <returns></returns>
    public List<uint> GetFashionList(EFashionPos pos, int occ)
    {
        List<uint> _list = new List<uint>();
        // An occupation of 0 or below gives an empty list. Otherwise the result is the fashions
        // for this exact occupation followed by those stored with occupation 0 at the same
        // position.
        if (occ > 0)
        {
            // For pos 3 and occ 2 the first key is 770 and the second key below is 768, the group
            // shared by every occupation at that position.
            int pi = ((int)pos << 8) | occ;
            if (fashions_goodsindex.ContainsKey(pi))
            {
                _list.AddRange(fashions_goodsindex[pi]);
            }
            pi = ((int)pos << 8) | 0;
            if (fashions_goodsindex.ContainsKey(pi))
            {
                _list.AddRange(fashions_goodsindex[pi]);
            }
        }
        return _list;
    }

    /// <summary>
    /// 取红点数据
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="canActivating"></param>
    /// <param name="canDecompos"></param>
    public void GetFashionRedTip(EFashionPos pos, out bool canActivating, out bool canDecompos)
    {
        // Both flags start false and only ever turn true, so one qualifying fashion at this
        // position is enough to set each flag.
        canActivating = false;
        canDecompos = false;

        // With no main player there is no occupation or inventory to test, so both flags stay
        // false.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        int occ = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;

        //先取玩家所有的座位的所有时装
        List<uint> _list = new List<uint>();
        _list = GetFashionList(pos, occ);
        for (int i = 0; i < _list.Count; i++)
        {
            FashionInfo fashion = GetFashion(_list[i]);
            if (fashion == null)
            {
                continue;
            }
            int needcount = 0;
            int cur_star = UnitySingleton<PlayerManager>.Instance.MainPlayer.fashionData.GetMyFashionStar(_list[i]);
            int goodscount = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(fashion.GoodsIndex);
            int curExtra = UnitySingleton<PlayerManager>.Instance.MainPlayer.fashionData.ExtraLv;
            // Looks up the star after the player's current one. A null result means the fashion is
            // already at its top star, and needcount becomes -1 to mark it.
            FashionStar star = fashion.GetStar(cur_star + 1);
            if (star == null)
            {
                needcount = -1;
            }
            else
            {
                needcount = star.NeedCount;
            }
            // A fashion at its top star can be decomposed when the player still holds copies of
            // its goods and a further extra level exists. Otherwise activation is flagged when the
            // next star needs a positive count the player already holds, e.g. NeedCount 5 with 6
            // copies. A NeedCount of 0 sets neither flag.
            if ((needcount < 0) && (goodscount > 0) && (GetFashionExtra(curExtra + 1) != null))
            {
                canDecompos = true;
            }
            else if (needcount > 0 && goodscount >= needcount)
            {
                canActivating = true;
            }
        }
    }
    /// <summary>
    /// 取额外加成
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>   
    public FashionExtra GetFashionExtra(int level)
    {
        // Returns null for any level missing from extras. GetFashionRedTip uses that null to tell
        // whether the extra level can still rise.
        if (extras.ContainsKey(level))
        {
            return extras[level];
        }
        return null;
    }
    /// <summary>
    /// 取某个时装升下一级需要的经验
    /// </summary>
    /// <param name="fashion_index"></param>
    /// <returns></returns>
    public int GetFashionExp(uint fashion_index)
    {
        // Reads the Exp column of the fashion row, or 0 when the index is unknown.
        if (fashions.ContainsKey(fashion_index))
        {
            return fashions[fashion_index].Exp;
        }
        return 0;
    }

    /// <summary>
    /// 取一定经验后的时装等级
    /// </summary>
    /// <param name="cur_lv"></param>
    /// <param name="cur_exp"></param>
    /// <param name="add_exp"></param>
    /// <returns></returns>
    public int GetFashionAddLevel(int cur_lv, int cur_exp, int add_exp)
    {
        // Counts how many extras levels the added experience climbs, starting from cur_lv. It
        // stops when a level is missing or the experience runs short. Example with NeedExp 100,
        // 200 and 300 at levels 1 to 3, cur_lv 1, cur_exp 50 and add_exp 300: 300+50-100 = 250
        // gives one level, 250-200 = 50 gives a second, and 50-300 is negative, so it returns 2.
        // The leftover experience is not returned.
        int add_level = 0;
        while (true)
        {
            if (!extras.ContainsKey(cur_lv + add_level))
            {
                return add_level;
            }
            // The current partial experience counts only toward the first level, because cur_exp
            // is cleared after each level gained.
            add_exp = add_exp + cur_exp - extras[cur_lv + add_level].NeedExp;
            if (add_exp < 0)
            {
                return add_level;
            }
            cur_exp = 0;
            add_level++;
            // Stops as soon as the next level has no row, so the count never passes the highest
            // configured level.
            if (!extras.ContainsKey(cur_lv + add_level))
            {
                return add_level;
            }
        }
    }
    
    #endregion

    #region 圣物
    private void OnShengwuConfigLoad(UnityEngine.Object text)
    {
        // Keeps the whole relic config. Every relic getter below returns null or an empty list
        // until this has run.
        shengwuConfig = text as ShengwuConfig;
    }

    /// <summary>
    /// 通过类型ID获取该类型信息
    /// </summary>
    public ShengWuType GetSwTypeByID(int typeId)
    {
        if (shengwuConfig == null)
        {
            return null;
        }

        // Linear scan that returns the first type whose id matches.
        for (int i = 0; i < shengwuConfig.swTypeList.Count; i++)
        {
            if (typeId == shengwuConfig.swTypeList[i].id)
            {
                return shengwuConfig.swTypeList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 通过类型和部位ID获取该部位信息
    /// </summary>
    public ShengWuInfo GetOneSWInfoByID(int type, int id)
    {
        if (shengwuConfig == null)
        {
            return null;
        }

        // Searches the part lists of every type with a matching id and returns the first part
        // whose id matches, or null.
        for (int i = 0; i < shengwuConfig.swTypeList.Count; i++)
        {
            if (shengwuConfig.swTypeList[i].id == type)
            {
                for (int j = 0; j < shengwuConfig.swTypeList[i].swInfoList.Count; j++)
                {
                    if (shengwuConfig.swTypeList[i].swInfoList[j].id == id)
                    {
                        return shengwuConfig.swTypeList[i].swInfoList[j];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 获取任务圣物分解列表
    /// </summary>
    public List<int> GetFirstFJListByType()
    {
        List<int> fjList = new List<int>();

        if (shengwuConfig == null)
        {
            return fjList;
        }

        // Collects goods ids whose isJHgood is below 1, in table order. The result is empty when
        // no config is loaded.
        for (int i = 0; i < shengwuConfig.swDList.decGdList.Count; i++) //第一步显示菜单的分解的物品
        {
            if (shengwuConfig.swDList.decGdList[i].isJHgood < 1)
            {
                fjList.Add(shengwuConfig.swDList.decGdList[i].goodid);
            }
        }

        return fjList;
    }

    public SWDecGoods GetSWFJInfoByID(int id)
    {
        if (shengwuConfig == null)
        {
            return null;
        }

        // Returns the first decomposition entry whose goodid matches, or null.
        for (int i = 0; i < shengwuConfig.swDList.decGdList.Count; i++)
        {
            if (id == shengwuConfig.swDList.decGdList[i].goodid)
            {
                return shengwuConfig.swDList.decGdList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true only for the type ids listed in the cases. GetOneHLScore divides the values of
    /// those types by 10 before scoring.
    /// </summary>
    private bool IsFloatByType(int type)
    {
        bool isFloat = false;
        switch (type)
        {
            case 6508:
            case 6510:
            case 6511:
            case 6513:
            case 6514:
            case 6515:
            case 6516:
            case 6517:
            case 6518:
            case 6519:
            case 6520:
            case 6521:
            case 6522:
            case 6523:
            case 6524:
                isFloat = true;
                break;
        }

        return isFloat;
    }

    /// <summary>
    /// 获取单条属性的得分
    /// </summary>
    public float GetOneHLScore(int type, int value)
    {
        float score = 0;

        // For a listed type the value goes through integer division, so 125 is scored as 12 and 9
        // as 0. Other types are scored on the raw value.
        if (IsFloatByType(type))
        {
            score = GetPropertyScore(type, value / 10);
        }
        else
        {
            score = GetPropertyScore(type, value);
        }

        return score;
    }
    #endregion

    #region 合成
    /// <summary>
    /// 取合成表UI描述语：按钮名字
    /// </summary>
    public static int GetComposeUIInfo(int type)
    {
        // Maps a UI type to the Language value read in OnLoadCompose. An unknown type logs an
        // error and returns 0.
        if (composeUI.ContainsKey(type))
        {
            return composeUI[type];
        }
        if (LOG.LogError)
        {
            Debug.LogError("合成表UI错误：" + type);
        }
        return 0;
    }
    /// <summary>
    /// 取一个分类下的物品列表
    /// </summary>
    public static List<int> GetComposeGoodsList(int uitype, int uisubtype)
    {
        // Uses the same packing as the loader, e.g. uitype 2 and subtype 5 give (2 << 8) | 5 =
        // 517. An unknown pair logs an error and returns null, not an empty list.
        int pi = (uitype << 8) | uisubtype;
        if (type_goods_list.ContainsKey(pi))
        {
            return type_goods_list[pi];
        }
        if (LOG.LogError)
        {
            Debug.LogError("合成表错误：" + uitype + "," + uisubtype + "," + pi);
        }
        return null;
    }

    /// <summary>
    /// 取UI第一排的类型列表
    /// </summary>
    public static List<int> GetComposeUIList()
    {
        // Returns the live list, in the order OnLoadCompose first met each UI type, so any change
        // a caller makes alters the shared index.
        return ui_type_list;
    }
    /// <summary>
    /// 取UI第一排的子类型列表
    /// </summary>
    public static List<int> GetComposeUISubList(int uitype)
    {
        // Subtypes appear in the order first seen during loading. An unknown type logs an error
        // and returns null.
        if (ui_sub_type_list.ContainsKey(uitype))
        {
            return ui_sub_type_list[uitype];
        }
        if (LOG.LogError)
        {
            Debug.LogError("合成表错误：" + uitype);
        }
        return null;
    }

    /// <summary>
    /// 通过物品取合成表数据
    /// </summary>
    public static MyCompose GetMyComposeByGoods(int goodsindex)
    {
        // Recipes that produce the goods take priority. Only when none exists does the lookup fall
        // back to a recipe that uses it as a raw material.
        int listid = HC_GetTarget(goodsindex);
        // A list id of 0 is read as "not found" by both lookups, so a recipe with list id 0 cannot
        // be reached this way.
        if (listid == 0)
        {
            listid = HC_GetRawid(goodsindex);
        }
        return GetMyCompose(listid);
    }
    /// <summary>
    /// 通过合成列表编号，取合成列表数据
    /// </summary>
    private static MyCompose GetMyCompose(int listid)
    {
        // A missing list id, including the 0 that both failed lookups give, logs an error and
        // returns null.
        if (composes.ContainsKey(listid))
        {
            return composes[listid];
        }
        if (LOG.LogError)
        {
            Debug.LogError("没有找到合成配方：" + listid);
        }
        return null;
    }
    /// <summary>
    /// 通过合成后的物品索引取合成列表编号
    /// </summary>
    private static int HC_GetTarget(int goodsIndex)
    {
        if (hc_target_id.ContainsKey(goodsIndex))
        {
            return hc_target_id[goodsIndex];
        }
        return 0;
    }
    /// <summary>
    /// 通过原料取合成列表编号（这样可以保证只找到一个生产的配方）
    /// </summary>
    private static int HC_GetRawid(int goodsIndex)
    {
        if (hc_rawid_id.ContainsKey(goodsIndex))
        {
            return hc_rawid_id[goodsIndex];
        }
        return 0;
    }
    /// <summary>
    /// 是否有合成配方
    /// </summary>
    public static bool CanHeCheng(int goodsindex)
    {
        // True when the goods is either a recipe target or a registered raw material, the same two
        // maps GetMyComposeByGoods consults.
        if (hc_rawid_id.ContainsKey(goodsindex) ||
            hc_target_id.ContainsKey(goodsindex))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否自动找下一步
    /// </summary>
    public static bool HeChengCanUp(int GoodsIndex, bool addMe = true)
    {
        // Tells whether the player holds every material for the recipe linked to this goods. With
        // addMe, one copy of the goods itself is treated as already supplied.
        if (!CanHeCheng(GoodsIndex))
        {
            return false;
        }

        MyCompose item = GetMyComposeByGoods(GoodsIndex);

        // Material rows that name the same goods are summed, so two rows of 2 and 1 for one goods
        // need 3 in total.
        Dictionary<int, int> gs = new Dictionary<int, int>();
        bool pass = true;
        for (int i = 0; i < item.goods_materials.Count; i++)
        {
            if (gs.ContainsKey(item.goods_materials[i].goodsindex))
            {
                gs[item.goods_materials[i].goodsindex] += item.goods_materials[i].goodsnum;
            }
            else
            {
                gs.Add(item.goods_materials[i].goodsindex, item.goods_materials[i].goodsnum);
            }

            // Lowers the need for the goods itself by one, once only because addMe is then
            // cleared. For example, a recipe needing 3 of the item checks the inventory for 2.
            if (addMe && item.goods_materials[i].goodsindex == GoodsIndex)
            {
                gs[item.goods_materials[i].goodsindex] -= 1;
                addMe = false;
            }
        }

        // Fails at the first material whose summed need is greater than the count the main player
        // holds.
        foreach (int key in gs.Keys)
        {
            if (gs[key] > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(key))
            {
                pass = false;
                break;
            }
        }
        gs = null;
        item = null;
        return pass;
    }

    /// <summary>
    /// 读配置
    /// </summary>
    private void OnLoadCompose(UnityEngine.Object asset)
    {
        // Rebuilds the composition indexes from the asset. The UI settings list is kept as is for
        // GetHeChengLevelLimit, and the Language of each UI type goes into composeUI, where a
        // later row with the same Type overwrites an earlier one.
        XMLCompose s = asset as XMLCompose;
        // 读UI描述语
        hc_UiSettings = s.mc_uis;

        for (int i = 0; i < s.mc_uis.Count; i++)
        {
            composeUI[s.mc_uis[i].Type] = s.mc_uis[i].Language;
        }

        // 读合成列表
        int listID = 0;
        int targetgoods = 0;
        for (int i = 0; i < s.composes.Count; i++)
        {
            listID = s.composes[i].listid;
            // The first row with a given list id wins. Later duplicates are logged and left out of
            // every index.
            if (composes.ContainsKey(listID))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("合成列表重复：" + listID);
                }
                continue;
            }

            int uitype = s.composes[i].UIType;
            int uisubtype = s.composes[i].UISubType;
            // Packs the UI position into one key, e.g. type 1 and subtype 3 give 259. Keys stay
            // distinct only while the subtype is below 256.
            int pi = (uitype << 8) | uisubtype;

            // Rows with a zero type or subtype have no place in the UI and are skipped before they
            // reach any index, composes included.
            if (uitype == 0 || uisubtype == 0)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("合成列表显示位置错误：" + listID);
                }
                continue;
            }

            // 创建UI类型索引
            if (!ui_sub_type_list.ContainsKey(uitype))
            {
                // A type is added to ui_type_list only when its subtype list is first created, so
                // the type list keeps first-seen order without duplicates.
                ui_sub_type_list[uitype] = new List<int>();
                ui_type_list.Add(uitype);
            }
            // Each subtype is listed once per type. Target goods in type_goods_list, however, are
            // appended once for every row.
            if (!ui_sub_type_list[uitype].Contains(uisubtype))
            {
                ui_sub_type_list[uitype].Add(uisubtype);
            }
            if (!type_goods_list.ContainsKey(pi))
            {
                type_goods_list[pi] = new List<int>();
            }
            type_goods_list[pi].Add(s.composes[i].targetgoodsindex);

            // 保存目标物品合成记录，保证每个物品只会有一个生产配方
            if (!hc_target_id.ContainsKey(s.composes[i].targetgoodsindex))
            {
                // The first recipe that makes a goods becomes its producing recipe. Later recipes
                // with the same target are logged but are still stored in composes and in the UI
                // lists.
                hc_target_id[s.composes[i].targetgoodsindex] = listID;
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("合成目标重复：" + s.composes[i].targetgoodsindex + " ->" + listID);
                }
            }
            // 合成列表收录
            composes[listID] = s.composes[i];

            // 保存原料物品合成记录
            for (int p = 0; p < composes[listID].goods_materials.Count; p++)
            {
                // Only materials flagged rawMaterial == 1 are indexed. A raw material used by
                // several recipes keeps the first list id, with no error.
                if (composes[listID].goods_materials[p].rawMaterial == 1)
                {
                    targetgoods = composes[listID].goods_materials[p].goodsindex;
                    if (hc_rawid_id.ContainsKey(targetgoods))
                    {
                        if (hc_rawid_id[targetgoods] != listID)
                        {
                            //如果原料不是1对1的情况，这里暂时不做处理，也不报错
                        }
                    }
                    else
                    {
                        hc_rawid_id[targetgoods] = listID;
                    }
                }
            }
        }
        s = null;
    }

    /// <summary>
    /// 除去时间的物品（需要保证有主材料，并且让目标物品或主材料显示）
    /// </summary>
    public Goods CheckGoodsTime_HC(int type, int goodsIndex)
    {
        Goods goods = null;
        // A goods index of 0 returns null unless type is 403.
        if (type != 403 && goodsIndex == 0)
        {
            return goods;
        }

        int hc_id = 0;
        bool isHC = false;
        // Uses the same lookup order as GetMyComposeByGoods: producing recipe first, then a recipe
        // that uses the goods as a raw material. Goods in neither map return null.
        if (hc_target_id.ContainsKey(goodsIndex))
        {
            isHC = true;
            hc_id = hc_target_id[goodsIndex];
        }
        if (!isHC)
        {
            if (hc_rawid_id.ContainsKey(goodsIndex))
            {
                isHC = true;
                hc_id = hc_rawid_id[goodsIndex];
            }
        }
        if (!isHC)
        {
            return goods;
        }

        // Reads composes directly, which holds because every list id in both maps was stored in
        // composes during loading.
        MyCompose mc = composes[hc_id];
        GoodsMaterial main = GetMainMaterial(goodsIndex);
        // A goods is picked only when the recipe has a main material and the queried goods is the
        // recipe's target or that main material. The result is the copy of the main material with
        // the most time left.
        if (main != null && (mc.targetgoodsindex == goodsIndex || main.goodsindex == goodsIndex))
        {
            goods = GetTimeOfSameGoods(main.goodsindex);
        }

        return goods;
    }
    /// <summary>
    /// Finds the recipe for the goods in the same way as CheckGoodsTime_HC and returns its first
    /// material with MainMaterial == 1, or null.
    /// </summary>
    private GoodsMaterial GetMainMaterial(int goodsIndex)
    {
        GoodsMaterial mm = null;

        int hc_id = 0;
        bool isHC = false;
        if (hc_target_id.ContainsKey(goodsIndex))
        {
            isHC = true;
            hc_id = hc_target_id[goodsIndex];
        }
        if (!isHC)
        {
            if (hc_rawid_id.ContainsKey(goodsIndex))
            {
                isHC = true;
                hc_id = hc_rawid_id[goodsIndex];
            }
        }
        if (!isHC)
        {
            return mm;
        }

        MyCompose mc = composes[hc_id];

        foreach (GoodsMaterial value in mc.goods_materials)//重新定义了一个循环变量 value
        {
            if (value.MainMaterial == 1)
            {
                mm = value;
                break;
            }
        }

        return mm;
    }
    /// <summary>
    /// 取同种物品的物品
    /// </summary>
    public Goods GetTimeOfSameGoods(int goodsIndex)
    {
        Goods g = null;
        string goodsName = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(goodsIndex);
        // The search starts at the slot right after MaxPackegItem_N.
        int starttype = UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_N + 1;    //取第二格包裹
        List<Goods> _list = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsInTure(goodsName, starttype);

        long Time = 0;
        bool first = true;//没有装备是未激活的情况下，中间有为激活的，就有值 
        foreach (Goods value in _list)//重新定义了一个循环变量 value
        {
            int definedTime = value.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            // Remaining time in seconds is the item's timeout value minus the current server
            // second, and it can be negative.
            long now_time = definedTime - Global.ServerTimeForSecond;//需要的时间-当前时间
            // The first item is always taken, and after that any item with more time left replaces
            // it. Remaining times of -10, 50 and 20 pick the item with 50. An empty list returns
            // null.
            if (Time < now_time || first)
            {
                Time = now_time;
                g = value;
                first = false;
            }
        }

        return g;
    }
    /// <summary>
    /// 取某个物品没有激活的数量
    /// </summary>
    public uint GetInactiveGoodsCount(int goodsIndex)
    {
        // Counts copies of a main material whose remaining time has run out. Any goods that is not
        // the main material of its recipe returns 0.
        uint count = 0;

        GoodsMaterial main = GetMainMaterial(goodsIndex);
        if (main == null || main.goodsindex != goodsIndex)
        {
            return count;
        }//不是该物品

        string goodsName = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(goodsIndex);
        int starttype = UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_N + 1;    //取第二格包裹
        List<Goods> _list = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsInTure(goodsName, starttype);
        foreach (var value in _list)//重新定义了一个循环变量 value
        {
            int definedTime = value.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            long now_time = definedTime - Global.ServerTimeForSecond;
            // An item whose timeout equals the current server second already counts, e.g.
            // remaining times of 0, -5 and 30 give 2.
            if (now_time <= 0)
            {
                count++;
            }
        }

        return count;
    }

    public int GetHeChengLevelLimit(int type)
    {
        int level = 0;
        // Returns the LevelLimit of the first UI setting with this type, or 0 when none matches.
        foreach (MyComposeUISetting value in hc_UiSettings)//重新定义了一个循环变量 value
        {
            if (value.Type == type)
            {
                level = value.LevelLimit;
                break;
            }
        }

        return level;
    }
    #endregion

    #region 装备铸造
    /// <summary>
    /// 读亿配置
    /// </summary>
    private void OnEquFoundryRead(UnityEngine.Object text)
    {
        xmlEquFoundry = text as XMLEquFoundry;
    }

    /// <summary>
    /// Linear scan of the casting config for the first entry of this type. A miss logs an error and
    /// returns null.
    /// </summary>
    public EquFComposetype GetEuqFComposeBuyType(int type)
    {
        for (int i = 0; i < xmlEquFoundry.equFComposetype.Count; i++)
        {
            if (xmlEquFoundry.equFComposetype[i].Type == type)
            {
                return xmlEquFoundry.equFComposetype[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("未找到该铸造配置：" + type);
        }

        return null;
    }

    /// <summary>
    /// 获得装备铸造子页表
    /// </summary>
    public List<int> GetEuqUISettingChildList(int type, int subtype)
    {
        // Both misses return a new empty list, so callers can iterate without a null check, unlike
        // GetEuqUISettingInfo below.
        EquFComposetype cur_ComposetypeEqu = GetEuqFComposeBuyType(type);
        if (cur_ComposetypeEqu == null)
        {
            return new List<int>();
        }
        EquFUISetting cur_UISetting = cur_ComposetypeEqu.GetUISettingByType(subtype);
        if (cur_UISetting == null)
        {
            return new List<int>();
        }
        return cur_UISetting.curChildType();
    }
    /// <summary>
    /// 获得装备铸造界面数据
    /// </summary>
    public EquFUISetting GetEuqUISettingInfo(int type, int subtype)
    {
        // Same two-step lookup as GetEuqUISettingChildList, but a miss returns null.
        EquFComposetype cur_ComposetypeEqu = GetEuqFComposeBuyType(type);
        if (cur_ComposetypeEqu == null)
        {
            return null;
        }
        EquFUISetting cur_UISetting = cur_ComposetypeEqu.GetUISettingByType(subtype);
        if (cur_UISetting == null)
        {
            return null;
        }
        return cur_UISetting;
    }
    #endregion

    #region 装备精炼
    public void UpDateOsPriceInfo(uint index, byte type, float price)
    {
        // Overwrites the three fields of the shared OsPriceInfo in place. The values come from the
        // arguments only.
        OsPriceInfo.nGoodeIndex = index;
        OsPriceInfo.ucUnitPirceType = type;
        OsPriceInfo.fUnitPrice = price;
    }
    #endregion

    #region 装备洗练

    /// <summary>
    /// 读装备洗练表
    /// </summary>
    private void OnGoodRecastRead(UnityEngine.Object text)
    {
        goodRecastinfo = text as GoodSpolish;
        goodRecastinfo.Dispose();
    }

    /// <summary>
    /// 获取洗练价格表信息
    /// </summary>
    public GoodRecastCostInfo GetRecastCostInfo()
    {
        // Returns the recast cost section of the table stored by OnGoodRecastRead.
        return goodRecastinfo.grci;
    }

    public List<RecastPosInfo> GetRecastPosInfoList()
    {
        // Returns the live position list, so edits by a caller change the stored table.
        return goodRecastinfo.rpi;
    }

    public int GetRecastPosOpenLv(int pos)
    {
        // Returns the OpenLv of the first row for this position, or 9999 when the position has no
        // row.
        for (int i = 0; i < goodRecastinfo.rpi.Count; i++)
        {
            if (goodRecastinfo.rpi[i].Pos == pos)
            {
                return goodRecastinfo.rpi[i].OpenLv;
            }
        }

        return 9999;
    }

    /// <summary>
    /// 获取洗练属性信息表
    /// </summary>
    public RecastProperty GetRecastPropertyInfo(int proIndex)
    {
        for (int i = 0; i < goodRecastinfo.proList.Count; i++)
        {
            if (goodRecastinfo.proList[i].Type == proIndex)
            {
                return goodRecastinfo.proList[i];
            }
        }

        return null;
    }

    public int GetRecastQuality(int Value)
    {
        // Returns the Quality of the first range that holds Value, with both bounds inclusive. If
        // ranges overlap, the earlier row wins.
        for (int i = 0; i < goodRecastinfo.grqi.Count; i++)
        {
            if (Value >= goodRecastinfo.grqi[i].MinRatio && Value <= goodRecastinfo.grqi[i].MaxRatio)
            {
                return goodRecastinfo.grqi[i].Quality;
            }
        }

        // A value outside every range gets quality 1.
        return 1;
    }
    #endregion

    #region 基地建筑
    /// <summary>
    /// 加载基地建筑配置文件
    /// </summary>
    private void OnLoadBuildingXml(UnityEngine.Object text)
    {
        BuildC = text as BuildingConfig;
    }
    public BuildingBase GetBuildingBase(int index)
    {
        // Linear scan by Index that returns the first match. A miss returns null, with an error
        // logged only when LOG.Log is on.
        for (int i = 0; i < BuildC.BuildBase.Count; i++)
        {
            if (BuildC.BuildBase[i].Index == index)
            {
                return BuildC.BuildBase[i];
            }
        }
        if (LOG.Log)
        {
            Debug.LogError("Not Find This Build Index : " + index);
        }
        return null;
    }
    public BuildingBase GetBuildingBase(string orcName)
    {
        // Same scan as the index overload, matched on orcName instead.
        for (int i = 0; i < BuildC.BuildBase.Count; i++)
        {
            if (BuildC.BuildBase[i].orcName == orcName)
            {
                return BuildC.BuildBase[i];
            }
        }
        if (LOG.Log)
        {
            Debug.LogError("Not Find This Build By Name : " + orcName);
        }
        return null;
    }
    public BuildingBaseLv GetBuildingBaseLv(int index, int Lv)
    {
        // Returns null when the building is unknown. Otherwise level resolution is left to the
        // building's GetLevel.
        BuildingBase bb = GetBuildingBase(index);
        if (bb != null)
        {
            return bb.GetLevel(Lv);
        }
        return null;
    }
    public BuildingBaseLv GetBuildingBaseLv(string orcName, int Lv)
    {
        BuildingBase bb = GetBuildingBase(orcName);
        if (bb != null)
        {
            return bb.GetLevel(Lv);
        }
        return null;
    }
    #endregion

    #region 日常活跃
    /// <summary>
    /// 获取活跃度信息
    /// </summary>
    public void SetVitalityData(byte[] data)
    {
        // Both collections are cleared first, so the message fully replaces the previous vitality
        // state rather than merging with it.
        CurVitalityInfo.Clear();
        CurVitalityStage.Clear();
        // The reads must follow the message layout exactly: an int count, then that many
        // (scriptidx, curval, state) triples; an int count, then that many (level, state) pairs;
        // then one int of total vitality.
        BinarySerializer bs = new BinarySerializer(data, 0);
        int arrayCount = bs.ReadInt();
        for (int i = 0; i < arrayCount; i++)
        {
            MyDayActiveInfo mdai = new MyDayActiveInfo();
            mdai.scriptidx = bs.ReadInt();
            mdai.curval = bs.ReadInt();
            mdai.state = bs.ReadInt();
            CurVitalityInfo.Add(mdai);
        }

        // Stage states are keyed by level, so a repeated level keeps the last value read.
        arrayCount = bs.ReadInt();
        for (int i = 0; i < arrayCount; i++)
        {
            int lv = bs.ReadInt();
            CurVitalityStage[lv] = bs.ReadInt();
        }

        // The total is the final int in the buffer and is read only after both arrays.
        CurGameVitality = bs.ReadInt();
    }
    /// <summary>
    /// 获取宝箱状态
    /// </summary>
    public int GetVitalityStageState(int index)
    {
        // Returns -1 for a stage level the server did not send, which keeps it apart from any real
        // state.
        if (CurVitalityStage.ContainsKey(index))
        {
            return CurVitalityStage[index];
        }

        return -1;
    }

    /// <summary>
    /// 单个完成加次数
    /// </summary>
    public void UpdateVitalityDo(int vitalityID, int num)
    {
        // The count is overwritten with num, not added to. An activity not yet listed is appended
        // with state 0.
        for (int i = 0; i < CurVitalityInfo.Count; i++)
        {
            if (CurVitalityInfo[i].scriptidx == vitalityID)
            {
                CurVitalityInfo[i].curval = num;
                return;
            }
        }

        MyDayActiveInfo mdai = new MyDayActiveInfo();
        mdai.scriptidx = vitalityID;
        mdai.state = 0;
        mdai.curval = num;
        CurVitalityInfo.Add(mdai);
    }

    /// <summary>
    /// 更新我每日活动的完成，没有请求到完成度
    /// </summary>
    public void UpdateVitality(int vitalityID, int state, int CurDoN)
    {
        for (int i = 0; i < CurVitalityInfo.Count; i++)
        {
            if (CurVitalityInfo[i].scriptidx == vitalityID)
            {
                // For an entry that already exists only the state changes, and CurDoN is ignored.
                CurVitalityInfo[i].state = state;
                return;
            }
        }

        MyDayActiveInfo mdai = new MyDayActiveInfo();
        mdai.scriptidx = vitalityID;
        mdai.curval = 0;
        // A new entry takes CurDoN as its count unless CurDoN is -1, which leaves the count at 0.
        if (CurDoN != -1)
        {
            mdai.curval = CurDoN;
        }
        mdai.state = state;
        CurVitalityInfo.Add(mdai);
    }

    /// <summary>
    /// 每日次日0点重置
    /// </summary>
    public void ResetVitality()
    {
        // Entries stay in the list with their count and state zeroed, and the stage states are
        // removed, so GetVitalityStageState returns -1 until new data arrives.
        CurGameVitality = 0;
        CurVitalityStage.Clear();
        for (int i = 0; i < CurVitalityInfo.Count; i++)
        {
            CurVitalityInfo[i].curval = 0;
            CurVitalityInfo[i].state = 0;
        }
    }

    /// <summary>
    /// 根据脚本ID找到对应的DayInfo
    /// </summary>
    public MyDayActiveInfo GetMyDayActiveInfo(int index)
    {
        for (int i = 0; i < CurVitalityInfo.Count; i++)
        {
            if (CurVitalityInfo[i].scriptidx == index)
            {
                return CurVitalityInfo[i];
            }
        }

        // A miss returns a new zeroed object that is not added to CurVitalityInfo, so changes made
        // to it are not kept.
        MyDayActiveInfo mdai = new MyDayActiveInfo();
        mdai.scriptidx = index;
        mdai.curval = 0;
        mdai.state = 0;
        return mdai;
    }
    /// <summary>
    /// 读活力表
    /// </summary>
    private void OnVatalityRead(UnityEngine.Object text)
    {
        // Keeps the whole config for the stage lookups and its activity list for the name and
        // one-time lookups, and caches the maximum goal.
        vatalityTemp = text as XmlVitalityConfig;
        vitalityConfig = vatalityTemp.vitalitys;
        CurGameMaxVitality = vatalityTemp.vstage.MaxGoal;
    }

    /// <summary>
    /// 根据玩家等级取活跃度宝箱列表
    /// </summary>
    public List<VitalityStageInfo> GetVitalityStageInfoByPlevel()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return null;
        }

        // Level bands include min and exclude max, and the first band that holds the player's
        // level wins. With bands [1,30) and [30,60), level 30 falls in the second.
        for (int i = 0; i < vatalityTemp.vstage.Level.Count; i++)
        {
            if (player.byLevel >= vatalityTemp.vstage.Level[i].min && player.byLevel < vatalityTemp.vstage.Level[i].max)
            {
                return vatalityTemp.vstage.Level[i].stages;
            }
        }

        return null;
    }

    /// <summary>
    /// 根据玩家等级取下一档活跃度配置（已是最后一档时取当前档）
    /// </summary>
    public LevelVitalityStage GetNextVitalityStageByPlevel()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return null;
        }

        for (int i = 0; i < vatalityTemp.vstage.Level.Count; i++)
        {
            if (player.byLevel >= vatalityTemp.vstage.Level[i].min && player.byLevel < vatalityTemp.vstage.Level[i].max)
            {
                // The last band has no successor, so it returns itself. For level 45 in the bands
                // above, the result is the [30,60) band, the last one.
                if (i == vatalityTemp.vstage.Level.Count - 1)
                {
                    return vatalityTemp.vstage.Level[i];
                }
                return vatalityTemp.vstage.Level[i + 1];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据玩家等级取当前档活跃度配置
    /// </summary>
    public LevelVitalityStage GetVitalityStageByPlevel()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return null;
        }

        // Returns the band the player's level falls in, or null when no band covers it or there is
        // no main player.
        for (int i = 0; i < vatalityTemp.vstage.Level.Count; i++)
        {
            if (player.byLevel >= vatalityTemp.vstage.Level[i].min && player.byLevel < vatalityTemp.vstage.Level[i].max)
            {
                return vatalityTemp.vstage.Level[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据脚本ID找到对应的活跃度配置信息
    /// </summary>
    public string GetDayVitalityName(int scrindex)
    {
        // Resolves the StringID of the first matching activity through GetString, and returns an
        // empty string for an unknown script id.
        for (int i = 0; i < vitalityConfig.Count; i++)
        {
            if (vitalityConfig[i].ScriptEnum == scrindex)
            {
                return GetString(vitalityConfig[i].StringID);
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// 根据脚本ID找到对应的活跃度配置信息是否是一次完成类型的
    /// </summary>
    public bool GetDayVitalityIsOneGet(int scrindex)
    {
        for (int i = 0; i < vitalityConfig.Count; i++)
        {
            if (vitalityConfig[i].ScriptEnum == scrindex)
            {
                // Only IsOneGet == 1 counts as true. An unknown script id also gives false.
                return vitalityConfig[i].IsOneGet == 1 ? true : false;
            }
        }

        return false;
    }
    #endregion

    #region 装备特效 FX_Equip_star_suit | FX_Arms_suit
    /// <summary>
    /// Updates the star and suit effects of the item in eei. Each effect uses the first level band
    /// that contains the given level. Nothing changes when the goods index is unknown.
    /// </summary>
    public static void UpdateEffectEquipInfo(int goodIndex, int star_lv, int suit_lv, bool isWeapon, ref EffectEquipInfo eei)
    {
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
        if (goods != null)
        {
            bool isClear = true;
            // The star effect id comes from the goods data. Its levels are scanned in order and
            // the first zone containing star_lv is applied.
            int effectId = goods.nEffectStar;

            if (effect_equip.ContainsKey(effectId))
            {
                for (int i = 0; i < effect_equip[effectId].Levels.Count; i++)
                {
                    if (effect_equip[effectId].Levels[i].InLevelZone(star_lv))
                    {
                        eei.UpdateEffectStar(effect_equip[effectId].Levels[i], isWeapon);
                        isClear = false;
                        break;
                    }
                }
            }
            // With no matching zone or no such effect, the rim is cleared, and for weapons the
            // added effect is cleared as well.
            if (isClear)
            {
                eei.ClearRim();

                if (isWeapon)
                {
                    eei.ClearAddEffect();
                }
            }

            // The suit effect reuses the same table with the goods' suit effect id and suit_lv.
            effectId = goods.nEffectSuit;
            isClear = true;
            if (effect_equip.ContainsKey(effectId))
            {
                for (int i = 0; i < effect_equip[effectId].Levels.Count; i++)
                {
                    if (effect_equip[effectId].Levels[i].InLevelZone(suit_lv))
                    {
                        eei.UpdateEffectSuit(effect_equip[effectId].Levels[i]);
                        isClear = false;
                        break;
                    }
                }
            }
            // With no matching suit zone only the light effect is cleared.
            if (isClear)
            {
                eei.ClearLight();
            }
        }
    }

    public _EffectColorInfo GetColorEffect(int effectid)
    {
        if (effect_equip.ContainsKey(effectid))
        {
            return effect_equip[effectid];
        }

        return null;
    }

    public _EffectColorInfo GetPetColorEffect(int petQuality)
    {
        // Uses the same effect table with the pet quality plus 100 as the key, and returns null
        // when no row has that key.
        if (effect_equip.ContainsKey(petQuality + 100))
        {
            return effect_equip[petQuality + 100];
        }
        return null;
    }

    private void OnLoadEquipEffect(UnityEngine.Object text)
    {
        XMLEquipEffect eeConfig = text as XMLEquipEffect;

        // The first row for each effect id is kept. Later duplicates are logged and skipped.
        for (int i = 0; i < eeConfig.effect_qianghua.Count; i++)
        {
            int id = eeConfig.effect_qianghua[i].ID;
            if (effect_equip.ContainsKey(id))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("装备强化特效重复：" + id);
                }
                continue;
            }

            effect_equip[id] = eeConfig.effect_qianghua[i];
        }

        for (int i = 0; i < eeConfig.imageList.Count; i++)
        {
            // Each texture name is loaded once. The entry is set to null before the coroutine
            // starts, so a name repeated in the list does not start a second load.
            if (!effectEquipTexture.ContainsKey(eeConfig.imageList[i].Str))
            {
                effectEquipTexture[eeConfig.imageList[i].Str] = null;
                StartCoroutine(AssetBundleManager.loader.LoadTexture(eeConfig.imageList[i].Str, LoadedTexture, eeConfig.imageList[i].Str));
            }
        }
    }

    private void LoadedTexture(AssetBundleLoadAssetOperation request, object obj)
    {
        // The texture name passed as the state object in OnLoadEquipEffect is the key, so the
        // loaded texture fills the entry that was reserved for it.
        effectEquipTexture[obj.ToString()] = request.GetAsset<Texture>();
        request = null;
    }
    #endregion

    #region 亲密度

    public void IntimacyConfigRead(UnityEngine.Object text)
    {
        // Keeps the intimacy level list and the flower list. The lookups below read them directly,
        // and the level lookups expect intimacyInfoList to hold rows in ascending minPoint order.
        XMLIntimacyConfig xd = text as XMLIntimacyConfig;
        intimacyInfoList = xd.intimacyInfoList;
        flowerList = xd.flowerList;
    }
    /// <summary>
    /// 获取所有亲密度数据
    /// </summary>
    public List<IntimacyInfo> GetAllIntimacyInfo()
    {
        return intimacyInfoList;
    }
    /// <summary>
    /// 根据亲密度值,比较出当前等级和下一等级
    /// </summary>
    public void GetIntimacy(int value, out IntimacyInfo current, out IntimacyInfo next)
    {
        // Walks rows until the first minPoint above value. For minPoints 0, 100 and 300 and a
        // value of 150, maxlv ends at 1.
        int maxlv = 0;
        for (int i = 0; i < intimacyInfoList.Count; i++)
        {
            if (value < intimacyInfoList[i].minPoint)
            {
                break;
            }
            maxlv = i;
        }

        // A value below the first minPoint leaves maxlv at 0, so the first row is returned, and
        // the list needs at least one row.
        current = intimacyInfoList[maxlv];
        // At the highest row next is null. In the example above next is the 300 row.
        next = maxlv + 1 < intimacyInfoList.Count ? intimacyInfoList[maxlv + 1] : null;
    }
    /// <summary>
    /// 根据亲密度值,获取当前亲密度等级数据
    /// </summary>
    public IntimacyInfo GetIntimacy(int value)
    {
        // Starts from the first row, so a value below every minPoint still returns it. With
        // minPoints 0, 100 and 300, a value of 99 gives the first row and 300 gives the last.
        IntimacyInfo current = intimacyInfoList[0];
        for (int i = 0; i < intimacyInfoList.Count; i++)
        {
            if (value < intimacyInfoList[i].minPoint)
            {
                break;
            }
            current = intimacyInfoList[i];
        }
        return current;
    }

    /// <summary>
    /// 送花
    /// </summary>
    public Flower Gift(int goodsId)
    {
        Flower falweData = null;
        // Returns the first flower row for this goods index, or null when the goods is not a
        // flower.
        for (int i = 0; i < flowerList.Count; i++)
        {
            if (flowerList[i].goodsIndex == goodsId)
            {
                falweData = flowerList[i];
                break;
            }
        }
        return falweData;
    }
    #endregion

    #region 萝卜蹲

    public void InitRadisConfigList(UnityEngine.Object text)
    {
        // Keeps the room list from the asset for GetRadisConfigByRoomIndex.
        RadisNewConfig rc = text as RadisNewConfig;
        radisList = rc.radisList;
    }

    public Radis GetRadisConfigByRoomIndex(int roomIndex)
    {
        Radis radis = null;
        // Returns the first entry whose room index matches, or null.
        foreach (var item in radisList)
        {
            if (item.roomIndex == roomIndex)
            {
                radis = item;
                break;
            }
        }

        return radis;
    }
    #endregion

}
