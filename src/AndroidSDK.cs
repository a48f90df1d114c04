using UnityEngine;

// Android kit (AndroidSDK and TTAndroid): the base kit's login message, logging and calls.
public class AndroidSDK : BaseSDK
{
    public AndroidSDK() { }
}
