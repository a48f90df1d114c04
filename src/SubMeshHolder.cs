/*
 * ScriptableObject asset that stores an array of mesh references.
 */
using UnityEngine;




public class SubMeshHolder : ScriptableObject{
    public Mesh[] meshs;
}
