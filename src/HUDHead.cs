/*
 * Drives an NGUI overhead display for one scene object: a multi-line name label, a countdown
 * label, a pooled HP slider and several icon sprites placed from the label's printed size.
 * InitCompent must run first, because it resolves the child widgets by name, and both Update and
 * the BossCreateTime setter check for it. Each Show method (player, building, monster, pet, NPC)
 * rewrites the label and switches sprites on or off. The player path keeps name, title, trade and
 * stage in fields so UpdateNameColor and UpdateTradeName can rebuild the text later through
 * ShowPlayerHead. A nonzero BossCreateTime starts a countdown that Update refreshes until server
 * time reaches it.
 */
using UnityEngine;


public class HUDHead : MonoBehaviour
{
    private UILabel labShow;
    private UILabel labShowTime;
    private UISprite sprBoss;
    private UISprite spr1;
    private UISprite spr2;
    private UISprite spr3;
    private UISprite spr4;
    private UISprite spr5;
    private UISprite sprTitle;
    private UISprite sprSurLv;
    /// <summary>
    /// CreateHpBar compares this with the requested type, and it destroys the existing slider only
    /// when the two differ.
    /// </summary>
    private int curHpBarType;
    private UISlider sliHpBar;
    /// <summary>
    /// Set once by InitCompent; Update and the BossCreateTime setter check it so they do not write
    /// to labShowTime before the widgets are looked up.
    /// </summary>
    private bool bInit;
    private uint thisPayerTitleID;
    public uint thisTradeID;
    /// <summary>
    /// Plain composed player name; colorDisName holds the color-wrapped copy that ShowPlayerHead
    /// puts on the label's last line.
    /// </summary>
    private string strDisName = string.Empty;
    private string colorDisName = string.Empty;
    private string strTitle = string.Empty;
    private string strTrade = string.Empty;
    /// <summary>
    /// Stays -1 until ShowPlayerInfo runs; values of 4 or more show sprSurLv and move spr2 20 units
    /// farther right to make room for it.
    /// </summary>
    private int thisPlayerOccStage = -1;
    private Transform tran_parent;
    /// <summary>
    /// tran_parent and tran_pos are kept in fields so the pool callback OnLoaded can still place
    /// the bar after it loads.
    /// </summary>
    private Vector3 tran_pos;
    /// <summary>
    /// Collects frame time so the countdown text is rebuilt roughly once a second rather than every
    /// frame.
    /// </summary>
    private float tempTime;
    protected bool up_boss_time;

    public HUDHead()
    {
    }

