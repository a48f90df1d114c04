using System;
using System.Collections.Generic;

/// <summary>
/// LZW for the compressed payloads (player, shape, NPC and statue data). Stream format, written by
/// lzw_encode and read by lzw_decode:
/// - codes 0..255 are the bytes, 256 is CLEAR (reset the dictionary), 257 is END, new strings get
///   258, 259, ... up to 4095;
/// - codes are packed LSB-first (the first code in the low bits of the first byte), the last byte
///   padded with zero bits;
/// - the width of a code is the bit length of N, capped at 12 (so 9 to 12 bits), where N is the
///   number of codes defined plus one if a code has been read since the last CLEAR (the entry the
///   decoder will add next, which the encoder has already added);
/// - after the entry 4095 is defined the encoder writes CLEAR and starts again with 9 bits;
/// - the stream ends with END (or when the data runs out).
/// Usage: Instance.Init(); Instance.SetEncoderData(encoded, len); Instance.lzw_decode(out, max, out n).
/// </summary>
public class LZW
{
    public const int CLEAR = 256;
    public const int END = 257;
    private const int FIRST = 258;
    private const int MAXCODES = 4096;
    private const int MAXBITS = 12;

    private static readonly LZW instance = new LZW();
    public static LZW Instance
    {
        get { return instance; }
    }

    private byte[] input = new byte[0];
    private uint inputLen;
    private readonly int[] prefix = new int[MAXCODES];
    private readonly byte[] suffix = new byte[MAXCODES];
    private readonly byte[] first = new byte[MAXCODES];
    private readonly int[] length = new int[MAXCODES];

    /// <summary>Forgets the data of the last decode.</summary>
    public void Init()
    {
        input = new byte[0];
        inputLen = 0;
    }

    /// <summary>The encoded bytes the next lzw_decode reads (the first len of data).</summary>
    public void SetEncoderData(byte[] data, uint len)
    {
        input = data ?? new byte[0];
        inputLen = Math.Min(len, (uint)input.Length);
    }

    /// <summary>Decodes the data given to SetEncoderData into output, at most maxLen bytes; size is
    /// the number of bytes written. A bad code ends the decode.</summary>
    public void lzw_decode(byte[] output, uint maxLen, out int size)
    {
        int max = (int)Math.Min(maxLen, (uint)(output == null ? 0 : output.Length));
        size = 0;
        for (int i = 0; i < 256; i++)
        {
            prefix[i] = -1;
            suffix[i] = (byte)i;
            first[i] = (byte)i;
            length[i] = 1;
        }
        int next = FIRST;
        int prev = -1;
        long bitPos = 0;
        long totalBits = (long)inputLen * 8;
        while (true)
        {
            int width = Width(prev < 0 ? next : Math.Min(MAXCODES, next + 1));
            if (bitPos + width > totalBits)
                break;
            int code = 0;
            for (int b = 0; b < width; b++, bitPos++)
                if ((input[bitPos >> 3] & (1 << (int)(bitPos & 7))) != 0)
                    code |= 1 << b;
            if (code == END)
                break;
            if (code == CLEAR)
            {
                next = FIRST;
                prev = -1;
                continue;
            }
            if (prev < 0)
            {
                if (code > 255)
                    break;
            }
            else
            {
                if (code > next || code == next && next >= MAXCODES)
                    break;
                if (next < MAXCODES)
                {
                    // The new entry is prev's string plus the first byte of code's string (of prev's
                    // own string when code is the entry being defined).
                    prefix[next] = prev;
                    first[next] = first[prev];
                    suffix[next] = code == next ? first[prev] : first[code];
                    length[next] = length[prev] + 1;
                    next++;
                }
            }
            int len = length[code];
            int c = code;
            for (int i = len - 1; i >= 0; i--)
            {
                if (size + i < max)
                    output[size + i] = suffix[c];
                c = prefix[c];
            }
            size = Math.Min(max, size + len);
            prev = code;
            if (size >= max)
                break;
        }
    }

    /// <summary>Encodes the first len bytes of data in the format above.</summary>
    public static byte[] lzw_encode(byte[] data, int len)
    {
        List<byte> outBytes = new List<byte>();
        ulong bits = 0;
        int nbits = 0;
        Action<int, int> put = (code, width) =>
        {
            bits |= (ulong)code << nbits;
            nbits += width;
            while (nbits >= 8)
            {
                outBytes.Add((byte)bits);
                bits >>= 8;
                nbits -= 8;
            }
        };
        Dictionary<int, int> dict = new Dictionary<int, int>();
        int next = FIRST;
        bool emitted = false;
        int w = -1;
        len = Math.Min(len, data == null ? 0 : data.Length);
        for (int i = 0; i < len; i++)
        {
            byte c = data[i];
            if (w < 0)
            {
                w = c;
                continue;
            }
            int key = (w << 8) | c;
            int code;
            if (dict.TryGetValue(key, out code))
            {
                w = code;
                continue;
            }
            put(w, Width(next));
            emitted = true;
            dict[key] = next++;
            if (next == MAXCODES)
            {
                put(CLEAR, Width(next));
                dict.Clear();
                next = FIRST;
                emitted = false;
            }
            w = c;
        }
        if (w >= 0)
        {
            put(w, Width(next));
            emitted = true;
        }
        put(END, Width(emitted ? Math.Min(MAXCODES, next + 1) : next));
        if (nbits > 0)
            outBytes.Add((byte)bits);
        return outBytes.ToArray();
    }

    private static int Width(int n)
    {
        int w = 0;
        while ((1 << w) <= n)
            w++;
        return Math.Min(MAXBITS, w);
    }
}
