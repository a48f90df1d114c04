/*
 * A card that previews a pet at a given star, rank and level, or hides itself through SetMax.
 * SetData binds widgets on first use, fills icon, level, type, quality and star strip, then resets
 * the inner clipped panel to a fixed starting position before showing the card.
 */
using UnityEngine;

public class Item_PetUp : MonoBehaviour 
{
    private UISprite sprPetIcon;
    private UISprite sprQuality;
    private UILabel labLv;
    private UILabel labType;
    private UILabel labName;
    private UILabel labPro;
    private UISprite sprStar;
    private UIPanel uiPanel;
    private SpringPanel springP;
    private bool bInit;

    /// <summary>
    /// Binds widgets once, guarded by bInit; SpringPanel and Lab_Pro are looked up under the child
    /// panel.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprPetIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuality = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("sprStar").GetComponent<UISprite>();
        labLv = transform.FindChild("Lab_Level").GetComponent<UILabel>();
        labType = transform.FindChild("Lab_Type").GetComponent<UILabel>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        springP = uiPanel.GetComponent<SpringPanel>();
        labPro = uiPanel.transform.FindChild("Lab_Pro").GetComponent<UILabel>();
    }

    public void SetMax()
    {
        gameObject.SetActive(false);
    }

    public void SetData(OnePetInfo pd,int star,int rank, int lv)
    {
        InitComponent();
        sprPetIcon.spriteName = pd.baseinfo.IconName;
        labLv.text = "LV." + lv.ToString();
        labType.text = UnitySingleton<DataManager>.Instance.GetString(pd.baseinfo.AttTypeDesc);
        Helper.SetPetQualityName(sprQuality, rank);
        // The star strip width grows 35 units per star at a fixed height of 33, e.g. 3 stars gives
        // 105 by 33.
        sprStar.SetDimensions(35 * star, 33);
        PetSarInfo newPS = pd.petConfigQuality.GetPetStarInfo(rank, star);

        // The spring is disabled first so it cannot keep moving the panel away from the position
        // set next; clipOffset is zeroed to match it.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(90, -184, 0);
        uiPanel.clipOffset = Vector2.zero;

        gameObject.SetActive(true);
    }
}
