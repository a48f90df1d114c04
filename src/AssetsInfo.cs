/*
 * Declares an empty ScriptableObject type, so it can exist as a project asset.
 */
using UnityEngine;

public class AssetsInfo : ScriptableObject {

}
