/*
 * LotteryReward carries one reward's display data, and Item_lotteryReward renders either a
 * LotteryReward or a TotemLoResult as a name, an icon, a quality frame and a count. Rewards with a
 * pet id take their display data from the main player's pet and from DataManager's pet table. Each
 * SetData destroys the current effect and, for a nonzero effect id, starts an asynchronous asset
 * load on the App singleton. SetQuestEffect then instantiates the loaded prefab under this item.
 */
using UnityEngine;
using System;

public class LotteryReward
{
    public int type;
    public int position;
    public int petid;
    public int count;
    public string iconName;
    public int qualityID;
    public int nameIndex;
    public int effectID;
    public LotteryReward()
    {
        type = 0;
        petid = 0;
        count = 0;
    }
};
public class Item_lotteryReward : MonoBehaviour {

    private bool bInit = false;
    private UILabel labName;
    private UILabel labNum;
    private UISprite sprIcon;
    private UISprite sprQuan;
    /// <summary>
    /// Effect instance owned by this item; it is destroyed before each new load and again before a
    /// loaded one replaces it.
    /// </summary>
    private GameObject effect = null;
    private int GoodIndex;
    Vector3 startV3 = new Vector3(-35, -170, 0);
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
    }

    public void SetData(LotteryReward info)
    {
        Init();
        // A petid of 0 marks a plain reward whose name index, icon and quality come straight from
        // the reward fields.
        if (info.petid == 0)
        {
            labName.text = MyColor.GetColor(info.nameIndex, (EMyColor)info.qualityID);
            sprIcon.spriteName = info.iconName;
            Helper.SetGoodQualityName(sprQuan, info.qualityID);
        }
        else
        {
            // If the pet or its table entry is missing, the method returns before the count and
            // effect are updated, so the item keeps what it showed before.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData((uint)info.petid) == null)
            {
                return;
            }
            PetData pInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData((uint)info.petid);
            if (!UnitySingleton<DataManager>.Instance.HasThisPetInfo(pInfo.Index))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("No Find Pet Index: " + pInfo.Index);
                }
                return;
            }
            OnePetInfo petInfo = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pInfo.Index);
            labName.text = MyColor.GetColor(petInfo.baseinfo.NameIndex, (EMyColor)petInfo.baseinfo.BaseQuality);
            sprIcon.spriteName = petInfo.baseinfo.IconName;
            Helper.SetGoodQualityName(sprQuan, petInfo.baseinfo.BaseQuality);
            pInfo = null;
            petInfo = null;
        }
        labNum.text = "×" + info.count;
        
        if (effect != null)
        {
            Destroy(effect);
            effect = null;
        }
        if (info.effectID != 0)
        {
            // The coroutine runs on the App object rather than on this item, so it outlives this
            // item being disabled or destroyed; this is why SetQuestEffect checks this == null.
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadEffect(
                UnitySingleton<EffectManager>.Instance.GetEffectNameByID(info.effectID),
                    SetQuestEffect, false));
        }
    }

    public void SetData(TotemLoResult info)
    {
        Init();

        GoodsData info1 = UnitySingleton<GoodsManager>.Instance.GetGoods(info.runeid);
        if (info1 == null)
        {
            // A rune id that GoodsManager does not know hides the item instead of leaving old data
            // on screen.
            this.gameObject.SetActive(false);
            return;
        }
        labName.text = info1.GetName(true);
        sprIcon.spriteName = info1.IconName;
        Helper.SetGoodQualityName(sprQuan, info1.Quality);

        labNum.text = "×" + info.count;

        if (effect != null)
        {
            Destroy(effect);
            effect = null;
        }
        if (info.effectID != 0)
        {
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadEffect(
                UnitySingleton<EffectManager>.Instance.GetEffectNameByID(info.effectID),
                    SetQuestEffect, false));
        }
    }

    private void SetQuestEffect(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded == makes this true once the component has been destroyed, so a late
        // callback does nothing.
        if (this == null)
            return;
        if (request != null)
        {
            GameObject obj = request.GetAsset<GameObject>();
            if (obj != null)
            {
                // Two loads can be in flight when SetData is called twice in a row; destroying
                // here keeps only the last effect to finish loading.
                if (effect != null)
                {
                    Destroy(effect);
                    effect = null;
                }
                effect = GameObject.Instantiate(obj);
                if (effect != null)
                {
                    // Parented with local position zero and scale one, so the effect sits centred
                    // on the item at its own size.
                    effect.transform.parent = this.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = Vector3.one;
                    effect.SetActive(true);
                }
            }
        }
    }

    public void DoEffect()
    {
    }
}
