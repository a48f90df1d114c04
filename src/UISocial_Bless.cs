/*
 * Empty MonoBehaviour component whose only member is a public constructor.
 */
using UnityEngine;

public class UISocial_Bless : MonoBehaviour
{
	public UISocial_Bless()
	{

	}
}
