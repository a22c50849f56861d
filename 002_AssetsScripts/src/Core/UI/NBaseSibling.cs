/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
namespace Assets.Scripts.Core.UI
{
	using UnityEngine;

	public class NBaseSibling : MonoBehaviour 
	{
		
	}
}
