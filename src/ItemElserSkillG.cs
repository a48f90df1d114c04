/*
 * Shows one material slot in the elder skill upgrade view, which works in one of two modes.
 * SetMustGoodData shows a fixed material with its owned/needed count and disables choosing.
 * SetUpGoodListData opens an empty choosable slot backed by a list of optional materials. In
 * choosable mode, SetUpGoodInfo fills the slot with a picked good and takes its ratio from the
 * list, and OutGood empties it again. OnClick reports the user's request through the static
 * UIElderSkillUP.UpGoodState.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemElserSkillG : MonoBehaviour {

    private int curGoodIndex;
    GameObject objUPStr;
    UILabel labGoodNum;
    UISprite sprIcon;
    UISprite sprQuan;
    private bool bInit = false;
    public bool isEnough = false;
    /// <summary>
    /// Ratio added by the chosen optional material; it is zero whenever the slot is empty or in
    /// fixed-material mode.
    /// </summary>
    public int upRadio = 0;
    List<ElderUpGood> elderUpG;
    ElderUpGood mustGood;
    /// <summary>
    /// True only in the choosable mode set by SetUpGoodListData; it selects which branch OnClick
    /// takes.
    /// </summary>
    bool CanChooseGood = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        objUPStr = transform.FindChild("_LabTip").gameObject;
        labGoodNum = transform.FindChild("Lab_N").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetMustGoodData(ElderUpGood eug)
    {
       
        InitComponent();
        mustGood = eug;
        upRadio = 0;
        CanChooseGood = false;
        curGoodIndex = eug.GoodIndex;
        elderUpG = null;
        GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodIndex);
        sprIcon.enabled = good!= null;
        sprQuan.enabled = good != null;
        if (good != null)
        {
            sprIcon.spriteName = good.IconName;
            Helper.SetGoodQualityName(sprQuan, good.Quality);
        }
        uint myCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
        labGoodNum.text = myCount+"/"+eug.UpStuffCount;

        isEnough = myCount >= eug.UpStuffCount;
        // Green when enough is owned, red otherwise; a good picked in choosable mode is shown in
        // white instead.
        labGoodNum.color = isEnough ? Color.green : Color.red;
        objUPStr.SetActive(false);
        gameObject.SetActive(true);
    }

    public void SetUpGoodListData(List<ElderUpGood> eug)
    {
        InitComponent();
        mustGood = null;
        elderUpG = eug;
        upRadio = 0;
        CanChooseGood = true;
        curGoodIndex = 0;
        sprIcon.enabled = false;
        isEnough = false;
        sprQuan.enabled = false;
        objUPStr.SetActive(true);
        labGoodNum.text = string.Empty;
        gameObject.SetActive(true);
    }

    void OutGood()
    {
        InitComponent();
        upRadio = 0;
        curGoodIndex = 0;
        sprIcon.enabled = false;
        sprQuan.enabled = false;
        isEnough = false;
        objUPStr.SetActive(true);
        curGoodIndex = 0;
        labGoodNum.text = string.Empty;
    }

    public void SetUpGoodInfo(int goodIndex)
    {
        InitComponent(); 
        objUPStr.SetActive(false);
        GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
        sprIcon.enabled = good != null;
        sprQuan.enabled = good!= null;
        curGoodIndex = goodIndex;
        if (good != null)
        {
            sprIcon.spriteName = good.IconName;
            Helper.SetGoodQualityName(sprQuan,good.Quality);
        }

        // Matches goodIndex against the optional list to take its ratio and needed count. A
        // goodIndex not in the list leaves upRadio and the count text as they were.
        for (int i = 0; i < elderUpG.Count; i++)
        {
            if (goodIndex == elderUpG[i].GoodIndex)
            {
                upRadio = elderUpG[i].UpaDDStuffRatio;
                labGoodNum.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodIndex) + "/" + elderUpG[i].UpStuffCount;
                labGoodNum.color = Color.white;
            }
        }
    }


    public void OnClick()
    {
        // A filled choosable slot is emptied and posts state 1, and an empty one posts state 2. A
        // fixed slot holding a good opens the goods tip instead.
        if (CanChooseGood && curGoodIndex != 0)
        {
            OutGood();
            UIElderSkillUP.UpGoodState = 1;
            //取消选择
        }
        else if (CanChooseGood && curGoodIndex == 0)
        {
            UIElderSkillUP.UpGoodState = 2;
            //选择材料
        }
        if (!CanChooseGood && curGoodIndex > 0)
        {
            //显示详细
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodIndex), GoodsPosType.OtherDefault, null);
        }
    }
}
