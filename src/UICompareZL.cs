/*
 * Builds a panel that compares the inspected player (PlayerManager.CheckPlayer) with the main
 * player, one row per category. SendMsg sends the request, ShowUI opens the window, and Show loads
 * the categories for the inspected player's occupation, sorts them by id and gives each one to an
 * Item_ZLInfo row. A row picks a handler by fightType, finds the first tier in TypeInfo the
 * inspected player has not reached (or the last tier when all are reached), and writes the target,
 * a red or green progress suffix and two power figures. Powers come from PlayerManager,
 * DataManager and the static msgInfo, and setting the static refreshUI flag makes FixedUpdate
 * rebuild the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One row of the comparison list, reused for different categories, so every handler rewrites all
/// three text labels while ShowData sets the icon and name.
/// </summary>
public class Item_ZLInfo : MonoBehaviour
{
    /// <summary>
    /// Guards init so the child lookups run once per row, on the first ShowData.
    /// </summary>
    bool bInit=false;
    UISprite myIcon;
    UILabel iconName;
    UILabel friZL;
    UILabel myZL;
    UILabel infoState;
    /// <summary>
    /// Category being shown; every Set* handler reads its TypeInfo tiers and infoStateID.
    /// </summary>
    CompareFightType comFT;
    /// <summary>
    /// Tier chosen by the last handler; being a field, it keeps the tier from the previous ShowData
    /// when a handler's TypeInfo is empty.
    /// </summary>
    FightInfo fInfos;
    /// <summary>
    /// Shown in friZL by most handlers; SetSuitData and SetRuneData instead fill it from
    /// otherSystemFPMsg and show it in myZL.
    /// </summary>
    int powerValue;
    void init()
    {
        if(bInit)
        {
            return ;
        }
        bInit=true;
        // Paths are child names in the row object; a missing child makes GetComponent run on null
        // and throw on the first ShowData.
        myIcon=transform.FindChild("spr_icon").GetComponent<UISprite>();
        iconName=transform.FindChild("lab_iconName").GetComponent<UILabel>();
        friZL=transform.FindChild("lab_friendZL").GetComponent<UILabel>();
        myZL=transform.FindChild("lab_myZL").GetComponent<UILabel>();
        infoState=transform.FindChild("lab_ZLState").GetComponent<UILabel>();
    }
    public void ShowData(CompareFightType ComFight)
    {
        // Labels are resolved lazily, so init must run before any of them is written.
        init();
        comFT=ComFight;
        myIcon.spriteName=ComFight.iconName;
        iconName.text=UnitySingleton<DataManager>.Instance.GetString(ComFight.nameID);
        // fightType 1 to 12 selects a handler; any other value updates only the icon and name and
        // leaves the previous row text in place.
        switch(ComFight.fightType)
        {
            case 1:
                SetEquipQualityData();
                break;
            case 2:
                SetSuitData();
                break;
            case 3:
                SetRecastData();
                break;
            case 4:
                SetUpgradeData();
                break;
            case 5:
                SetInlayData();
                break;
            case 6:
                SetWingData();
                break;
            case 7:
                SetKnightData();
                break;
            case 8:
                SetRuneData();
                break;
            case 9:
                SetGenieData();
                break;
            case 10:
                SetRideData();
                break;
            case 11:
                SetMedelData();
                break;
            case 12:
                SetElderData();
                break;
            default:

                break;
        }
    }
    void SetEquipQualityData()
    {
        bool bIsTrue=true;
        int qsNum=0;
        // Each tier counts the inspected player's equipment matching quality info_2 and info_3 and
        // compares the count with info_1.
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            qsNum=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipQSNum(comFT.TypeInfo[i].info_2, comFT.TypeInfo[i].info_3);
            if(qsNum<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(qsNum>=comFT.TypeInfo[i].info_1-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        // friZL gets the inspected player's equipment power and myZL the main player's, through
        // format strings 900070 and 900071.
        powerValue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipFightPower();
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipFightPower());
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1,Helper.GetQualityNameString(fInfos.info_2),fInfos.info_3);
        // On failure only the current count is red, as ([ff0000]5[-]/8); on success the whole
        // bracket is green. Example: tiers with info_1 4 and 8 and counts 5 and 5 stop at the
        // second tier and show red 5 of 8.
        infoState.text+=bIsTrue==false?"([ff0000]"+qsNum+"[-]/"+fInfos.info_1+")":"[96ff00]("+qsNum+"/"+fInfos.info_1+")[-]";
        
    }
    void SetSuitData()
    {
        int suitQsNum=0;
        bool bIsTrue=true;
        int wuquesuitqs=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipSuitInfo(1);
        int fangjusuitqs=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipSuitInfo(2);
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            // info_1 picks which suit counts are checked: 1 fails only when both counts are below
            // info_2. Example: info_2 5 with counts 3 and 6 is treated as reached.
            if(comFT.TypeInfo[i].info_1==1&&wuquesuitqs<comFT.TypeInfo[i].info_2&&fangjusuitqs<comFT.TypeInfo[i].info_2)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(comFT.TypeInfo[i].info_1==2&&fangjusuitqs<comFT.TypeInfo[i].info_2)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        // The shown count follows the chosen tier's kind, so a type-1 tier shows the count from
        // GetMyEquipSuitInfo(1) even when the other count satisfied it.
        suitQsNum=fInfos.info_1==1?wuquesuitqs:fangjusuitqs;
        // Strings 501760 and 501759 are passed as the second format argument according to info_1.
        if(fInfos.info_1==1)
        {
            infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_2,UnitySingleton<DataManager>.Instance.GetString(501760));
        }
        else
        {
            infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_2.ToString(),UnitySingleton<DataManager>.Instance.GetString(501759));
        }
        infoState.text+=bIsTrue==false?"([ff0000]"+suitQsNum+"[-]/"+fInfos.info_2+")":"[96ff00]("+suitQsNum+"/"+fInfos.info_2+")[-]";
        // Powers here come from message objects: myZL from DataManager.otherSystemFPMsg (0 while
        // it is null) and friZL from the static UICompareZL.msgInfo.
        powerValue=UnitySingleton<DataManager>.Instance.otherSystemFPMsg==null?0:UnitySingleton<DataManager>.Instance.otherSystemFPMsg.suitpwr;
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),powerValue);
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),UICompareZL.msgInfo.nSuitFightPower);
    }
    void SetRecastData()
    {
        int recastNum=0;
        bool bIsTrue=true;
        // The recast count of the inspected player drives the same first-unreached-tier search as
        // the other handlers.
        UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipRecastInfo(out recastNum,out powerValue);
        int myRecastNum=0;
        int myRecastPw=0;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipRecastInfo(out myRecastNum,out myRecastPw);
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            if(recastNum<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1);
        infoState.text+=bIsTrue==false?"([ff0000]"+recastNum+"[-]/"+fInfos.info_1+")":"[96ff00]("+recastNum+"/"+fInfos.info_1+")[-]";
        // Displayed powers come from otherSystemFPMsg.plshpwr (0 while null) and
        // msgInfo.nPlshFightPower.
        myRecastPw=UnitySingleton<DataManager>.Instance.otherSystemFPMsg==null?0:UnitySingleton<DataManager>.Instance.otherSystemFPMsg.plshpwr;
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),UICompareZL.msgInfo.nPlshFightPower);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myRecastPw);
    }
    void SetUpgradeData()
    {
        int maxLv=0;
        int myMaxLv=0;
        bool bIsTrue=true;
        // Tiers are compared with the inspected player's highest upgrade level; each player's
        // power comes from its own GetMyEquipUpGradeInfo.
        UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipUpGradeInfo(out maxLv,out powerValue);
        int myPw=0;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipUpGradeInfo(out myMaxLv,out myPw);
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            if(maxLv<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1);
        infoState.text+=bIsTrue==false?"([ff0000]"+maxLv+"[-]/"+fInfos.info_1+")":"[96ff00]("+maxLv+"/"+fInfos.info_1+")[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPw);
    }
    void SetInlayData()
    {
        int holeNum=0;
        int myHoleNum=0;
        bool bIsTrue=true;
        // The inspected player's hole count drives the tier search; each player's power comes from
        // its own GetMyEquipInlayInfo.
        UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipInlayInfo(out holeNum,out powerValue);
        int myPower=0;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipInlayInfo(out myHoleNum,out myPower);
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            if(holeNum<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1);
        infoState.text+=bIsTrue==false?"([ff0000]"+holeNum+"[-]/"+fInfos.info_1+")":"[96ff00]("+holeNum+"/"+fInfos.info_1+")[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPower);
    }
    void SetWingData()
    {
        int WingQs=0;
        bool bIsTrue=true;
        powerValue=0;
        UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipWingInfo(out WingQs,out powerValue);
        int myWingPw=0;
        int myWingQuality=0;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipWingInfo(out myWingQuality,out myWingPw);
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            if(WingQs<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1);
        // Wing tiers are pass or fail, so the suffix is a fixed (0/1) or (1/1) instead of a count.
        infoState.text+=bIsTrue==false?"[ff0000](0/1)[-]":"[96ff00](1/1)[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myWingPw);
    }
    void SetKnightData()
    {
        int knightId=UnitySingleton<PlayerManager>.Instance.CheckPlayer.KnightID;
        bool bIsTrue=true;
        int myPw=0;
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            // KnightID is compared numerically with info_1, so any ID at or above a tier's value
            // counts as reaching it.
            if(knightId<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        // Knight powers come from DataManager, not from the player objects.
        powerValue=UnitySingleton<DataManager>.Instance.GetCheckPlayerKnightPower();
        myPw=UnitySingleton<DataManager>.Instance.GetKnightPower();
        // The text shows the name of the tier's knight, looked up from info_1.
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),UnitySingleton<DataManager>.Instance.GetKnightName(fInfos.info_1));
        infoState.text+=bIsTrue==false?"[ff0000](0/1)[-]":"[96ff00](1/1)[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPw);
    }
    void SetRuneData()
    {
        bool bIsTrue=true;
        int runeQsNum=0;
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            // Each tier counts the inspected player's runes of quality info_2 against info_1.
            runeQsNum=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyEquipRuneNumByQuality(comFT.TypeInfo[i].info_2);
            if(runeQsNum<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        // As in SetSuitData, myZL reads otherSystemFPMsg.totempwr (0 while null) and friZL reads
        // msgInfo.nTotemFightPower.
        powerValue=UnitySingleton<DataManager>.Instance.otherSystemFPMsg==null?0:UnitySingleton<DataManager>.Instance.otherSystemFPMsg.totempwr;
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),fInfos.info_1,Helper.GetQualityNameString(fInfos.info_2));
        infoState.text+=bIsTrue==false?"([ff0000]"+runeQsNum+"[-]/"+fInfos.info_1+")":"[96ff00]("+runeQsNum+"/"+fInfos.info_1+")[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),UICompareZL.msgInfo.nTotemFightPower);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),powerValue);
    }
    void SetGenieData()
    {
        bool bIsTrue=true;
        uint evoLv=0;
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            evoLv=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetGenieEvoLv((uint)(comFT.TypeInfo[i].info_1));
            // A tier is reached only when DataManager reports the inspected player's genie info_1
            // at its maximum evolution level, so progress is binary.
            if(!UnitySingleton<DataManager>.Instance.GetGenieIsLevelMax((uint)comFT.TypeInfo[i].info_1,evoLv))
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        powerValue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetGenieFightPower();
        int myPw=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieFightPower();
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),UnitySingleton<DataManager>.Instance.GetGenieEvoName((uint)(fInfos.info_1)));
        infoState.text+=bIsTrue==false?"([ff0000]0[-]/1)":"[96ff00](1/1)[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPw);
    }
    void SetRideData()
    {
        bool bIsTrue=true;
        int curRank=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyRideRank();
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            // Tiers compare the inspected player's ride rank with info_1.
            if(curRank<comFT.TypeInfo[i].info_1)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        powerValue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetMyRideSystemFightPower();
        int myPw=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideSystemFightPower();
        // This GetString overload takes the tier value directly instead of going through
        // string.Format as the other handlers do.
        infoState.text=UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID,fInfos.info_1.ToString());
        infoState.text += bIsTrue==false ? "([ff0000]0[-]/1)" : "[96ff00](1/1)[-]";

        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPw);
    }
    void SetMedelData()
    {
        int medelNum=0;
        bool bIsTrue=true;
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            // Each tier reads the inspected player's activated level of medal info_1 and fails
            // when it is below info_2.
            medelNum=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetActivateMedalLv((uint)(comFT.TypeInfo[i].info_1));
            if(medelNum<comFT.TypeInfo[i].info_2)
            {
                fInfos=comFT.TypeInfo[i];
                bIsTrue=false;
                break;
            }
            else if(i==comFT.TypeInfo.Count-1)
            {
                fInfos=comFT.TypeInfo[i];
            }
        }
        powerValue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetPlayerMedelPower();
        int myPw=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerMedelPower();
        string medelName=UnitySingleton<DataManager>.Instance.GetMedalInfoName(fInfos.info_1);
        // medelNum is the level for the tier in fInfos; level 0 switches to string 500101 with a
        // fixed red (0/1). Example: level 2 against target 3 instead shows red 2 of 3.
        if(medelNum==0)
        {
            infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(500101),medelName);
            infoState.text+="[ff0000](0/1)[-]";
        }
        else
        {
            infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),medelName,fInfos.info_2);
            infoState.text+=bIsTrue==false?"([ff0000]"+medelNum+"[-]/"+fInfos.info_2+")":"[96ff00]("+medelNum+"/"+fInfos.info_2+")[-]";
        }
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        myZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),myPw);
    }
    void SetElderData()
    {
        // The main player's occupation (1, 2 or 3) picks whether info_1, info_2 or info_3 holds
        // the elder id for every tier.
        int ocp=UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        bool bIsTrue=true;
        bool bIsHaveE=true;
        // There is no early exit: every tier is evaluated, and fInfos, both flags and powerValue
        // end with the last tier's values; other occupations leave the flags true and powerValue
        // unchanged.
        for(int i=0;i<comFT.TypeInfo.Count;i++)
        {
            switch(ocp)
            {
                case 1:
                    bIsTrue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_1);
                    bIsHaveE=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_1);
                    powerValue=UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)(comFT.TypeInfo[i].info_1));
                    break;
                case 2:
                    bIsTrue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_2);
                    bIsHaveE=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_2);
                    powerValue=UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)(comFT.TypeInfo[i].info_2));
                    break;
                case 3:
                    bIsTrue=UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_3);
                    bIsHaveE=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(comFT.TypeInfo[i].info_3);
                    powerValue=UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)(comFT.TypeInfo[i].info_3));
                    break;
            }
            fInfos=comFT.TypeInfo[i];
        }
        // The name is looked up from info_1 whatever column the occupation selected.
        infoState.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(comFT.infoStateID),UnitySingleton<DataManager>.Instance.GetElderNameByEID((uint)(fInfos.info_1)));
        infoState.text+=bIsTrue==false?"[ff0000](0/1)[-]":"[96ff00](1/1)[-]";
        friZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900070),powerValue);
        // myZL repeats the elder's table power when the main player has opened that elder and
        // shows 0 otherwise.
        myZL.text=bIsHaveE==false?string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),0):string.Format(UnitySingleton<DataManager>.Instance.GetString(900071),powerValue);
    }

    /// <summary>
    /// Used by UICompareZL to hide row slots that have no category.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

/// <summary>
/// Window listing the comparison categories with six pooled rows, which UIMyWrapContent recycles
/// when the list is longer.
/// </summary>
public class UICompareZL : UIWindow
{
    const int MaxItemNum=6;
    bool bInit=false;
    UILabel friName;
    UILabel allZL;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel mySpring;
    List<CompareFightType> showList=new List<CompareFightType>();
    /// <summary>
    /// Rows are found by the names Item_ZLInfo_1 to 6; the number in the name is also how
    /// OnInitializeItem maps a recycled GameObject back to its slot.
    /// </summary>
    Item_ZLInfo[] items=new Item_ZLInfo[MaxItemNum];
    /// <summary>
    /// Shared by all instances; Show and several row handlers read its fields as they are when Show
    /// runs.
    /// </summary>
    public static MSGS2C_COMPARE_OHTER_INFO msgInfo=new MSGS2C_COMPARE_OHTER_INFO();
    /// <summary>
    /// Polled by FixedUpdate; setting it makes the window rebuild on the next physics tick.
    /// </summary>
    public static bool refreshUI=false;
    void Init()
    {
        if(bInit)
        {
            return ;
        }
        bInit=true;
        friName=transform.FindChild("lab_friendName").GetComponent<UILabel>();
        allZL=transform.FindChild("lab_allZL").GetComponent<UILabel>();
        panelView=transform.FindChild("panelView").GetComponent<UIScrollView>();
		myWrap=panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
		// Scroll recycling calls OnInitializeItem, which only acts on lists longer than six.
		myWrap.onInitializeItem=OnInitializeItem;
        mySpring=panelView.GetComponent<SpringPanel>();
        for(int i=0;i<MaxItemNum;i++)
        {
            items[i]=panelView.transform.FindChild("Item_ZLInfo_"+(i+1).ToString()).GetComponent<Item_ZLInfo>();
        }
    }
    public override void Show()
    {
        base.Show();
        Init();
        // The list is replaced on each Show and chosen by the inspected player's occupation, then
        // sorted by id before rows are filled.
        showList=UnitySingleton<DataManager>.Instance.GetCompareFightTypeByID(UnitySingleton<PlayerManager>.Instance.CheckPlayer.byOccupation,1);
        friName.text=UnitySingleton<PlayerManager>.Instance.CheckPlayer.DisName;
        allZL.text=string.Format(UnitySingleton<DataManager>.Instance.GetString(900073),msgInfo.nTotalFightPower);
        showList.Sort(sortList);
        ShowUIListData();
    }
    public static void ShowUI()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICompareFP);
    }
    /// <summary>
    /// Only sends the request for player friID; it neither opens the window nor touches msgInfo.
    /// </summary>
    public static void SendMsg(int friID)
    {
        MSGC2S_COMPARE_OHTER_INFO msg=new MSGC2S_COMPARE_OHTER_INFO();
        msg.nPlayerID=friID;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_COMPARE_OHTER_INFO>(msg);
    }
    void ShowUIListData()
    {
        // With more than six entries the wrap range is realIndex 0 down to 1-Count, so realIndex
        // -k maps to showList[k]. Example: 10 entries give minIndex -9, covering entries 0 to 9.
        if(showList.Count>MaxItemNum)
        {
            myWrap.maxIndex=0;
            myWrap.minIndex=1-showList.Count;
            for(int i=0;i<MaxItemNum;i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].ShowData(showList[i]);
                // Row i sits itemSize*(i+1) below the origin, and ResetPosition then returns the
                // scroll view to its start.
                items[i].transform.localPosition=new Vector3(0,-myWrap.itemSize*(i+1),0);
            }
            panelView.ResetPosition();
        }
        else
        {
            // With six or fewer entries every entry gets its own row and surplus rows are hidden,
            // so nothing is recycled.
            myWrap.minIndex=1-showList.Count;
            for(int i=0;i<MaxItemNum;i++)
            {
                items[i].transform.localPosition=new Vector3(0,-myWrap.itemSize*(i+1),0);
                if(i>=showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].gameObject.SetActive(true);
                    items[i].ShowData(showList[i]);
                }
            }
            panelView.ResetPosition();
        }
    }
    /// <summary>
    /// Ascending order by id, returning -1, 0 or 1 as List.Sort expects.
    /// </summary>
    int sortList(CompareFightType AfightID,CompareFightType BfightID)
    {
        if(AfightID.id<BfightID.id)
        {
            return -1;
        }
        return AfightID.id==BfightID.id?0:1;
    }

    void OnInitializeItem(GameObject go,int wrapIndex,int realIndex)
    {
        // Short lists and calls before Init are ignored, since ShowUIListData then fills the rows
        // directly.
        if(showList.Count<MaxItemNum+1||!bInit)
        {
            return ;
        }
        if(go.name.StartsWith("Item_ZLInfo_"))
        {
            int n=0;
            // The slot number is the suffix of the GameObject name, so Item_ZLInfo_3 maps to
            // items[2].
            int.TryParse(go.name.Replace("Item_ZLInfo_",string.Empty),out n);
            // Positive realIndex lies above the first entry, outside the 0 to 1-Count range, so
            // that row is hidden.
            if(realIndex>0)
            {
                items[n-1].gameObject.SetActive(false);
                return;
            }
            // Negative realIndex becomes a list index; an index past the end leaves the row as it
            // was.
            int index=Mathf.Abs(realIndex);
            if(showList.Count>index)
            {
                items[n-1].ShowData(showList[index]);
            }
        }
    }

    override public void Hide()
    {
        base.Hide();
    }
	void FixedUpdate()
	{
	    // Show runs before the flag is cleared, so a flag set while Show is running is cleared as
	    // well.
	    if(UICompareZL.refreshUI)
	    {
	        Show();
	        UICompareZL.refreshUI=false;
	    }
	}
}
