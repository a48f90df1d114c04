/*
 * Holds the id and length of the sender's latest clip plus a pending-send timer. It packs id and
 * length into the 12-byte voice-link payload.
 */
using System;

public class VoiceInfo : IObjectData
{
    public ulong id = 0;

    public int time = 0;

    public int GetQuality()
    {
        return 0;
    }

    public void SetBaseInfo(BinarySerializer bin)
    { }

    public byte[] GetData()
    {
        // Bytes 0-7 hold the id and 8-11 the length, in the platform byte order used by
        // BitConverter.
        byte[] data = new byte[12];
        byte[] id_data = BitConverter.GetBytes(id);
        id_data.CopyTo(data, 0);
        byte[] time_data = BitConverter.GetBytes(time);
        time_data.CopyTo(data, 8);
        id_data = null;
        time_data = null;
        return data;
    }

    public string DisName
    {
        get;
        set;
    }

    public int DataIndex
    {
        get { return 0; }
    }

    //超时判定
    public bool updateTimer = false;
    public float timer = 0;

    /// <summary>
    /// Disarms the timer and clears DisName so late results no longer match.
    /// </summary>
    public void TimerOut()
    {
        updateTimer = false;
        timer = 10f;
        DisName = string.Empty;
    }

}
