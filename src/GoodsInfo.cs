/*
 * A goods index and count, kept in declared field order and tagged with Member positions 0 and 1.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct GoodsInfo
{
    [Member(0)]
    public int nGoodsIndex;
    [Member(1)]
    public int nGoodsNum;
}
