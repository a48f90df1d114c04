/*
 * Empty Unity component; Movie0 adds nothing beyond MonoBehaviour.
 */
using UnityEngine;

public class Movie0 : MonoBehaviour
{
}
