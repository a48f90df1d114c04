/// <summary>
/// Ride mode states, fixed at the explicit values 11 and 12.
/// </summary>
public enum ERideModeState
{
    Ride_First = 11,
    Ride_Call = 12
}
