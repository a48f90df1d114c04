/*
 * Drives the genie level-up panel: level, exp bar, three attack values, up to eight final skills
 * and the model and name of the form in use. Other code raises the static flags refreshUI,
 * showUpEffect and bGenieUp, which FixedUpdate consumes to redraw and play effects. A level-up
 * also opens a small tip with the new level and attack range, which counts down three seconds and
 * then becomes the current values. An advancement sub-panel can replace the model view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGenieUp : MonoBehaviour
{
    private GameObject objRed;

    private UILabel labName;
    private UILabel labLevel;
    private UILabel labExp;
    private UIProgressBar barExp;
    private ParticleSystem upEffect;
    private ParticleSystem LevelUpEffect;
    private Item_UIModelShow modelShow;
    private UIRideJP uiJP;
    private bool bInit = false;

    private GameObject objUpTip;
    private UILabel labTipCurLv;
    private UILabel labTipNextLv;
    private UILabel labTipCurAtk;
    private UILabel labTipNextAtk;
    /// <summary>
    /// Countdown state for the level-up tip: showTipTime counts whole seconds left, and UseTime
    /// counts down the part of the current second.
    /// </summary>
    private bool bTipTimeGo = false;
    private int showTipTime = 3;
    private float UseTime = 1f;
    private ItemGeniePro[] proInfos = new ItemGeniePro[3];
    private Item_GenieSkill[] skills = new Item_GenieSkill[8];

    /// <summary>
    /// Set by CheckUp and only read elsewhere; FixedUpdate shows the cached value and never re-runs
    /// the check.
    /// </summary>
    static public bool HaveRedTip = false;
    static public bool refreshUI = false;
    static public bool bGenieUp = false;
    static public bool showUpEffect = false;

    static public void CheckUp()
    {
        HaveRedTip = false;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionSwitchType.Type_Genie_Evolution)) return;

        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        uint level = player.GenieLevel;
        uint UpNeedExp = UnitySingleton<DataManager>.Instance.GetGenieUpLevelExp(level);

        // A zero exp requirement from the table means no red tip.
        if (UpNeedExp == 0) return;

        // The tip turns on when held goods give any genie level exp at all, not only enough for a
        // level.
        uint Goodexp = player.GetPlayerGenieLevelGoodExp();
        HaveRedTip = Goodexp != 0;
    }

    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = this.transform.FindChild("Label_Name").GetComponent<UILabel>();
        labLevel = this.transform.FindChild("Label_LV").GetComponent<UILabel>();
        labExp = this.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        upEffect = this.transform.FindChild("UpEffect").GetComponent<ParticleSystem>();
        barExp = this.transform.FindChild("sliExp").GetComponent<UIProgressBar>();
        for (int i = 0; i < 8; i++)
        {
            skills[i] = this.transform.FindChild("Skills/ItemGenieSkill" + (i + 1)).GetComponent<Item_GenieSkill>();
        }
        for (int i = 0; i < 3; i++)
        {
            proInfos[i] = this.transform.FindChild("Pro/Item_Genie_Pro" + (i + 1)).GetComponent<ItemGeniePro>();
        }
        modelShow = this.transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        LevelUpEffect = this.transform.FindChild("ModelPos/effectLevelUp").GetComponent<ParticleSystem>();
        uiJP = this.transform.FindChild("UIGenieJP").GetComponent<UIRideJP>();
        objRed = this.transform.FindChild("Btn_Up/Red").gameObject;

        objUpTip = this.transform.FindChild("UIPetUpInfo").gameObject;
        labTipCurLv = objUpTip.transform.FindChild("LabLv").GetComponent<UILabel>();
        labTipCurAtk = objUpTip.transform.FindChild("LabCurAtk").GetComponent<UILabel>();
        labTipNextLv = objUpTip.transform.FindChild("LabNextLv").GetComponent<UILabel>();
        labTipNextAtk = objUpTip.transform.FindChild("LabNextAtk").GetComponent<UILabel>();
    }

    public void Show()
    {
        InitComponent();

        ShowGenieInfo();
        CheckUp();

        objRed.SetActive(HaveRedTip);
        gameObject.SetActive(true);

        // UIGenie.SpecialID2 requests a sub-view on open; 1 opens the advancement panel. It is
        // reset to 0 so the next Show does not reopen it.
        int Action = UIGenie.SpecialID2;
        switch (Action)
        {
            case 1:    //进阶界面
                ShowRideJP();
                break;
        }
        UIGenie.SpecialID2 = 0;
    }

    public void Hide()
    {
        // Child references exist only after InitComponent, so Hide on a never-shown panel just
        // deactivates it.
        if (bInit)
        {
            bTipTimeGo = false;
            objUpTip.SetActive(false);
            CloseRideJP();
        }
        gameObject.SetActive(false);
    }

    public void CloseRideJP()
    {
        uiJP.Hide();
        modelShow.gameObject.SetActive(true);
    }

    public void ShowRideJP()
    {
        uiJP.Show((int)ERideJPLogicType.Type_Genie);
        modelShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws every value from the main player. On a level-up the new level and attack range go to
    /// the tip's next labels and start its countdown; otherwise they go straight to the current
    /// labels.
    /// </summary>
    void ShowGenieInfo(bool isLevelUp = false)
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        proInfos[0].SetData(UnitySingleton<DataManager>.Instance.GetString(501418), player.GetGenieProValue((int)GameProType.S_Genie_Extra_Atk) + "-" + player.GetGenieProValue((int)GameProType.Max_Genie_Extra_Atk));
        proInfos[1].SetData(UnitySingleton<DataManager>.Instance.GetGameBaseProName((int)GamePropertyType.ATK), player.GetPlayerFightProperty(16).ToString());
        proInfos[2].SetData((int)GameProType.PET_EXTRA_ATK, player.GetPlayerFightPropertyF(23).ToString());

        uint level = player.GenieLevel;

        if (isLevelUp)
        {
            ShowGenieUpTip((int)level, player.GetGenieProValue((int)GameProType.S_Genie_Extra_Atk), player.GetGenieProValue((int)GameProType.Max_Genie_Extra_Atk));
        }
        else
        {
            SetCurTipShow((int)level, player.GetGenieProValue((int)GameProType.S_Genie_Extra_Atk), player.GetGenieProValue((int)GameProType.Max_Genie_Extra_Atk));
        }

        labLevel.text = "Lv." + level;
        uint UpNeedExp = UnitySingleton<DataManager>.Instance.GetGenieUpLevelExp(level);
        labExp.text = player.GenieUpExp + "/" + UpNeedExp;

        // A zero requirement shows a full bar instead of dividing by zero.
        if (UpNeedExp == 0)
        {
            barExp.value = 1f;
        }
        else
        {
            barExp.value = player.GenieUpExp / (float)UpNeedExp;
        }

        List<GenieSkill> GenieSkillList = UnitySingleton<DataManager>.Instance.GetGenieFinalSkill();
        // Slots beyond the table's skill count are not cleared or hidden.
        for (int i = 0; i < 8; i++)
        {
            if (i < GenieSkillList.Count)
            {
                skills[i].SetData(GenieSkillList[i]);
            }
        }

        uint EvoID = player.GenieUseEvoID;
        GenieEvo g = UnitySingleton<DataManager>.Instance.GetGenieEvoInfo(EvoID);
        // Model and name change only when the used form is found in the table.
        if (g != null)
        {
            modelShow.ShowModel(g.ModelID, g.ModelPosY, g.ModelScale, 0, 3);
            labName.text = UnitySingleton<DataManager>.Instance.GetString(g.NameIndex);
        }
        player = null;
    }

    void SetCurTipShow(int lv, int atk1, int atk2)
    {
        labTipCurLv.text = lv.ToString();
        labTipCurAtk.text = atk1 + "-" + atk2;
    }

    void ShowGenieUpTip(int lv, int atk1, int atk2)
    {
        labTipNextLv.text = lv.ToString();
        labTipNextAtk.text = atk1 + "-" + atk2;
        showTipTime = 3;
        UseTime = 1f;
        bTipTimeGo = true;
        objUpTip.SetActive(true);
    }

    /// <summary>
    /// Runs every FixedUpdate, where Time.deltaTime is the fixed step. Each time UseTime drops
    /// below 0.001 one second is counted; after three, the next values become current and the tip
    /// hides.
    /// </summary>
    void UpdateUpTipShow()
    {
        if (bTipTimeGo)
        {
            UseTime -= Time.deltaTime;
            if (UseTime < 0.001f)
            {
                UseTime = 1f;
                showTipTime--;
                if (showTipTime <= 0)
                {
                    bTipTimeGo = false;
                    labTipCurLv.text = labTipNextLv.text;
                    labTipCurAtk.text = labTipNextAtk.text;
                    labTipNextLv.text = string.Empty;
                    labTipNextAtk.text = string.Empty;
                    objUpTip.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing before the first Show. When both refreshUI and bGenieUp are set in one tick,
    /// ShowGenieInfo runs twice and the second call starts the level-up tip.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit) return;
        if (refreshUI)
        {
            refreshUI = false;
            ShowGenieInfo();
            objRed.SetActive(HaveRedTip);
        }
        if (showUpEffect)
        {
            showUpEffect = false;
            upEffect.Play();
        }
        if (bGenieUp)
        {
            bGenieUp = false;
            ShowGenieInfo(true);
            LevelUpEffect.Play();
            objRed.SetActive(HaveRedTip);
        }
        UpdateUpTipShow();
    }
}
