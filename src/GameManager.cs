/*
 * Manager singleton whose Init always succeeds and holds no other logic.
 */
using UnityEngine;

public class GameManager : MySingleton<GameManager>,IManager {
	public bool Init()
	{
		return true;
	}
}
