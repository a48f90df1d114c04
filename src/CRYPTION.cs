/*
 * Packed, sequential value type pairing a 32-bit checksum and 64-bit signature around a default
 * DNPHDR, laid out for byte marshalling.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CRYPTION
{
    public UInt32 crc32;
    public DNPHDR dnphdr;
    public UInt64 signature;

    public CRYPTION(UInt32 crc32, UInt64 signature)
    {
        this.crc32 = crc32;
        this.dnphdr = new DNPHDR();
        this.signature = signature;
    }
}
