/*
 * Declares a UIController subclass with no members of its own.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIMessageGoodsTip : UIController
{
}
