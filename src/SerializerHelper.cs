/*
 * Reads length-prefixed values from a byte buffer while tracking the read position: each call
 * returns the value and sets outIndex to the index just past it, so calls can be chained. On null
 * data or a read past the end, it logs an error and returns a default with outIndex 0.
 */
using System;
using System.Text;

public class SerializerHelper
{
    /// <summary>
    /// For example, index 4 reads bytes 4..7 and sets outIndex to 8.
    /// </summary>
    public static int ReadInt(byte[] data, int index, out int outIndex)
    {
        if (data != null)
        {
            outIndex = index + 4;
            if (outIndex <= data.Length)
            {
                return BitConverter.ToInt32(data, index);
            }
            else
            {
                if (LOG.LogError)
                    UnityEngine.Debug.LogError("数据溢出：" + outIndex + "," + data.Length);
            }
        }
        outIndex = 0;
        return 0;
    }

    public static string ReadString(byte[] data, int index, out int outIndex)
    {
        if (data != null)
        {
            // The 4-byte prefix gives the byte count to decode with CONST.MyEncoding; for example,
            // a prefix of 3 at index 0 reads bytes 4..6 and sets outIndex to 7.
            int len = ReadInt(data, index, out outIndex);
            index = outIndex;
            outIndex = outIndex + len;
            if (len >= 0 && outIndex <= data.Length)
            {
                return CONST.MyEncoding.GetString(data, index, len);
            }
            else
            {
                if (LOG.LogError)
                    UnityEngine.Debug.LogError("数据溢出:" + len + "-" + index + "-" + outIndex + "," + data.Length);
            }
        }
        outIndex = 0;
        return string.Empty;
    }
}
