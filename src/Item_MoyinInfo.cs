/*
 * An empty component: Start and Update have no body.
 */
using UnityEngine;

public class Item_MoyinInfo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
