using UnityEngine;

/// <summary>
/// This is an empty MonoBehaviour with only blank Start and Update methods.
/// </summary>
public class UIGoodsTipWing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
