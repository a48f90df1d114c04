/*
 * Represents one ground drop. Init reads which players may pick it up, looks up its item data,
 * labels it and requests its display model from the pool asynchronously. FixedUpdate counts a
 * one-second delay before CanPickUp can return true, and NeedMoveToPick maps the item's kind to
 * the player's auto-pickup settings. DestoryDrop either removes the drop at once or first flies it
 * toward the main player while shrinking it; _DestoryDropTruth then pools the model and the holder
 * and resets state for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class DropGoods : MonoBehaviour
{
    public uint ItemID = 0;
    public bool isCurrency = false;
    public List<uint> CanPickGoodsList = new List<uint>();
    public Vector2 pos = Vector2.zero;

    string modelName;
    bool bInit = false;
    Goods goods;
    GoodsData gd;
    GameObject obj;
    private float pickTime;
    private const float DELATTIME = 1f;
    private bool bPickTime = false;
    bool isDelMov = false;
    private float MoveTime = 0.4f;
    private string _name = string.Empty;
    Transform tranMoveTarget;
    Vector3 moveV = Vector3.zero;
    /// <summary>
    /// An empty list lets any player pick the drop up; otherwise the ID must be listed. In both
    /// cases the result is false until the pick delay has passed, so half a second after Init even
    /// a listed player gets false.
    /// </summary>
    public bool CanPickUp(uint playerID)
    {
        if (CanPickGoodsList.Count == 0 || (CanPickGoodsList.Count > 0 && CanPickGoodsList.Contains(playerID)))
            return true && bPickTime;
        else
            return false;
    }

    public void ClearCanPickList()
    {
        CanPickGoodsList.Clear();
    }

    public void AddCanPickList(uint pID)
    {
        CanPickGoodsList.Add(pID);
    }

    /// <summary>
    /// The checks run in order (gold, equipment by quality, drugs, materials, then everything
    /// else), so an item that matches several is decided by the first match. Equipment whose
    /// quality is neither 1 nor 3 or more returns false without reading any setting.
    /// </summary>
    public bool NeedMoveToPick()
    {
        if (gd == null)
            return false;
        if (OtherSetting.IsThisDropGold(gd.GoodsName))
        {
            return LocalSetting.SysSetting.AutoPickGold;
        }
        //掉落是装备
        if (gd.Type == GOODS_TYPE.GT_EQUIPMENT)
        {
            if (gd.Quality == 1)
            {//白装
                return LocalSetting.SysSetting.AutoPickWhiteEquip;
            }
            if (gd.Quality >= 3)
            {//蓝装原生

                return LocalSetting.SysSetting.AutoPickBlueEquip;
            }
            return false;
        }
        //药水
        if (OtherSetting.IsDrug((uint)gd.GoodIndex))
        {
            return LocalSetting.SysSetting.AutoPickDrug;
        }
        if (gd.Type == GOODS_TYPE.GT_MATERIAL)
        {
            return LocalSetting.SysSetting.AutoPickMatrial;
        }

        //否则是物品，特效
        return LocalSetting.SysSetting.AutoPickOther;

    }

    /// <summary>
    /// When good is non-null, the stream must hold an int count followed by that many uint player
    /// IDs. A null good leaves the stream unread. If no item data matches OrgName, the drop stays
    /// uninitialized, with no label, model or position.
    /// </summary>
    public void Init(uint id, float x, float z, BinarySerializer bin, Goods good)
    {
        this.ItemID = id;
        if (good == null)
            return;
        goods = good;

        //读取即可被拾取对象
        CanPickGoodsList.Clear();

        int nCount = bin.ReadInt();
        for (int i = 0; i < nCount; i++)
        {
            CanPickGoodsList.Add(bin.ReadUInt());
        }

        gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gd == null)
        {
            if (LOG.LogError)
                Debug.LogError("掉落不对：" + goods.OrgName + "," + goods.ID);
            return;
        }

        bInit = true;
        // The currency flag depends only on the item index matching this fixed value.
        isCurrency = gd.GoodIndex == 100012;
        ShowModle(goods.Amount);
        pos.x = x;
        pos.y = z;
        SetCurPos(x, z);
        pickTime = 0;
        isDelMov = false;
    }


    /// <summary>
    /// Keeps the Goods record and the transform in step: x and z are stored as map coordinates and
    /// then converted to a world position by the current scene.
    /// </summary>
    public void SetCurPos(float x, float z)
    {
        goods.m_fPosX = x;
        goods.m_fPosZ = z;
        Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(x, z);
        this.transform.position = pos;
    }


    /// <summary>
    /// Gold drops show the amount in the label and play a sound, while other drops show only the
    /// name. The model arrives asynchronously, so it appears only when OnGetDropModel runs.
    /// </summary>
    void ShowModle(int num)
    {
        UILabel lb = this.transform.Find("Billboard/Label1").GetComponent<UILabel>();
        if (lb != null)
        {
            if (gd.GoodIndex == GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GOLD))
            {
                UnitySingleton<SoundManager>.Instance.PlaySound(2019);
                lb.text = string.Format("[9600ff]{0}+{1}[-]", gd.GetName(), num);
            }
            else
            {
                lb.text = gd.GetName(true);
            }
        }

        //显示
        modelName = UnitySingleton<DataManager>.Instance.GetModelName(gd.DropModelid);
        UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(modelName, AssetType.Model, OnGetDropModel);
    }


    /// <summary>
    /// The callback can arrive after the drop is destroyed, hence the Unity null checks before the
    /// transform is touched.
    /// </summary>
    void OnGetDropModel(Pool pool)
    {
        if (this == null || transform == null || gameObject == null)
            return;

        if (pool != null)
        {
            obj = pool.GetObject();
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            // Only the child named after the quality is activated, for example effect_3 for
            // quality 3. _name is kept so _DestoryDropTruth can switch the same child off before
            // pooling.
            this._name = "effect_" + gd.Quality;
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                if (obj.transform.GetChild(i).name == _name)
                {
                    obj.transform.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
            obj.SetActive(true);
        }
        
    }

    public Goods GetGoods()
    {
        return goods;
    }


    public GoodsData GetGoodsData()
    {
        return gd;
    }

    /// <summary>
    /// With NeedFly set, the drop is not removed yet: isDelMov makes FixedUpdate drive OnDelMove
    /// toward the main player's body bind point. If there is no main player or bind point, the drop
    /// is removed immediately.
    /// </summary>
    public void DestoryDrop(bool NeedFly = false)
    {//消失
        MoveTime = 0.4f;
        if (NeedFly)
        {//飞到背包滴哟
            tranMoveTarget = UnitySingleton<PlayerManager>.Instance.MainPlayer == null ? null : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetBindPos((int)EBodyPart.EBIND_BODY);
            if (tranMoveTarget == null)
            {
                _DestoryDropTruth();
                return;
            }; 


            isDelMov = true;
        }
        else
        {
            _DestoryDropTruth();
        }

    }

    void Clear()
    {
        ItemID = 0;
        isCurrency = false;
        modelName = string.Empty;
        goods = null;
        gd = null;
        pickTime = 0f;
        bPickTime = false;
        _name = string.Empty;
        isDelMov = false;
    }
    /// <summary>
    /// Turns the quality effect child off so the pooled model returns without it, returns the model
    /// and the holder to their pools, then resets fields via Clear.
    /// </summary>
    void _DestoryDropTruth()
    {
        if (obj != null)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                if (obj.transform.GetChild(i).name == _name)
                {
                    obj.transform.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
            PoolManager.Instance.BackPool("D_" + modelName, obj);
            obj = null;
        }
        PoolManager.Instance.BackPool("dropgoods", this.gameObject);
        Clear();
    }
    /// <summary>
    /// While the drop is flying, the pick delay is not advanced; otherwise pickTime adds fixed
    /// steps until it exceeds DELATTIME and unlocks picking.
    /// </summary>
    void FixedUpdate()
    {
        if (isDelMov)
        {
            OnDelMove();
            return;
        }
        else if (!this.bPickTime)
        {

            this.pickTime += Time.fixedDeltaTime;
            if (pickTime > DELATTIME)
                this.bPickTime = true;
        }

    }

    /// <summary>
    /// MoveTime counts down from 0.4 and serves as both the SmoothDamp time and the scale factor;
    /// for example, with 0.2 left the drop is at half size. At 0.01 or less, the pickup effect
    /// plays on the main player and the drop is returned.
    /// </summary>
    void OnDelMove()
    {
        if (!isDelMov)
        {
            return;
        }

        if (tranMoveTarget == null)
        {
            _DestoryDropTruth();
            UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(242, UnitySingleton<PlayerManager>.Instance.MainPlayer, (int)EBodyPart.EBIND_BODY);
            return;
        }

        MoveTime -= Time.deltaTime;

        transform.position = Vector3.SmoothDamp(transform.position, tranMoveTarget.position, ref moveV, MoveTime);

        transform.localScale = Vector3.one * MoveTime / 0.4f;
        
        if (MoveTime <= 0.01f)
        {
            UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(242, UnitySingleton<PlayerManager>.Instance.MainPlayer, (int)EBodyPart.EBIND_BODY);
            _DestoryDropTruth();
        }
    }
}
