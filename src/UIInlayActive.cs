/*
 * Declares UIInlayActive as a UIWindow subclass with no members of its own.
 */
using UnityEngine;

public class UIInlayActive : UIWindow {
}
