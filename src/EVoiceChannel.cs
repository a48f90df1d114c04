/// <summary>
/// Voice channels: Null through ZhanChang are 0 to 4, then Private is 10 and TongMeng is 11.
/// </summary>
public enum EVoiceChannel
{
	Null,
    Shijie,
    Gonghui,
    Duiwu,
    ZhanChang,
	Private = 10,
	TongMeng = 11,
};
