/*
 * Asset that stores a serialized array of strings in content.
 */
using UnityEngine;

public class StringHolder : ScriptableObject {

    public string[] content;
}
