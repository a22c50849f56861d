/*
 * Holds a plain pair of integers, a value and a count, with no behaviour.
 */
using UnityEngine;

namespace Assets.Scripts.Game.BJL.UI
{
	public class BJLIntData
	{
		public int Value;

		public int Count;
	}
}
