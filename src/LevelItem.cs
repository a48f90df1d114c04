/*
 * Declares an empty UIWindow subclass that adds no members or behavior of its own.
 */
using UnityEngine;

public class LevelItem : UIWindow {

}
