/*
 * Shows one podium slot: a dan icon and a player model rebuilt from a compressed snapshot, or a
 * no-one label when the slot is empty. ShowOwnerModel LZW-decodes the bytes into a 512 KB buffer,
 * then walks type-and-size blocks, passing the base-property and equipment blocks to a Player
 * component that CreateCityOwner builds under ModelPos/MPos. Each model build first destroys the
 * previous one, so pCityOwner holds at most one model per slot.
 */
using UnityEngine;
using System;

public class Item_ZcPodium : MonoBehaviour
{
    bool bInit;

    UISprite rankIcon;
    UILabel labName;
    GameObject labNoOne;
    Transform tranModle;

    Player pCityOwner;

    void Init()
    {
        if (bInit) return;
        bInit = true;

        rankIcon = transform.FindChild("RankIcon").GetComponent<UISprite>();

        labName = transform.FindChild("labName").GetComponent<UILabel>();

        labNoOne = transform.FindChild("_labNoOne").gameObject;

        tranModle = transform.FindChild("ModelPos/MPos");
    }


    /// <summary>
    /// dan selects the icon through DataManager; the icon is resized to its sprite before being
    /// shown.
    /// </summary>
    public void Show(byte[] data, int dan)
    {
        Init();

        rankIcon.spriteName = UnitySingleton<DataManager>.Instance.GetKfScoreDanIconByID(dan);
        rankIcon.MakePixelPerfect();
        rankIcon.gameObject.SetActive(true);

        labNoOne.SetActive(false);

        ShowOwnerModel(data);
    }

    /// <summary>
    /// Hides the ModelPos container but does not destroy an existing model; a later Show with data
    /// reactivates the container in CreateCityOwner.
    /// </summary>
    public void ShowNoOne()
    {
        Init();

        rankIcon.gameObject.SetActive(false);

        labName.text =string.Empty;

        transform.FindChild("ModelPos").gameObject.SetActive(false);
        labNoOne.SetActive(true);
    }

    /// <summary>
    /// A null pData removes the old model and leaves the name label as it was.
    /// </summary>
    void ShowOwnerModel(byte[] pData)
    {
        ClearModel();


        if (pData != null)
        {
            CreateCityOwner();
            LZW.Instance.Init();
            LZW.Instance.SetEncoderData(pData, (uint)pData.Length);
            // Decoded output is capped at 524288 bytes, and the reported length is clamped to 0
            // through that size to give the end of usable data.
            int BufferSize = 1024 * 512;
            byte[] tempBuffer = new byte[BufferSize];
            int length = 0;
            LZW.Instance.lzw_decode(tempBuffer, (uint)BufferSize, out length);
            uint nDataEnd = (uint)Mathf.Clamp(length, 0, BufferSize);
            uint nCurDataPos = 0;
            // The stream starts with two uint values; the second, nCheckZ, is used as the end
            // offset for the block loop.
            uint nCheckX = BitConverter.ToUInt32(tempBuffer, (int)nCurDataPos);
            nCurDataPos += sizeof(uint);
            uint nCheckZ = BitConverter.ToUInt32(tempBuffer, (int)nCurDataPos);
            nCurDataPos += sizeof(uint);

            uint nSize = 0;
            uint nDataType = 0;
            // Each block is a uint type, a uint size, then that many bytes. The loop stops when a
            // header would pass the decoded end, at type 1000, or when the size is larger than the
            // bytes left.
            while (nCurDataPos < nCheckZ)
            {
                if (nCurDataPos + 2 * sizeof(uint) > nDataEnd)
                {
                    break;
                }
                nDataType = BitConverter.ToUInt32(tempBuffer, (int)nCurDataPos);
                nCurDataPos += sizeof(uint);
                nSize = BitConverter.ToUInt32(tempBuffer, (int)nCurDataPos);
                nCurDataPos += sizeof(uint);	//前2两个为类型与大小  直接跳过
                if (nDataType == 1000u)
                {
                    break;
                }
                // Subtracting avoids uint wraparound from adding: with nDataEnd 200 and the
                // payload at 108, a size of 100 stops the loop because only 92 bytes remain.
                if (nSize > nDataEnd - nCurDataPos)
                {
                    break;
                }
                byte[] tempData = new byte[nSize];
                Array.Copy(tempBuffer, nCurDataPos, tempData, 0u, nSize);

                // Blocks of other types are skipped by their size.
                switch (nDataType)
                {
                    case (uint)ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
                        pCityOwner.SetBaseInfo(tempData);
                        break;
                    case (uint)ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
                        pCityOwner.DeserializeEquipQuick(tempData);
                        break;
                }

                nCurDataPos += nSize;		//子数据块的大小后移
            }
            // The ID is set again to the same value CreateCityOwner gave before the model is
            // built.
            pCityOwner.ID = 7778;
            pCityOwner.CreateModel();

            labName.text = pCityOwner.DisName;
        }

    }

    /// <summary>
    /// Takes an empty object from the empobj pool, names it U_7778, puts it on the Player layer and
    /// sets it up as a UI-role player without a head display. It is placed at zero offset and unit
    /// scale under the model anchor.
    /// </summary>
    public void CreateCityOwner()
    {
        GameObject obj = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
        uint id = 7778;
        obj.name = "U_" + id;
        obj.layer = LayerMask.NameToLayer("Player");
        pCityOwner = obj.AddComponent<Player>();

        pCityOwner.SetSpecialType(ModelSpecialType.Type_UIRole);
        pCityOwner.ID = id;
        pCityOwner.Type = ObjectType.NTYPE_PLAYER;
        pCityOwner.NeedHead = false;
        pCityOwner.isStatue = false;
        pCityOwner.transform.parent = tranModle;
        pCityOwner.gameObject.SetActive(true);
        pCityOwner.transform.localScale = Vector3.one;
        pCityOwner.transform.localPosition = Vector3.zero;
        tranModle.localRotation = Quaternion.identity;


        SZUIRenderQueueToWidget ssr = pCityOwner.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        ssr.renderoffset = 1;
        ssr.CHangeWIthNew();

        transform.FindChild("ModelPos").gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroys the whole GameObject and does not return it to the empobj pool.
    /// </summary>
    void ClearModel()
    {
        if (pCityOwner != null)
        {
            UnityEngine.Object.DestroyObject(pCityOwner.gameObject);
            pCityOwner = null;
        }
    }
}
