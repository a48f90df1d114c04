/*
 * Checks the RC5 helpers. RC5_32_set_key builds a key schedule from a 16-byte key, and
 * RC5_32_encrypt and RC5_32_decrypt change one 8-byte block in place at the given offset.
 * XOR4_encrypt masks bytes with a 32-bit key.
 */
using Xunit;

public class MyRC5Tests
{
    [Fact]
    public void EncryptThenDecryptGivesTheBlockBack()
    {
        MyRC5Key key = MyRC5.RC5_32_set_key(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
        byte[] buf = { 0xFF, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0, 0xD0, 0xE0, 0xF0 };
        byte[] original = (byte[])buf.Clone();

        // Offset 8 encrypts only the second block; the first eight bytes stay the same, so
        // NotEqual holds because of the changed half.
        MyRC5.RC5_32_encrypt(ref buf, 8, key);
        Assert.NotEqual(original, buf);
        MyRC5.RC5_32_decrypt(ref buf, 8, key);

        Assert.Equal(original, buf);
    }

    [Fact]
    public void ZeroKeyAndZeroBlockGiveThePublishedRc5_32_12_16Vector()
    {
        MyRC5Key key = MyRC5.RC5_32_set_key(new byte[16]);
        byte[] buf = new byte[8];

        MyRC5.RC5_32_encrypt(ref buf, 0, key);

        Assert.Equal(new byte[] { 0x21, 0xA5, 0xDB, 0xEE, 0x15, 0x4B, 0x8F, 0x6D }, buf);
    }

    [Fact]
    public void Xor4IsItsOwnInverse()
    {
        byte[] buf = { 1, 2, 3, 4, 5, 6, 7, 8 };

        MyRC5.XOR4_encrypt(ref buf, 8, 0x11223344u);
        // The key's bytes are applied lowest first, 0x44, 0x33, 0x22, 0x11, repeating every four
        // bytes.
        Assert.Equal(new byte[] { 1 ^ 0x44, 2 ^ 0x33, 3 ^ 0x22, 4 ^ 0x11, 5 ^ 0x44, 6 ^ 0x33, 7 ^ 0x22, 8 ^ 0x11 }, buf);
        MyRC5.XOR4_encrypt(ref buf, 8, 0x11223344u);

        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, buf);
    }
}
