using System;

/// <summary>
/// The socket ciphers (protocol.md §1.3). RC5-32/12/16 in ECB, one 8-byte block per call, with
/// little-endian words (the standard RC5 of Rivest, magic constants P32 = 0xB7E15163 and
/// Q32 = 0x9E3779B9); the key schedule goes into MyRC5Key (rounds, S table in data). XOR4 is the
/// gateway cipher: every little-endian 32-bit word ^= key, the same call both ways.
/// </summary>
public static class MyRC5
{
    private const uint P32 = 0xB7E15163;
    private const uint Q32 = 0x9E3779B9;
    private const int Rounds = 12;

    public static MyRC5Key RC5_32_set_key(byte[] key)
    {
        MyRC5Key k = new MyRC5Key();
        k.rounds = Rounds;
        int len = key == null ? 0 : key.Length;
        int c = Math.Max(1, (len + 3) / 4);
        uint[] L = new uint[c];
        for (int i = len - 1; i >= 0; i--)
            L[i / 4] = (L[i / 4] << 8) + key[i];
        int t = 2 * (Rounds + 1);
        uint[] S = k.data;
        S[0] = P32;
        for (int i = 1; i < t; i++)
            S[i] = S[i - 1] + Q32;
        uint A = 0, B = 0;
        for (int n = 0, i = 0, j = 0; n < 3 * Math.Max(t, c); n++)
        {
            A = S[i] = Rotl(S[i] + A + B, 3);
            B = L[j] = Rotl(L[j] + A + B, (int)(A + B));
            i = (i + 1) % t;
            j = (j + 1) % c;
        }
        return k;
    }

    public static void RC5_32_encrypt(ref byte[] buf, int offset, MyRC5Key key)
    {
        uint[] S = key.data;
        uint A = BitConverter.ToUInt32(buf, offset) + S[0];
        uint B = BitConverter.ToUInt32(buf, offset + 4) + S[1];
        for (int i = 1; i <= key.rounds; i++)
        {
            A = Rotl(A ^ B, (int)B) + S[2 * i];
            B = Rotl(B ^ A, (int)A) + S[2 * i + 1];
        }
        PutUInt32(buf, offset, A);
        PutUInt32(buf, offset + 4, B);
    }

    public static void RC5_32_decrypt(ref byte[] buf, int offset, MyRC5Key key)
    {
        uint[] S = key.data;
        uint A = BitConverter.ToUInt32(buf, offset);
        uint B = BitConverter.ToUInt32(buf, offset + 4);
        for (int i = key.rounds; i >= 1; i--)
        {
            B = Rotr(B - S[2 * i + 1], (int)A) ^ A;
            A = Rotr(A - S[2 * i], (int)B) ^ B;
        }
        PutUInt32(buf, offset, A - S[0]);
        PutUInt32(buf, offset + 4, B - S[1]);
    }

    /// <summary>XORs each little-endian u32 of the first len bytes with key (a trailing part word
    /// with the key's low bytes), so applying it twice gives the input back.</summary>
    public static void XOR4_encrypt(ref byte[] buf, int len, uint key)
    {
        len = Math.Min(len, buf.Length);
        for (int i = 0; i < len; i++)
            buf[i] ^= (byte)(key >> (8 * (i & 3)));
    }

    private static uint Rotl(uint x, int n)
    {
        n &= 31;
        return (x << n) | (x >> ((32 - n) & 31));
    }

    private static uint Rotr(uint x, int n)
    {
        n &= 31;
        return (x >> n) | (x << ((32 - n) & 31));
    }

    private static void PutUInt32(byte[] buf, int offset, uint v)
    {
        buf[offset] = (byte)v;
        buf[offset + 1] = (byte)(v >> 8);
        buf[offset + 2] = (byte)(v >> 16);
        buf[offset + 3] = (byte)(v >> 24);
    }
}
