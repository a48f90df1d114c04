// Stand-in for the Unity engine (UnityEngine): jvalue, one JNI call argument.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>The JNI union: one field is set, by the argument's type.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct jvalue
    {
        [FieldOffset(0)] public bool z;
        [FieldOffset(0)] public sbyte b;
        [FieldOffset(0)] public char c;
        [FieldOffset(0)] public short s;
        [FieldOffset(0)] public int i;
        [FieldOffset(0)] public long j;
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public double d;
        [FieldOffset(0)] public IntPtr l;
    }
}
