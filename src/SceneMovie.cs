/*
 * Empty Unity component; SceneMovie adds nothing beyond MonoBehaviour.
 */
using UnityEngine;

public class SceneMovie : MonoBehaviour {
}
