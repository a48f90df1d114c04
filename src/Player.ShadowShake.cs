/*
 * Player partial that attaches a pooled shadow object, plays delayed pickup shakes and sends
 * ride-toggle requests. _CreateRoleShadow records the bind transform. It then either reuses
 * objShadow or requests the "MainShadow" pool, whose callback OnLoadPool hands an object to
 * OnShadowLoad for parenting. BackShadow returns the object to that pool. The file also nests
 * TragetFindWay, a path-finding target record, and CDGoods, a cooldown entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 玩家角色类
/// </summary>
public partial class Player : Role
{
    private void _CreateRoleShadow(Transform tranBind)
    {
        // With no BindDown there is no fallback parent, so no shadow is created.
        if (BindDown == null)
        {
            return;
        }
        // Stored because OnShadowLoad may run later from the pool callback and must still know
        // which transform to attach to.
        tranShadowParen = tranBind;
        if (objShadow == null)
        {
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(
                "MainShadow", AssetType.Model, OnLoadPool, false);


        }
        else
        {
            OnShadowLoad(objShadow);
        }

    }

    private void BackShadow()
    {
        if (objShadow != null)
        {
            // Clearing the reference makes the next _CreateRoleShadow request a fresh object from
            // the pool instead of reusing one that was returned.
            UnitySingleton<PoolManager>.Instance.BackPool("MainShadow", objShadow.gameObject);
            objShadow = null;
        }
    }



    public void OnLoadPool(Pool pool)
    {
        if (null == pool)
        {
            return;
        }
        OnShadowLoad(pool.GetObject());
    }

    void OnShadowLoad(GameObject obj)
    {
        if (obj == null)
            return;

        objShadow = obj;
        // Falls back to BindDown when no bind transform was recorded.
        objShadow.transform.parent = (tranShadowParen != null) ? tranShadowParen : BindDown;
        objShadow.transform.localPosition = Vector3.zero;
        objShadow.transform.localScale = Vector3.one;
        objShadow.SetActive(true);
        // Reset after use, so a later load with no new bind attaches to BindDown.
        tranShadowParen = null;
    }

    /// <summary>
    /// 拾取物品震动
    /// </summary>
    public void SetShakeByType(byte type, float delaytime)
    {
        StartCoroutine(SetShake(type, delaytime));
    }

    /// <summary>
    /// Waits delaytime seconds, then plays one to four shake calls depending on the type. Types
    /// other than 1, 2 and 3 do nothing.
    /// </summary>
    IEnumerator SetShake(byte type, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        // The player may be destroyed during the wait; Unity's equality check reports a destroyed
        // object as null, so the coroutine stops.
        if (this == null)
            yield break;
        switch (type)
        {
            case 1:
                SetShake(-0.1f, 0.1f, 0.02f, 0, EShakeType.SHAKE_Y);
                break;
            case 2:
                SetShake(-0.3f, 0.3f, 0.08f, 0, EShakeType.SHAKE_Y);
                SetShake(-0.2f, pickup_time_one_interval, 0.03f, 0.08f, EShakeType.SHAKE_Y);
                SetShake(-0.1f, 0.1f, 0.04f, 0.11f, EShakeType.SHAKE_Y);
                break;
            case 3:
                SetShake(-0.5f, 0.5f, 0.05f, 0, EShakeType.SHAKE_Y);
                SetShake(-0.2f, pickup_time_one_interval, 0.15f, 0.05f, EShakeType.SHAKE_Y);
                SetShake(-0.1f, 0.1f, 0.1f, pickup_time_one_interval, EShakeType.SHAKE_Y);
                SetShake(-0.05f, 0.05f, 0.1f, 0.3f, EShakeType.SHAKE_Y);
                break;
        }
    }
    /// <summary>
    /// Target for path finding: name, map, position, count, quest group and quest, target id and a
    /// room-find flag. Being a struct, it is copied on assignment, so a setter called on a copy
    /// does not change the original.
    /// </summary>
    public struct TragetFindWay
    {
        private string _TragetName;
        private uint _TragetMapID;
        private Vector3 _TragetPos;
        public int TragetNum;
        private int _CurQuestGroupID;
        private int _CurQuestID;
        private EQuestState _curState;
        private uint _TragetID;
        private bool _RoomFind;
        public GoodsData goods;
        public GoWayInfo goWay;

        public TragetFindWay(string name, uint id, Vector3 pos, int num, uint tragetid, int groupid, int questid)
        {
            _TragetName = name;
            _TragetMapID = id;
            _TragetPos = pos;
            TragetNum = num;
            _CurQuestGroupID = groupid;
            _CurQuestID = questid;
            goods = null;
            _curState = EQuestState.NULL;
            _TragetID = tragetid;
            _RoomFind = false;
            goWay = null;
        }

        public string TragetName { get { return _TragetName; } }

        public uint TragetMapID { get { return _TragetMapID; } }

        public Vector3 TragetPos { get { return _TragetPos; } }

        public int CurQuestGroupID { get { return _CurQuestGroupID; } }

        public int CurQuestID { get { return _CurQuestID; } }

        public EQuestState curState { get { return _curState; } }

        public uint TragetID { get { return _TragetID; } }

        public bool RoomFind { get { return _RoomFind; } }

        /// <summary>
        /// Resets every field, including goods, goWay and the quest state, to the empty values.
        /// </summary>
        public void Clear()
        {
            this._TragetName = string.Empty;
            this._TragetMapID = 0;
            this._TragetPos = Vector3.zero;
            this.TragetNum = 0;
            this._CurQuestGroupID = 0;
            this._CurQuestID = 0;
            this._TragetID = 0;
            this._RoomFind = false;
            this.goods = null;
            this.goWay = null;

            this._curState = EQuestState.NULL;
        }

        /// <summary>
        /// Unlike Clear, this leaves goods, goWay and the quest state unchanged.
        /// </summary>
        public void SetTargetInfo(string TragetName, uint TragetMapID, Vector3 TragetPos, int TragetNum, int CurQuestGroupID, int CurQuestID, uint TragetID, bool RoomFind)
        {
            this._TragetName = TragetName;
            this._TragetMapID = TragetMapID;
            this._TragetPos = TragetPos;
            this.TragetNum = TragetNum;
            this._CurQuestGroupID = CurQuestGroupID;
            this._CurQuestID = CurQuestID;
            this._TragetID = TragetID;
            this._RoomFind = RoomFind;
        }

        public void SetTargetMap(uint mapid)
        {
            _TragetMapID = mapid;
        }

        public void SetState(EQuestState state)
        {
            _curState = state;
        }

        public void SetPos(Vector3 v)
        {
            _TragetPos = v;
        }

        public void SetTargetID(uint id)
        {
            _TragetID = id;
        }
    }

    //技能Buff冷却
    public struct CDGoods
    {
        /// <summary>
        /// The two fields are public and have no constructor, so a new value starts with both at
        /// zero.
        /// </summary>
        public int InType;
        public uint UseTime;
    }
    public void HideTemp()
    {
    }
    public void ShowTemp()
    {

    }

    /// <param name="up">是否上坐騎</param>
    public void SetRide(bool up)
    {
        // A non-zero GraphicsID blocks riding entirely.
        if (GraphicsID != 0)
            return;

        // A request is sent only when the wanted state differs from rideState: up while not
        // riding, or down while riding. This method does not change rideState itself.
        if (rideState == RideState.NotRide && up == true)
            UnitySingleton<NetManager>.Instance.SendRideStateChange();
        else if (rideState == RideState.OnRide && !up)
            UnitySingleton<NetManager>.Instance.SendRideStateChange();
    }
}
