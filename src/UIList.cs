/*
 * An empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class UIList : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
