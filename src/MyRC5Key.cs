/*
 * Holds a round count and a fixed array of 34 unsigned words.
 */
using UnityEngine;

public class MyRC5Key
{
	public int rounds;
	public uint[] data = new uint[34];
}
