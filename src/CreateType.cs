/// <summary>
/// Why the main player model is being built: normal play, the role choice or the role creation
/// screen (Player.5.cs, Player.10.cs).
/// </summary>
public enum CreateType
{
    Unknow,
    NormalUse,
    ChoosePlayer,
    CreatePlayer,
}
