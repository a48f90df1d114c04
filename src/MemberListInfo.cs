/*
 * Member list entry kept in declared field order and tagged Member 0 to 4; the tag on name also
 * carries 0x20.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct MemberListInfo
{
    [Member(0)]
    public uint playerID;
    [Member(1, 0x20)]
    public string name;
    [Member(2)]
    public byte job;
    [Member(3)]
    public uint level;
    [Member(4)]
    public uint fight;
}
