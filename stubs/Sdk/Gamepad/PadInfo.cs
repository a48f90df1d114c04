// Stand-in for the NGGame (Niuwa) gamepad SDK (PadInfo): the description of one pad.
using UnityEngine;

/// <summary>
/// Reads a pad's details from its Java object, as the SDK does; with no Java VM here the calls give
/// the defaults (null strings, 0).
/// </summary>
public class PadInfo
{
    readonly AndroidJavaObject pad;

    public PadInfo(AndroidJavaObject pad)
    {
        this.pad = pad;
    }

    public string getMac() { return pad.Call<string>("getMac"); }

    public string getName() { return pad.Call<string>("getName"); }

    public int getType() { return pad.Call<int>("getType"); }

    public string getVersion() { return pad.Call<string>("getVersion"); }
}
