/*
 * Window listing the attack, defence and command requirements for one elder, opened after the
 * caller sets the static ElderID. Show caches the widgets, displays the window and fills it. Hide
 * clears ElderID, so the ID must be set again before each opening. FightElderBoss uses the same ID
 * to enter the elder's boss room directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIElderProNoReach : UIWindow
{
    UILabel labAtk;
    UILabel labDef;
    public static int ElderID = 0;
    /// <summary>
    /// Fixed pool of 15 row widgets; rows beyond the command count are hidden.
    /// </summary>
    Item_ElderPNR[] items = new Item_ElderPNR[15];

    bool bInit = false;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        Transform tf = this.transform.FindChild("ObjDetail/ObjDrag");
        labAtk = tf.FindChild("ObjProTJ/LabAtkProInfo").GetComponent<UILabel>();
        labDef = tf.FindChild("ObjProTJ/LabDefProInfo").GetComponent<UILabel>();

        for (int i = 0; i < 15; i++)
        {
            // Row children are named with suffixes 1 to 15.
            items[i] = tf.FindChild("ObjTJ/Item_TZNeedInfo_" + (i + 1)).GetComponent<Item_ElderPNR>();
        }
    }

    public override void Show()
    {
        InitComponent();
        base.Show();
        SetData();
    }

    public override void Hide()
    {
        ElderID = 0;
        base.Hide();
    }

    void SetData()
    {
        // An ID of zero means no caller set one, so the window closes itself.
        if (ElderID == 0)
        {
            Hide();
            return;
        }
        ElderFightInfo efi = DataManager.Instance.GetElderFightByEID(ElderID);
        int Atk = efi.GetMyValueWithType((int)EProType.ProType_Atk, 0);
        int Def = efi.GetMyValueWithType((int)EProType.ProType_Def, 0);
        labAtk.text = Atk.ToString();
        labDef.text = Def.ToString();

        // Player attack is the integer mean of the two attack properties, so 100 and 61 give 80.
        // It is compared with the required value: green when it meets or exceeds it, red
        // otherwise. The caption label copies the colour.
        ulong playAtk = (PlayerManager.Instance.MainPlayer.GetPlayerFightProperty((ulong)EProperty.EPS_MATK) + PlayerManager.Instance.MainPlayer.GetPlayerFightProperty((ulong)EProperty.EPS_PATK)) / 2;
        bool isreach = playAtk >= (ulong)Atk;
        labAtk.color = isreach ? Color.green : Color.red;
        transform.FindChild("ObjDetail/ObjDrag/ObjProTJ/_LabAtkProInfo").GetComponent<UILabel>().color = labAtk.color;

        isreach = PlayerManager.Instance.MainPlayer.GetPlayerFightProperty((ulong)EProperty.EPS_DEF) >= (ulong)Def;
        labDef.color = isreach ? Color.green : Color.red;
        transform.FindChild("ObjDetail/ObjDrag/ObjProTJ/_LabDefProInfo").GetComponent<UILabel>().color = labDef.color;


        // The command list is chosen by the player's occupation.
        List<ElderCommandInfo> lec = efi.GetCommandDO(PlayerManager.Instance.MainPlayer.byOccupation);
        for (int i = 0; i < 15; i++)
        {
            if (i < lec.Count)
            {
                items[i].SetData(lec[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
    }

    public void FightElderBoss()
    {
        if (ElderID == 0)
        {
            Hide();
            return;
        }
        int roomID = DataManager.Instance.GetElderRoomIDByEID((uint)ElderID);
        // A room ID of zero or less sends nothing and only logs an error; the window closes in
        // both cases.
        if (roomID > 0)
        {
            MSGC2S_COPYROOM_ENTER info = new MSGC2S_COPYROOM_ENTER();
            info.index = roomID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
        }
        else
        {
            if (LOG.LogError) Debug.LogError("Elder RoomID策划配置错误ID: " + ElderID);
        }
        Hide();
    }
}
