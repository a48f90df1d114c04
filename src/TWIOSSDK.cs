/// <summary>
/// Adds nothing and uses IOSSDK's behavior unchanged.
/// </summary>
public class TWIOSSDK : IOSSDK
{
	public TWIOSSDK(){}
}
