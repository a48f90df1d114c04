/*
 * Empty IOSSDK subclass that uses its base behavior as is.
 */
using UnityEngine;

public class XFIOSSDK : IOSSDK
{
    public XFIOSSDK() { }
}
