/*
 * A ScriptableObject holding a name, bone names, a mesh and a material.
 */
using UnityEngine;

public class EquipHolder : ScriptableObject
{
    public string Name;
    public string[] bones;
    public Mesh mesh;
    public Material mat;

    public void Clear()
    {

    }
}
