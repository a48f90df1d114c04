/*
 * Subclasses BaseObject with only a constructor that calls the base one.
 */
using UnityEngine;

///传送门
public class Portal : BaseObject
{
    public Portal() : base()
    {
    }
}
