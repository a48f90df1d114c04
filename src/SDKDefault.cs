/*
 * Default SDK that adds nothing and uses BaseSDK's behavior unchanged.
 */
using UnityEngine;



public class SDKDefault : BaseSDK
{
    public SDKDefault(){ }
}
