/*
 * Declares a plain class, derived from nothing, that has no members.
 */
using UnityEngine;

public class UICreatRole
{
}
