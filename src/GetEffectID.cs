/// <summary>
/// Guide indexes of the "new function opens" effects that UIManager.OnGuideIndex parents to the second
/// camera. No caller gives their numbers (they come from the guide table); these are distinct values.
/// </summary>
public enum GetEffectID
{
	EFFECT_OPEN_BOTTOM_RIGHT = 1,
	EFFECT_OPEN_BUTTOM = 2,
	EFFECT_OPEN_LEFT = 3,
	EFFECT_OPEN_RIGHT = 4,
	EFFECT_OPEN_UPGRADE = 5
}
