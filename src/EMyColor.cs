public enum EMyColor
{
	White = 1,
	_FFFFFF = 1,
	Green = 2,
	_96FF00 = 2,
	Blue = 3,
	_0096FF = 3,
	Purple = 4,
	_9600FF = 4,
	Orange = 5,
	_FF9600 = 5,
	Red = 6,
	_FF0000 = 6,
	DarkGold = 7,
	_E5CC80 = 7,
	YELLOW = 8,
	Yellow = YELLOW,
	_FFFF00 = 8,
	GRAY = 9,
	_767676 = 8
}
