/// <summary>
/// Special guide steps with explicit ids from 1 to 43, grouped by blank lines; 12, 20 and 26 to 30
/// are not assigned and no member is zero, so casting those numbers yields unnamed values.
/// </summary>
public enum GuideSpecial
{
	Skill1 = 1,
	Skill2 = 2,
	Skill3 = 3,
	Skill4 = 4,

	Upgrade_Seach = 5,
	Upgrade_Put = 6,
	Inherit_Seach1 = 7,
	Inherit_Put1 = 8,
	Inherit_Seach2 = 9,
	Inherit_Put2 = 10,
	Transfer = 11,
	XuanShang = 13,
	Skill5 = 14,
	Quest_First = 15,

	Inlay_Seach = 16,
	Inlay_Put = 17,
	Inlay_SeachStone = 18,
	Inlay_PutStone = 19,

	Touch = 21,
	EP = 22,


	SkillCycle11 = 23,
	SkillCycle12 = 24,
	SkillCycle13 = 25,

	QuickGoods = 31,
	GameActive = 32,
	Refine_Put = 33,
	Enchant_PutSche = 34,
	Enchant_Put = 35,


	MiniMap = 36,
	PK = 37,
	Stronger = 38,
	StrongerOpen = 39,
	Forging_40Stone = 40,
	Forging_40Stuff = 41,
	Transmit = 42,
	TuTeng = 43,
};
