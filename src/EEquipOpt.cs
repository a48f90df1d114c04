/// <summary>
/// MSGC2S_ELDER_EQUIP.nOptType: 1 equip, 2 cancel (the reply's comment: 1.ok 2.cancel).
/// </summary>
public enum EEquipOpt
{
    EO_EQUIP = 1,
    EO_UNEQUIP = 2,
}
