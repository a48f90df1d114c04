/// <summary>
/// Boss categories (MyBossInfo.BossType) that the boss list items treat specially: 6 the cross-server
/// (union/evil-map) bosses that UIKFBoss shows, 8 Eden's trial (伊甸的试炼, the two SL sub-tabs of
/// UIWorldBoss, whose rows read the SL script counters). The sanctuary (庇护圣殿) category appears nowhere
/// as a number and takes one no tab uses.
/// </summary>
public enum BossType
{
	UnionBoss = 6,
	Channel = 8,
	Sanctury = 9
}
