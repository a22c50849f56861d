/*
 * Forwards messages to the Unity console, joining any extra arguments onto the first with
 * string.Concat and no separator.
 */
using UnityEngine;
using System.Security.Cryptography;

public class LOGGER
{

	public static void error(object o1, params object[] other)
	{
		if (other != null && other.Length > 0)
			Debug.LogError(o1 + string.Concat(other));
		else
			Debug.LogError(o1);
	}

	public static void info(object o1, params object[] other)
	{
		if (other != null && other.Length > 0)
			Debug.Log(o1 + string.Concat(other));
		else
			Debug.Log(o1);
	}
}
