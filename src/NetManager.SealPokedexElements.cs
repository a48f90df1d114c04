/*
 * Decodes server-to-client messages for seals, charm, pokedex and rune skills, and passes the
 * results to UI classes, the main player or DataManager. Most handlers read the same body twice:
 * first as a header type to get msgtype, then as the message type for the matching case. The
 * results either go straight into player or data state, or set static refresh flags on UI classes.
 * Those flags are raised only when UIManager reports that the window is open. A msgtype with no
 * matching case is dropped without any effect.
 */
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager {
  public delegate void OnMessageEventHandler(CmdInfo e);

  /// <summary>
  /// There is no header or switch here; the whole body is one seal-use message and goes straight to
  /// the static UIDevilSealed handler.
  /// </summary>
  void Seal_Use(CmdInfo cmd) {
    MSGS2C_SEAL_USE ms = MySerializer.Deserialize<MSGS2C_SEAL_USE>(cmd.body);
    UIDevilSealed.S2C_Use(ms);
  }

  void OnCharmValueMSG(CmdInfo cmd) {
    MSGS2C_CHARM down_msg = MySerializer.Deserialize<MSGS2C_CHARM>(cmd.body);
    switch ((CHARM_MSGTYPE)down_msg.msgtype) {
      case CHARM_MSGTYPE.GOODCOUNT: {
        MSGS2C_CHARM_THUMB_UP ret_msg = MySerializer.Deserialize<MSGS2C_CHARM_THUMB_UP>(cmd.body);
        // CurrValue is stored before Open, so the value is already set when the window is opened.
        UICharmValue.CurrValue = ret_msg.value;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICharmValue);
      }
      break;
      case CHARM_MSGTYPE.STORE: {
        MSGS2C_PLACE_FLOWERS ret_msg = MySerializer.Deserialize<MSGS2C_PLACE_FLOWERS>(cmd.body);
        // The value is stored even when the charm window is closed; only the refresh flags depend
        // on the window being open.
        UICharmValue.CurrValue = ret_msg.value;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICharmValue)) {
          // Only type 1 raises the bad-refresh flag; every other type value raises the
          // good-refresh flag.
          if (ret_msg.type == 1) {      //扔鸡蛋
            UICharmValue.bRefreshbad = true;
          } else {                      //放花
            UICharmValue.bRefreshgood = true;
          }
        }
      }
      break;
    }
  }

  void OnTuJianMSG(CmdInfo cmd) {
    MSGS2C_POKEDEX down_msg = MySerializer.Deserialize<MSGS2C_POKEDEX>(cmd.body);
    switch ((POKEDEX_MSGTYPE)down_msg.msgtype) {
      case POKEDEX_MSGTYPE.LEVELUP://图鉴点升级
        MSGS2C_POKEDEX_LEVELUP pokedex_levelup = MySerializer.Deserialize<MSGS2C_POKEDEX_LEVELUP>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeTuJianInfo(pokedex_levelup);
        break;
      case POKEDEX_MSGTYPE.BUY:
        MSGS2C_POKEDEX_BUY pokedex_buy = MySerializer.Deserialize<MSGS2C_POKEDEX_BUY>(cmd.body);
        UnitySingleton<DataManager>.Instance.ChengePokedexDHInfo(pokedex_buy);
        break;
      // No message body is decoded for this case; it only asks an open UITuJian to reload its
      // data.
      case POKEDEX_MSGTYPE.ENFORCE:
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITuJian)) {
          UITuJian.bRefreshFengJieData = true;
        }
        break;
      case POKEDEX_MSGTYPE.BUYPOINT:   //图鉴点购买
        MSGS2C_POKEDEX_STAGE pokedex_buypoint = MySerializer.Deserialize<MSGS2C_POKEDEX_STAGE>(cmd.body);       
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeTuJianStageInfo(pokedex_buypoint);
        break;
      case POKEDEX_MSGTYPE.BUYOPEN:
        MSGS2C_POKEDEX_BUY_OPEN pokedex_open = MySerializer.Deserialize<MSGS2C_POKEDEX_BUY_OPEN>(cmd.body);
        UnitySingleton<DataManager>.Instance.InitPokedexDHInfo(pokedex_open);
        break;
    }
  }

  void OnYsSkillMSG(CmdInfo cmd)
  {
      MSGS2C_ELESKILL down_msg = MySerializer.Deserialize<MSGS2C_ELESKILL>(cmd.body);

      switch ((YsSkill_MSGTYPE)down_msg.msgtype)
      {
          case YsSkill_MSGTYPE.FSFUSHI:
              MSGS2C_ELESKILL_INLAY fs_fushi = MySerializer.Deserialize<MSGS2C_ELESKILL_INLAY>(cmd.body);                  //发送符石镶嵌
              UnitySingleton<PlayerManager>.Instance.MainPlayer.YsFuShiXQReturn(fs_fushi);
              break;
          case YsSkill_MSGTYPE.FSFENJIE:
              MSGS2C_ELESKILL_DECOMPOSE fs_FenJie = MySerializer.Deserialize<MSGS2C_ELESKILL_DECOMPOSE>(cmd.body);         //符石分解返回
              // A runeid of 0 means there is no single rune to delete, so this step is skipped.
              if (fs_FenJie.runeid != 0)
              {
                  UnitySingleton<PlayerManager>.Instance.MainPlayer.DeleteYsRune(fs_FenJie.runeid);                    //清除本地的分解过的符石
              }

              // The runes the player picked in UIYsSkill_FenJie's static selection are also
              // removed locally; that list is read but not cleared here.
              for (int i = 0; i < UIYsSkill_FenJie.CurrChoseFjYsRune.Count; i++)
              {
                  UnitySingleton<PlayerManager>.Instance.MainPlayer.DeleteYsRune(UIYsSkill_FenJie.CurrChoseFjYsRune[i]);
              }
          
              // The returned value is formatted into the localized string fetched by id, and the
              // result is shown as a system tip.
              UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(532926), fs_FenJie.value));

              // The open check is for UISkill, but the flag it sets belongs to UIYsSkill.
              if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
              {
                  UIYsSkill.bRefreshFJReturn = true;
              }
           
              break;
          case YsSkill_MSGTYPE.FSZC:
              MSGS2C_ELESKILL_REMOVE fs_fuShiZC = MySerializer.Deserialize<MSGS2C_ELESKILL_REMOVE>(cmd.body);
              UnitySingleton<PlayerManager>.Instance.MainPlayer.YsFuShiZCReturn(fs_fuShiZC);
              break;
          case YsSkill_MSGTYPE.FSQH:
              MSGS2C_ELESKILL_INTENSIFY ms_fsSQH = MySerializer.Deserialize<MSGS2C_ELESKILL_INTENSIFY>(cmd.body);           //符石强化返回
              UnitySingleton<PlayerManager>.Instance.MainPlayer.QhRuneReturn(ms_fsSQH);
              break;
          case YsSkill_MSGTYPE.FSHD:
              MSGS2C_ELESKILL_GETRUNE ms_fsHd = MySerializer.Deserialize<MSGS2C_ELESKILL_GETRUNE>(cmd.body);                 //获得符石返回
              UnitySingleton<PlayerManager>.Instance.MainPlayer.GetNewYsRune(ms_fsHd);
              break;
          case YsSkill_MSGTYPE.FSJH:
              MSGS2C_ELESKILL_ACTIVE ms_fsJH = MySerializer.Deserialize<MSGS2C_ELESKILL_ACTIVE>(cmd.body);                  //符石激活返回
              UnitySingleton<PlayerManager>.Instance.MainPlayer.GetNewYsSkill(ms_fsJH);
              break;
      }
  }


}
