/*
 * Shows pet models in two places. UIPetShowModel is a window that reads a pet's index, quality and
 * star count from static fields filled by SetPetData, then on Show looks up the pet's info,
 * requests its model from PoolManager and loads a quality-based effect from an asset bundle. Hide
 * is refused until the model load has finished or failed, and then calls the stored onClick
 * handler. Item_PetUpInfo shows one model with its name and a star slider, and Clear returns its
 * model to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIPetShowModel : UIWindow
{
    bool bInit = false;
    UILabel labPet;
    UISprite sp_petStar;
    Transform tModelPos;
    GameObject effectPet;

    GameObject objModel = null;
    string curPetModleName;

    int curshowModleID = 0;

    float fScale = 1;
    float posY = 0f;

    /// <summary>
    /// Static, so SetPetData can be called before the window is shown; Show reads them later.
    /// </summary>
    static int petIndex = 0;
    static int petQuality = 0;
    static int petStar = 0;

    /// <summary>
    /// Shared by all instances; only the first effect ever loaded starts FirstEffect.
    /// </summary>
    static int loadTimes = 0;

    /// <summary>
    /// False from Show until the model arrives or fails to load; Hide does nothing while it is
    /// false.
    /// </summary>
    bool loadEnd = false;

    public static PetShowHandler onClick;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        labPet = transform.FindChild("Lab_Name").GetComponent<UILabel>();

        sp_petStar = transform.FindChild("star").GetComponent<UISprite>();
        tModelPos = transform.FindChild("ModelPos");
    }

    public override void Show()
    {
        Init();
        loadEnd = false;
        // base.Show runs only for a nonzero index known to DataManager, so an unknown pet keeps
        // the window hidden.
        if (CheckPet(petIndex))
        {
            CreatePet(petIndex);
            base.Show();
        }
    }

    public override void Hide()
    {
        if (!loadEnd)
            return;
        if (onClick != null)
            onClick();
        base.Hide();
    }

    public static void SetPetData(int index, int quality, int starLv, PetShowHandler handler = null)
    {
        petIndex = index;
        petQuality = quality;
        petStar = starLv;
        onClick = handler;
    }

    public static void SetPetData(int petid, PetShowHandler handler = null)
    {
        PetData data = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData((uint)petid);
        if (data != null)
        {
            petIndex = (int)data.Index;
            petQuality = data.Quality;
            petStar = data.startRank;

        }
        else
        {
            // An unknown pet id resets the statics to 0, which CheckPet then rejects.
            petIndex = 0;
            petQuality = 0;
            petStar = 0;
        }
        onClick = handler;
    }


    bool CheckPet(int petIndex)
    {
        if (petIndex == 0)
            return false;
        if (!UnitySingleton<DataManager>.Instance.HasThisPetInfo((uint)petIndex))
        {
            if(LOG.LogError)
                Debug.LogError("No Find Pet Index: " + petIndex);
            return false;
        }
        return true;
    }

    public void CreatePet(int petid)
    {
        if (petIndex != 0)
        {
            OnePetInfo pInfo = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex((uint)petIndex);
            // ClearModel runs before curPetModleName is replaced, so the previous model goes back
            // to the pool under its own name.
            ClearModel();
            LoadEffect(petQuality);

            labPet.text = UnitySingleton<DataManager>.Instance.GetString(pInfo.baseinfo.NameIndex);

            // Star sprite width grows 35 per star, e.g. 3 stars give 105.
            sp_petStar.width = petStar * 35;

            curshowModleID = pInfo.baseinfo.ModelID;

            curPetModleName = UnitySingleton<DataManager>.Instance.GetModelName(curshowModleID);
            fScale = pInfo.baseinfo.PetFcubage;
            posY = pInfo.baseinfo.PetHighOffset;
            // The model arrives later through OnModelLoadEnd; loadEnd stays false until then.
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curPetModleName, AssetType.Model, OnModelLoadEnd, true);

            pInfo = null;
        }
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            // A failed load still sets loadEnd so the window can be closed.
            loadEnd = true;
            if(LOG.LogError)
                Debug.LogError("创建模型错误：" + curPetModleName);
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        // The anchor rotation is reset, then the model is placed at the pet's height offset and
        // scale and turned 180 degrees about Y.
        tModelPos.localRotation = Quaternion.identity;
        objModel.transform.parent = tModelPos;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;
        objModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        loadEnd = true;
    }

    void ClearModel()
    {
        curshowModleID = 0;
        if (objModel != null)
        {
            // With no model name there is no pool to return the object to, so it is destroyed
            // instead.
            if (string.IsNullOrEmpty(curPetModleName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curPetModleName, objModel);
            }
            objModel = null;
        }
    }

    void LoadEffect(int Quality)
    {
        string effectName = string.Empty;
        // Qualities 1 to 5 pick an effect; any other quality loads nothing and leaves an earlier
        // effect in place.
        switch(Quality)
        {
            case 1:
                effectName = "choujiang_pet_effect_00";
                break;
            case 2:
                effectName = "choujiang_pet_effect_01";
                break;
            case 3:
                effectName = "choujiang_pet_effect_02";
                break;
            case 4:
                effectName = "choujiang_pet_effect_03";
                break;
            case 5:
                effectName = "choujiang_pet_effect_04";
                break;
            default:
                break;
        }
        if(!string.IsNullOrEmpty(effectName))
        {
            StartCoroutine(AssetBundleManager.loader.LoadEffect(effectName, SetEffect, false));
        }
    }

    void SetEffect(AssetBundleLoadAssetOperation request)
    {
        GameObject tempEffect = request.GetAsset<GameObject>();
        if (tempEffect != null)
        {
            // The earlier effect instance is destroyed before a new one is made, so the window
            // keeps at most one.
            if (effectPet != null)
                GameObject.Destroy(effectPet);
            effectPet = GameObject.Instantiate(tempEffect);
            effectPet.transform.parent = transform;
            effectPet.transform.localPosition = new Vector3(0, 0, -100);
            effectPet.transform.localScale = Vector3.one;
            if (loadTimes == 0)
            {
                StartCoroutine(FirstEffect());
            }
            loadTimes ++;
            effectPet.SetActive(true);
        }
    }

    /// <summary>
    /// Started only for the first effect loaded across all instances; after 0.1 seconds it passes
    /// 200 to Helper.SetGameObjectRender for that effect.
    /// </summary>
    IEnumerator FirstEffect()
    {
        yield return new WaitForSeconds(0.1f);
        Helper.SetGameObjectRender(effectPet, 200);
    }
}

public class Item_PetUpInfo : MonoBehaviour
{
    Transform tranModel;
    UILabel labName;
    UISlider sliStar;

    string curPetModleName;

    bool bInit = false;
    GameObject objModel;

    float scale;
    float posY;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("LabCurName").GetComponent<UILabel>();
        sliStar = transform.FindChild("proCurStar").GetComponent<UISlider>();
        tranModel = transform.FindChild("ModelStar");
    }


    public void SetData(int modelID, int mStar, int mQuality, int nameIndex, float fScale, float pY)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetString(nameIndex);
        curPetModleName = UnitySingleton<DataManager>.Instance.GetModelName(modelID);
        posY = pY;
        scale = fScale;
        // The star slider fills in fifths, e.g. 3 stars give 0.6.
        sliStar.value = mStar / 5.0f;
        UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curPetModleName, AssetType.Model, OnModelLoadEnd, true);
    }


    public void Clear()
    {
        ClearModel();
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        // Unity's overloaded == is true once the component is destroyed, so a load finishing after
        // destruction is ignored.
        if (this == null)
            return;
        if (modelPool == null)
        {
            if(LOG.LogError)
                Debug.LogError("创建模型错误：" + curPetModleName);
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }


    void ClearModel()
    {
        if (objModel != null)
        {
            // With no model name there is no pool to return to, so the object is destroyed.
            if (string.IsNullOrEmpty(curPetModleName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curPetModleName, objModel);
            }
            objModel = null;
        }
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModel;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * scale;
        objModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }
}
