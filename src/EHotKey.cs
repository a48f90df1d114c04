/// <summary>
/// Player.HotKey slots that are settings rather than skills. Slot 7 is the fashion-show switch that
/// UISysSetting and UIRoleEquip flip; the one-key decompose switch takes slot 11, a slot no other
/// code uses (0-6 skills, 9 and 10 help pages, 20 area show, 24 shenmo).
/// </summary>
public enum EHotKey
{
    HotKeyFashionShow = 7,
    EHK_ONEKEY_DECOMPOSE = 11,
}
