using System;

/// <summary>
/// Holds LOGINCMD, the byType of the client-to-logic message families (C2S_*.cs), from the CMD.cs
/// MSG_C2LOGIC_* heads of the same name (PETCMD: MSG_C2LOGIC_NEWPET, GOODSREDUCE: MSG_C2LOGIC_REDUCE).
/// Being in the global namespace this class hides System.Runtime.InteropServices.Marshal, so the four
/// interop calls MSG.cs makes are handed on to it.
/// </summary>
public static class Marshal
{
    public enum LOGINCMD : byte
    {
        LOGIN_GOODSREDUCE = 14,
        LOGIN_BUILDINGCMD = 18,
        LOGIN_COUNTRY = 19,
        LOGIN_VIPMATCH = 46,
        LOGIN_SIGN = 49,
        LOGIN_SOCIALCMD = 79,
        LOGIN_FVF = 82,
        LOGIN_PRE = 84,
        LOGIN_PETCMD = 85,
        LOGIN_BATTLE = 86,
        LOGIN_COLLECT = 89,
        LOGIN_MC = 103,
        LOGIN_PVP = 109,
        LOGIN_KNIGHTPRIVILEGE = 115,
        LOGIN_LEAGUEWAR = 128,
    }

    public static int SizeOf(object structure)
    {
        return System.Runtime.InteropServices.Marshal.SizeOf(structure);
    }

    public static IntPtr UnsafeAddrOfPinnedArrayElement(Array arr, int index)
    {
        return System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(arr, index);
    }

    public static void StructureToPtr(object structure, IntPtr ptr, bool fDeleteOld)
    {
        System.Runtime.InteropServices.Marshal.StructureToPtr(structure, ptr, fDeleteOld);
    }

    public static object PtrToStructure(IntPtr ptr, Type structureType)
    {
        return System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, structureType);
    }
}
