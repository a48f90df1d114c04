/*
 * Declares an empty UIWindow subclass with no fields, methods or overrides.
 */
using UnityEngine;

public class UIAdvanceLevel : UIWindow {

}
