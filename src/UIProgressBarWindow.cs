/*
 * Declares a UIWindow subclass that adds no members of its own.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIProgressBarWindow : UIWindow
{
}
