/*
 * MSGTEST copies values to and from byte arrays through Marshal, using each type's marshalled
 * layout. PersonChild and Persontest instead pack their own fields by hand into fixed-size buffers
 * with BitConverter and CONST.MyEncoding. Persontest writes its fields in MemberAttribute index
 * order and embeds each child's 24-byte block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

public static class MSGTEST
{
    
     public static byte[] Struct2Bytes<T>(T obj)
    {
        // The buffer is sized from the marshalled layout, such as packing and sequential field
        // order, not from the managed object.
        int size = Marshal.SizeOf(obj);

        byte[] bytes = new byte[size];
        // The array is pinned here, so the address stays valid while the structure is written.
        GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        try
        {
            IntPtr structPtr = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0);
            Marshal.StructureToPtr(obj, structPtr, true);
        }
        finally
        {
            // Freeing in finally unpins the buffer even when marshalling throws.
            handle.Free();
        }

        return bytes;   

    }

     /// <summary>
     /// Reads a T from offset 0, so bytes must hold at least the marshalled size of T.
     /// </summary>
     public static T Bytes2Struct<T>(byte[] bytes)
     {
         GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
         try
         {
             IntPtr structPtr = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0);            
             return (T)Marshal.PtrToStructure(structPtr, typeof(T));
         }
         finally
         {
             handle.Free();
         }
     }
}
public class PersonChild
{
    [MemberAttribute(0)]
    public Int64 card;
    [MemberAttribute(1, Length = 16)]
    public String Name;

    public PersonChild()
    { }

    public byte[] ToBytes()
    {
        // Holds an 8-byte card followed by up to 16 name bytes; longer names are cut and shorter
        // ones leave zero padding.
        byte[] bytes = new byte[24];
        int pos = 0;

        BitConverter.GetBytes(card).CopyTo(bytes, pos); pos += 8;
        byte[] nameBytes = CONST.MyEncoding.GetBytes(Name ?? "");
        Array.Copy(nameBytes, 0, bytes, pos, Math.Min(nameBytes.Length, 16)); pos += 4;
        return bytes;
    }
}


public class Persontest 
{
    public Persontest()
    { }
    
    [MemberAttribute(4)]
    public Int32 Id;
    [MemberAttribute(0)]
    public float f;
    [MemberAttribute(1)]
    public bool b;
    [MemberAttribute(3, Length = 15)]
    public String s;
    [MemberAttribute(2, Length = 2)]
    public PersonChild[] childs;
    public byte[] ToBytes()
    {
        // 72 = 4 (f) + 1 (b) + 2 × 24 (childs) + 15 (s) + 4 (Id), written in MemberAttribute index
        // order rather than declaration order.
        byte[] bytes = new byte[72];
        int pos = 0;
        
        BitConverter.GetBytes(f).CopyTo(bytes, pos);pos += 4;
        BitConverter.GetBytes(b).CopyTo(bytes, pos); pos += 1;

        // childs must hold at least two non-null entries, each giving one fixed 24-byte block.
        for (int i = 0; i < 2; ++i)
        {
            childs[i].ToBytes().CopyTo(bytes, pos); pos += 24;
        }
        
        // s is cut at 15 encoded bytes and, unlike PersonChild.Name, gets no fallback for null.
        byte[] sBytes = CONST.MyEncoding.GetBytes(s);
        Array.Copy(sBytes, 0, bytes, pos, Math.Min(sBytes.Length, 15)); pos += 15;
        BitConverter.GetBytes(Id).CopyTo(bytes, pos); pos += 4;
        return bytes;
    }
}
