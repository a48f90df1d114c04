/// <summary>
/// Why the main player model is being built: normal play, the role choice or the role creation
/// screen (Player.AppearanceEquipment.cs, Player.AutoFightModel.cs).
/// </summary>
public enum CreateType
{
    Unknow,
    NormalUse,
    ChoosePlayer,
    CreatePlayer,
}
