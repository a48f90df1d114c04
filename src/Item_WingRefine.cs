/*
 * Shows the wing chosen for refining. An empty slot shows a no-equipment marker. A filled slot
 * shows the icon, the quality frame and three info lines: level limit, class requirement and step
 * level. Clicking a filled slot shows the item tip, and clicking an empty one opens the picker
 * with the player's refinable wings at position 0.
 */
using UnityEngine;

public class Item_WingRefine : MonoBehaviour
{
    UISprite sprIcon = null;   //图标
    UISprite sprQuan = null;   //边框
    GameObject objNoG = null; //没有装备
    UILabel labInfo = null;
    Goods gs = null;
    bool bInit = false;

    void InitComponent()
    {
        if (bInit) { return; }
        bInit = true;

        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        objNoG = transform.FindChild("objNoG").gameObject;
    }

    /// <summary>
    /// Only the visuals are cleared, not gs. After a failed data lookup, gs still holds the good,
    /// so a click shows its tip.
    /// </summary>
    void ShowEmpty()
    {
        InitComponent();
        labInfo.text = string.Empty;
        sprIcon.enabled = sprQuan.enabled = false;
        objNoG.SetActive(true);
    }

    public void ShowWing(Goods good)
    {
        InitComponent();
        gs = good;

        if (gs == null)
        {
            ShowEmpty();
        }
        else
        {
            GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
            if (goodData == null)
            {
                ShowEmpty();
                return;
            }

            objNoG.SetActive(false);

            sprIcon.enabled = sprQuan.enabled = true;
            sprIcon.spriteName = goodData.IconName;
            // A non-zero quality add-on on the item overrides the base quality. Example: add-on 0
            // and base quality 3 gives the frame for 3.
            int goodq = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
            if (goodq == 0)
            {
                goodq = goodData.Quality;
            }
            Helper.SetGoodQualityName(sprQuan, goodq);

            string info = string.Empty;
            // Each line's format string comes from the DataManager string table by ID. The lines
            // are joined with "\n", and the last line has none.
            info += string.Format(UnitySingleton<DataManager>.Instance.GetString(100061), goodData.LevelLimit) + "\n";   //等级要求：
            info += string.Format(UnitySingleton<DataManager>.Instance.GetString(100062), Occupation.GetOccName(goodData.OccLimit, goodData.OccStagelimit)) + "\n";  //职业要求：
            info += string.Format(UnitySingleton<DataManager>.Instance.GetString(501702), goodData.StepLv);
            labInfo.text = info;
        }
    }

    void OnClick()
    {
        if (gs != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs);
        }
        else
        {
            UIWingSystem.ShowOperate(UIWingOpera.opType.WingRefine, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyWingToRefine(), 0);
        }
    }
}
