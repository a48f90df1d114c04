/// <summary>
/// Asks the dungeon window whether the room can still be entered today (SweepInfo.enterNumCheck).
/// </summary>
public delegate bool DungeonEnterNumCheck();
