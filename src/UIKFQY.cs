/*
 * MonoBehaviour whose Start and Update methods are both empty.
 */
using UnityEngine;

public class UIKFQY : MonoBehaviour 
{
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
}
