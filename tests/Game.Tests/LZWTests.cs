/*
 * Checks the LZW decoder against a hand-packed stream and against the output of the static
 * lzw_encode. Decoding always runs Init, then SetEncoderData with the stream and its length, then
 * lzw_decode, which fills a caller buffer and reports the decoded length through its out
 * parameter.
 */
using System;
using System.Text;
using Xunit;

public class LZWTests
{
    [Fact]
    public void DecodesAHandWrittenStream()
    {
        // "ABAB": 9-bit codes 65 ('A'), 66 ('B'), 258 ("AB"), 257 (END), packed LSB-first.
        byte[] stream = { 0x41, 0x84, 0x08, 0x0C, 0x08 };
        byte[] output = new byte[16];

        LZW.Instance.Init();
        LZW.Instance.SetEncoderData(stream, (uint)stream.Length);
        int size;
        LZW.Instance.lzw_decode(output, (uint)output.Length, out size);

        Assert.Equal(4, size);
        Assert.Equal("ABAB", Encoding.ASCII.GetString(output, 0, size));
    }

    [Fact]
    public void EncoderOutputDecodesToTheInput()
    {
        // Long enough to widen the codes to 12 bits and to clear the dictionary.
        byte[] input = new byte[60000];
        // The fixed seed gives the same data on every run. Every fifth byte is random, and the
        // others follow a, b, c by index, so i = 1 gives 'b' and i = 2 gives 'c'.
        Random random = new Random(7);
        for (int i = 0; i < input.Length; i++)
            input[i] = (byte)(i % 5 == 0 ? random.Next(256) : 'a' + i % 3);

        byte[] stream = LZW.lzw_encode(input, input.Length);
        byte[] output = new byte[524288];
        LZW.Instance.Init();
        LZW.Instance.SetEncoderData(stream, (uint)stream.Length);
        int size;
        LZW.Instance.lzw_decode(output, 524288u, out size);

        Assert.Equal(input.Length, size);
        Assert.Equal(input, output.AsSpan(0, size).ToArray());
    }
}
