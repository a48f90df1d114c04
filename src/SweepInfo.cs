using UnityEngine;

/// <summary>
/// 扫荡信息
/// </summary>
public class SweepInfo
{
    /// <summary>
    /// 副本Index
    /// </summary>
    public int roomIndex;
    /// <summary>
    /// 刷新次数
    /// </summary>
    public RefreshDungeonCount countRefresh;
    /// <summary>
    /// 检查副本是否可进入
    /// </summary>
    public DungeonEnterNumCheck enterNumCheck;

    /// <summary>
    /// The delegates are added with +=, so calling this again on the same instance stacks callbacks
    /// rather than replacing them.
    /// </summary>
    public void SetData(int room, RefreshDungeonCount refreshMethod, DungeonEnterNumCheck checkMethod = null)
    {
        roomIndex = room;
        countRefresh += refreshMethod;
        enterNumCheck += checkMethod;
    }

}
