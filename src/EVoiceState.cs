/// <summary>
/// Voice states implicitly numbered 0 to 3, with Voice_NUll as the default.
/// </summary>
public enum EVoiceState
{
	Voice_NUll,
	Voice_Loading,
	Voice_Recording,
	Voice_Cancel,
}
