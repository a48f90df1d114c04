using System;
using System.Runtime.InteropServices;

/// <summary>
/// The packet header held inside CRYPTION. Nothing reads or writes its fields (CRYPTION is unused),
/// so it has none.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct DNPHDR
{
}
