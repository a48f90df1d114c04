/*
 * ScriptableObject asset types that hold bone name lists per mesh, either as a keyed dictionary or
 * as a serializable list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoneHolder : ScriptableObject {
    public Dictionary<string, string[]> bones;
}

[System.Serializable]
public class CharacterElement
{
    public string meshName;
    public string[] bones;

    
}


public class CharacterElementHolder : ScriptableObject
{

    public List<CharacterElement> content;
}
