/*
 * Empty MonoBehaviour whose only member is a parameterless constructor.
 */
using UnityEngine;

public class UIBless : MonoBehaviour {

    public UIBless() { }

}