    /// <summary>
    /// Runs only once. Every named child ("Label1", "Label2", "Spr1" to "Spr5", "SprTitle",
    /// "SprBoss", "SprSurLv") must exist under this transform.
    /// </summary>
    public void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labShow = base.transform.FindChild("Label1").GetComponent<UILabel>();
        this.labShowTime = base.transform.FindChild("Label2").GetComponent<UILabel>();
        this.labShowTime.text = string.Empty;
        this.spr1 = base.transform.FindChild("Spr1").GetComponent<UISprite>();
        this.spr2 = base.transform.FindChild("Spr2").GetComponent<UISprite>();
        this.spr3 = base.transform.FindChild("Spr3").GetComponent<UISprite>();
        this.spr4 = base.transform.FindChild("Spr4").GetComponent<UISprite>();
        this.spr5 = base.transform.FindChild("Spr5").GetComponent<UISprite>();
        this.sprTitle = base.transform.FindChild("SprTitle").GetComponent<UISprite>();
        this.sprBoss = base.transform.FindChild("SprBoss").GetComponent<UISprite>();
        this.sprSurLv = base.transform.FindChild("SprSurLv").GetComponent<UISprite>();
    }

    /// <summary>
    /// The placement is stored before the pool is asked for prefab "hp_bar_" plus type (type 2 asks
    /// for "hp_bar_2"), because OnLoaded may run later and reads those fields.
    /// </summary>
    public void CreateHpBar(int type, Vector3 tranPos, Transform tranP)
    {
        tran_parent = tranP;
        tran_pos = tranPos;
        // The empty branch covers the case where there is no bar yet or the type is unchanged; the
        // old bar is destroyed only when one exists and the type differs.
        if (!(this.sliHpBar != null) || type == this.curHpBarType)
        {
        }
        else
        {
            Object.Destroy(this.sliHpBar.gameObject);
        }
        PoolManager.Instance.TryGetPoolObjct("hp_bar_" + type, AssetType.Model, OnLoaded, true);
    }
    /// <summary>
    /// A null pool is ignored, and so is an object without a UISlider.
    /// </summary>
    private void OnLoaded(Pool p)
    {
        if (p != null)
        {
            sliHpBar = p.GetObject().GetComponent<UISlider>();
            if (sliHpBar == null)
                return;

            sliHpBar.gameObject.SetActive(true);
            // The bar is first parented under tran_parent so tran_pos is read in that parent's
            // local space. Reparenting to this head keeps that world position, because Unity's
            // parent setter preserves world placement.
            sliHpBar.transform.parent =tran_parent;
            sliHpBar.transform.localScale = Vector3.one;
            sliHpBar.transform.localPosition = tran_pos;
            sliHpBar.transform.parent = base.transform;
            // Moves the bar left by half its background width so it sits centred; a width of 100
            // moves it 50 units. The division is on integers, so a width of 101 also gives 50.
            sliHpBar.transform.localPosition -= new Vector3(sliHpBar.backgroundWidget.width / 2, 0f, 0f);
        }
    }

    public void Clear()
    {
        if (this.sliHpBar != null && this.sliHpBar.gameObject != null)
        {
            Object.Destroy(this.sliHpBar.gameObject);
        }
    }

    public void UpdateHpBar(float fValue)
    {
        if (this.sliHpBar != null)
        {
            // UpdateHpBar does nothing until OnLoaded has assigned a slider; NGUI's UISlider takes
            // this value as a 0 to 1 fraction.
            this.sliHpBar.value = fValue;
        }
    }

    public void Show(ObjectType objType, uint id, bool ForceShow = false)
    {
        // The head shows unless the HideHeadShow setting is on, and ForceShow overrides that
        // setting.
        base.gameObject.SetActive(!LocalSetting.SysSetting.HideHeadShow || ForceShow);
        if (objType == ObjectType.NTYPE_AI_PLAYER || objType == ObjectType.NTYPE_PLAYER)
        {
            // The boss icon appears only for the two player types, and only when DataManager
            // reports a boss drop for id.
            this.SetBossIcon(DataManager.Instance.HasBossDrop(id));
        }
        else
        {
            this.SetBossIcon(false);
        }
    }
    private void Update()
    {
        // Once the countdown target is reached, the label is cleared and the countdown stops until
        // BossCreateTime is set again.
        if (this.bInit && this.up_boss_time)
        {
            if (this.BossCreateTime <= Global.ServerTimeForSecond)
            {
                this.up_boss_time = false;
                this.labShowTime.text = string.Empty;
                return;
            }
            this.tempTime += Time.deltaTime;
            // Resetting to 0 drops the fractional excess, so each refresh comes slightly more than
            // one second after the last; with a target of 1000 and server time 940 the label shows
            // 60 seconds left.
            if (this.tempTime > 1f)
            {
                this.tempTime = 0f;
                this.labShowTime.text = this.GetTimeShow();
            }
        }
    }
    /// <summary>
    /// Name = DisName, plus "·" and the knight name when knightID is nonzero, plus the localized
    /// string for localMap. UpdateNameColor rebuilds the label before any sprite is placed, because
    /// the spr2 position depends on labShow.printedSize and that size must reflect the new text.
    /// </summary>
    public void ShowPlayerInfo(string DisName, int pkvalue, string strTradeInfo, string Title, string iconID, string iconID2, int vip_lv, int localMap, uint playerTitleID, int knightID, bool isOutLine, int occStage)
    {
        string knightSuffix;
        if (knightID != 0)
        {
            knightSuffix = "·" + DataManager.Instance.GetKnightName(knightID);
            this.strDisName = DisName + knightSuffix + DataManager.Instance.GetString(localMap);
        }
        else
        {
            this.strDisName = DisName + DataManager.Instance.GetString(localMap);
        }
        if (isOutLine)
        {
            // For isOutLine, localized string 500109 is put in front of the whole composed name.
            this.strDisName = DataManager.Instance.GetString(500109) + this.strDisName;
        }
        this.strTitle = Title;
        this.thisPayerTitleID = playerTitleID;
        this.strTrade = strTradeInfo;
        this.thisPlayerOccStage = occStage;

        this.UpdateNameColor(pkvalue);
        if (!string.IsNullOrEmpty(iconID))
        {
            spr1.enabled = true;
            spr1.type = UIBasicSprite.Type.Sliced;
            spr1.spriteName = iconID;
            spr1.MakePixelPerfect();
            spr1.pivot = UIWidget.Pivot.Right;
        }
        else
        {
            spr1.enabled = false;
        }
        // Clears the battle background; UpdateBattleIcon turns it back on where the scene needs
        // it.
        spr3.enabled = false;
        RoleTitleInfo roleTitleByID = DataManager.Instance.GetRoleTitleByID((int)this.thisPayerTitleID);
        if (roleTitleByID == null)
        {
            this.sprTitle.enabled = false;
        }
        else
        {
            // A title whose record has a non-empty SpiritName is drawn as the sprTitle graphic;
            // otherwise ShowPlayerHead writes it as a text line.
            this.sprTitle.enabled = (roleTitleByID.SpiritName != string.Empty);
        }
        spr4.enabled = false;
        spr5.enabled = false;
        // UpdateSuprLvIcon returns early below stage 4 without disabling the icon, so this line is
        // what hides it.
        sprSurLv.enabled = (this.thisPlayerOccStage >= 4);

        if (this.thisPlayerOccStage >= 4)
        {
            UpdateSuprLvIcon(this.thisPlayerOccStage);
        }

        if (!string.IsNullOrEmpty(iconID2))
        {
            // The PK icon is visible only while function 16 is usable. It sits right of the name
            // at half the printed width plus 25, or plus 45 when the stage icon takes that spot; a
            // width of 120 gives x of 85 or 105.
            spr2.enabled = DataManager.Instance.FunctionCanUse(16, false);
            spr2.spriteName = iconID2;
            spr2.pivot = UIWidget.Pivot.Left;
            spr2.transform.localPosition = (this.thisPlayerOccStage < 4) ? new Vector3(this.labShow.printedSize.x / 2f + 25f, 5f, 0f) : new Vector3(this.labShow.printedSize.x / 2f + 45f, 5f, 0f);
        }
        else
        {
            spr2.enabled = false;
        }
        this.labShowTime.text = string.Empty;
    }

    public void UpdateTeamIcon(bool bTeam)
    {
        // In these scene types the team icon is always hidden, whatever bTeam says.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALBATTLE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            bTeam = false;
        }
        if (!bTeam)
        {
            spr4.enabled = false;
        }
        else
        {
            spr4.spriteName = "red_team";
            spr4.enabled = true;
            spr4.pivot = UIWidget.Pivot.Right;
            if (!spr3.enabled)
            {
                // With no battle background, the icon sits 10 units left of the name's left edge;
                // otherwise it goes 45 units left of spr3.
                spr4.transform.localPosition = new Vector3(-this.labShow.printedSize.x / 2f - 10f, 5f, 0f);
            }
            else
            {
                spr4.transform.localPosition = spr3.transform.localPosition - new Vector3(45f, 0f, 0f);
            }
        }
        // The foe icon's position depends on spr4, so it is laid out again with its current
        // visibility.
        this.UpdateFoeIcon(spr5.enabled);
    }

    /// <summary>
    /// Icons are chained leftward: with neither spr3 nor spr4 shown, the icon goes 10 left of the
    /// name (x -70 for a width of 120); with only spr3, 45 left of spr3; with spr4 shown, 50 left
    /// of spr4.
    /// </summary>
    public void UpdateFoeIcon(bool bFoe)
    {
        if (!bFoe)
        {
            spr5.enabled = false;
        }
        else
        {
            spr5.spriteName = "chouren";
            spr5.enabled = true;
            spr5.pivot = UIWidget.Pivot.Right;
            if (!spr4.enabled && !spr3.enabled)
            {
                spr5.transform.localPosition = new Vector3(-this.labShow.printedSize.x / 2f - 10f, 5f, 0f);
            }
            else if (!spr4.enabled)
            {
                spr5.transform.localPosition = spr3.transform.localPosition - new Vector3(45f, 0f, 0f);
            }
            else
            {
                spr5.transform.localPosition = spr4.transform.localPosition - new Vector3(50f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Stages below 4 leave the icon's enabled state unchanged, so callers must hide it themselves.
    /// The position matches spr2's base spot, which is why spr2 moves 20 further out at stage 4 and
    /// above.
    /// </summary>
    public void UpdateSuprLvIcon(int stage)
    {
        if (stage < 4)
        {
            return;
        }
        this.sprSurLv.spriteName = "4zhuan_zhizun";
        sprSurLv.enabled = true;
        sprSurLv.transform.localPosition = new Vector3(this.labShow.printedSize.x / 2f + 25f, 5f, 0f);
    }

    /// <summary>
    /// Uses the same placement rule as ShowPlayerInfo and reads the stored stage, so it gives the
    /// right spot only after ShowPlayerInfo has run.
    /// </summary>
    public void UpdatePKIcon(string icon)
    {
        spr2.enabled = DataManager.Instance.FunctionCanUse(16, false);
        spr2.spriteName = icon;
        spr2.pivot = UIWidget.Pivot.Left;
        spr2.transform.localPosition = (this.thisPlayerOccStage < 4) ? new Vector3(this.labShow.printedSize.x / 2f + 25f, 5f, 0f) : new Vector3(this.labShow.printedSize.x / 2f + 45f, 5f, 0f);
    }

    /// <summary>
    /// In the league-war scene, the red or blue background comes from the attack flag stored for
    /// id. Elsewhere it applies only inside the cross battlefield with a nonzero team: 1 is red, 2
    /// is blue, and any other value keeps the previous sprite name but still turns it on.
    /// </summary>
    public void UpdateBattleIcon(int battleTeam, uint id)
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR)
        {
            
            this.spr3.spriteName = (TradeManager.Instance.GetKFZAttackFlagByID(id) != 0) ? "name_red_BG" : "name__bule_BG";
        }
        else
        {
            if (!SceneManager.NowInCrossBattlefield)
            {
                return;
            }
            if (battleTeam == 0)
            {
                return;
            }
            if (battleTeam == 1)
            {
                this.spr3.spriteName = "name_red_BG";
            }
            else if (battleTeam == 2)
            {
                this.spr3.spriteName = "name__bule_BG";
            }
        }
        spr3.enabled = true;
        spr3.pivot = UIWidget.Pivot.Left;
        // The background starts 47 left of the label's left edge and is 57 wider than the text.
        // For a width of 120: x is -107 and width is 177, so the right edge at 70 sits 10 past the
        // text.
        this.spr3.transform.localPosition = new Vector3(-this.labShow.printedSize.x / 2f - 47f, 3f, 0f);
        this.spr3.SetDimensions((int)this.labShow.printedSize.x + 57, 34);
    }

    public void UpdateNameColor(Player mPlayer)
    {
        // In the cross battlefield, other players' names turn white and the main player's colored
        // name is kept. In the PVP scene, a different CrystalTeam is red and the same team is
        // blue. Anywhere else the previous colorDisName stays.
        if (SceneManager.NowInCrossBattlefield)
        {
            if (mPlayer.ID != PlayerManager.Instance.MainPlayerID)
            {
                this.colorDisName = MyColor.GetColor(this.strDisName, EMyColor.White);
            }
        }
        else if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP)
        {
            if (mPlayer.CrystalTeam != PlayerManager.Instance.MainPlayer.CrystalTeam)
            {
                this.colorDisName = MyColor.GetColor(this.strDisName, EMyColor.Red);
            }
            else
            {
                this.colorDisName = MyColor.GetColor(this.strDisName, EMyColor.Blue);
            }
        }
        this.ShowPlayerHead();
        // Puts the title sprite above the text, 4 units below the top of the printed height.
        this.sprTitle.transform.localPosition = new Vector3(0f, this.labShow.printedSize.y - 4f, 0f);
    }

    public void UpdateNameColor(int pkvalue)
    {
        this.colorDisName = this.GetPKColorName(pkvalue);
        this.ShowPlayerHead();
        this.sprTitle.transform.localPosition = new Vector3(0f, this.labShow.printedSize.y - 4f, 0f);
    }

    private string GetPKColorName(int pkvalue)
    {
        return this.GetPKColorName(this.strDisName, pkvalue);
    }



    /// <summary>
    /// An empty name gives an empty string. Otherwise a value below the white threshold is white,
    /// below the yellow threshold orange, and anything else red; with thresholds of 10 and 50, a
    /// value of 30 is orange.
    /// </summary>
    private string GetPKColorName(string strN, int pkvalue)
    {
        if (string.IsNullOrEmpty(strN))
        {
            return string.Empty;
        }
        if (pkvalue < DataManager.Instance.pkInfo.pkInfo.white)
        {
            return MyColor.GetColor(strN, EMyColor.White);
        }
        if (pkvalue < DataManager.Instance.pkInfo.pkInfo.yellow)
        {
            return MyColor.GetColor(strN, EMyColor.Orange);
        }
        return MyColor.GetColor(strN, EMyColor.Red);
    }

    public void UpdateTradeName(uint tradeID, string strTradeN)
    {
        // The ID decides the trade line's color in ShowPlayerHead, which runs right after.
        this.thisTradeID = tradeID;
        this.strTrade = strTradeN;
        this.ShowPlayerHead();
    }

    private void ShowPlayerHead()
    {
        // Setting this to zero stops the countdown and clears the time label, since GetTimeShow
        // returns empty for 0.
        this.BossCreateTime = 0u;
        string headText = string.Empty;
        // lineCount counts the label lines but is not read afterwards.
        int lineCount = 1;
        if (!string.IsNullOrEmpty(this.strTitle))
        {
            RoleTitleInfo roleTitleByID = DataManager.Instance.GetRoleTitleByID((int)this.thisPayerTitleID);
            if (roleTitleByID != null)
            {
                // The title becomes a text line only when its record has an empty SpiritName; when
                // no record is found, no title is shown.
                if (roleTitleByID.SpiritName != string.Empty)
                {
                    this.sprTitle.enabled = true;
                    this.sprTitle.spriteName = this.strTitle;
                }
                else
                {
                    this.sprTitle.enabled = false;
                    headText = headText + this.strTitle + "\n";
                    lineCount++;
                }
            }
        }
        string tradeLine = this.strTrade;
        if (!string.IsNullOrEmpty(this.strTrade))
        {
            // Alliance is blue, enemy red and current trade green. A zero trade ID also gives
            // green, and any other relation leaves the text uncolored.
            if (this.thisTradeID != 0u)
            {
                if (TradeManager.Instance.GetTradeSocial(this.thisTradeID) == TradeSocialType.ALLIANCE_TRADE)
                {
                    tradeLine = MyColor.SetColor(this.strTrade, EMyColor.Blue);
                }
                else if (TradeManager.Instance.GetTradeSocial(this.thisTradeID) == TradeSocialType.ENEMY_TRADE)
                {
                    tradeLine = MyColor.SetColor(this.strTrade, EMyColor.Red);
                }
                else if (TradeManager.Instance.GetTradeSocial(this.thisTradeID) == TradeSocialType.CURRENT_TRADE)
                {
                    tradeLine = MyColor.SetColor(this.strTrade, EMyColor.Green);
                }
            }
            else
            {
                tradeLine = MyColor.SetColor(this.strTrade, EMyColor.Green);
            }
            headText = headText + tradeLine + "\n";
            lineCount++;
        }
        // The label reads top to bottom: optional title line, optional trade line, then the
        // colored name.
        headText += this.colorDisName;
        this.labShow.text = headText;
        UpdateSuprLvIcon(this.thisPlayerOccStage);
    }

    /// <summary>
    /// Every icon is cleared first. Only ride and family buildings change the label; other building
    /// types leave the previous text.
    /// </summary>
    public void ShowBuildingPlayer(string DisName, Building bu)
    {
        this.BossCreateTime = 0u;
        this.SetBossIcon(false);
        spr1.enabled = false;
        spr2.enabled = false;
        spr3.enabled = false;
        spr4.enabled = false;
        spr5.enabled = false;
        sprTitle.enabled = false;
        sprSurLv.enabled = false;
        if (bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_RIDE)
        {
            Player buildingPlayer = bu.GetBuildingPlayer();
            if (buildingPlayer == null)
            {
                this.labShow.text = DisName;
            }
            else
            {
                this.UpdateBattleIcon(buildingPlayer.CrystalTeam, buildingPlayer.ID);
                this.UpdateNameColor(buildingPlayer);
                string headText = DisName;
                string treadName = TradeManager.Instance.GetTreadName(buildingPlayer.ID);
                if (!string.IsNullOrEmpty(treadName))
                {
                    headText = headText + "\n" + treadName;
                }
                headText = headText + "\n" + this.GetPKColorName(buildingPlayer.DisName, buildingPlayer.nPKValue);
                this.labShow.text = headText;
            }
        }
        else if (bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_FAMILY)
        {
            // Format string 100522 is filled with the building owner and then the display name.
            this.labShow.text = string.Format(DataManager.Instance.GetString(100522), bu.GetBuildingOwner(), DisName);
        }
    }

    public void ShowMonsterHead(string DisName, uint bossTime)
    {
        // A nonzero bossTime starts the countdown shown under the monster's name.
        this.BossCreateTime = bossTime;
        spr1.enabled = false;
        spr2.enabled = false;
        spr3.enabled = false;
        spr4.enabled = false;
        spr5.enabled = false;
        sprTitle.enabled = false;
        sprSurLv.enabled = false;
        this.labShow.text = DisName;
        SetBossIcon(false);
    }

    /// <summary>
    /// spr1 is left as it is here, unlike the other show methods, and the label becomes the name
    /// with the master's name in parentheses below it.
    /// </summary>
    public void SetPetName(string DisName, string masterName)
    {
        this.BossCreateTime = 0u;
        spr2.enabled = false;
        spr3.enabled = false;
        spr4.enabled = false;
        spr5.enabled = false;
        sprTitle.enabled = false;
        sprSurLv.enabled = false;
        this.labShow.text = DisName + "\n(" + masterName + ")";
        this.SetBossIcon(false);
    }

    public void ChangeNPCIcon(string IconName)
    {
        this.spr1.enabled = true;
        this.spr1.type = UIBasicSprite.Type.Sliced;
        this.spr1.spriteName = IconName;
        this.spr1.MakePixelPerfect();
    }

    /// <summary>
    /// Sits above the label; a graphic title sprite raises it a further 45 units, so a printed
    /// height of 60 gives y of 56 or 101.
    /// </summary>
    public void ShowCarriageIcon(bool bshow)
    {
        spr1.enabled = bshow;
        spr1.type = UIBasicSprite.Type.Sliced;
        spr1.spriteName = "Goods_00104";
        spr1.MakePixelPerfect();
        if (this.thisPayerTitleID == 0u)
        {
            spr1.transform.localPosition = new Vector3(0f, this.labShow.printedSize.y - 4f, 0f);
        }
        else
        {
            RoleTitleInfo roleTitleByID = DataManager.Instance.GetRoleTitleByID((int)this.thisPayerTitleID);
            spr1.transform.localPosition = (roleTitleByID != null && !(roleTitleByID.SpiritName == string.Empty)) ? new Vector3(0f, this.labShow.printedSize.y - 4f + 45f, 0f) : new Vector3(0f, this.labShow.printedSize.y - 4f, 0f);
        }
    }

    public void ShowNpcIcon(string strTitle, string DisName, uint bossTime)
    {
        this.BossCreateTime = bossTime;
        string headText = string.Empty;
        if (!string.IsNullOrEmpty(strTitle))
        {
            headText = headText + strTitle + "\n";
        }
        headText += DisName;
        this.labShow.text = headText;
        spr1.enabled = false;
        spr2.enabled = false;
        spr3.enabled = false;
        spr4.enabled = false;
        spr5.enabled = false;
        sprTitle.enabled = false;
        sprSurLv.enabled = false;
        this.SetBossIcon(false);
    }

    public void SetBossTime(uint time)
    {
        this.BossCreateTime = time;
    }
    protected uint bossCreateTime;

    /// <summary>
    /// A nonzero value turns on the Update countdown. After InitCompent, the time label is
    /// refreshed at once instead of waiting for the next one-second tick.
    /// </summary>
    protected uint BossCreateTime
    {
        get
        {
            return bossCreateTime;
        }
        set
        {
            bossCreateTime = value;
            up_boss_time = value != 0u;
            if (bInit)
            {
                labShowTime.text = this.GetTimeShow();
            }
        }
    }

    private string GetTimeShow()
    {
        if (this.BossCreateTime > Global.ServerTimeForSecond)
        {
            // The remaining seconds go through the Helper formatter and then into format string
            // 510610; a target of 1000 at server time 940 passes 60.
            return string.Format(DataManager.Instance.GetString(510610), MySingleton<Helper>.Instance.SetLastTimeShow((int)(this.BossCreateTime - Global.ServerTimeForSecond)));
        }
        return string.Empty;
    }

    public void Hide()
    {
        this.labShowTime.text = string.Empty;
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// When shown, the boss icon goes 50 units above a visible title sprite, or else at the top of
    /// the label; hiding it leaves its position as it was.
    /// </summary>
    public void SetBossIcon(bool bShow)
    {
        if (this.sprBoss != null)
        {
            this.sprBoss.enabled = bShow;
            if (this.sprTitle != null)
            {
                if (bShow)
                {
                    if (this.sprTitle.enabled)
                    {
                        this.sprBoss.transform.localPosition = this.sprTitle.transform.localPosition + new Vector3(0f, 50f, 0f);
                    }
                    else
                    {
                        this.sprBoss.transform.localPosition = new Vector3(0f, this.labShow.printedSize.y - 4f, 0f);
                    }
                }
            }
        }
    }
}
