/*
 * Gives each type argument T one lazily created shared instance, built on the first read of
 * Instance under a double-checked lock.
 */
using System;
using UnityEngine;

public class MySingleton<T> where T : new()
{
	protected static T instance = default(T);
	private static readonly object lockHelper = new object();

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				lock (lockHelper)
				{
					if (instance == null)
					{
						instance = default(T) != null ? default(T) : Activator.CreateInstance<T>();
					}
				}
			}
			return instance;
		}
	}
}
