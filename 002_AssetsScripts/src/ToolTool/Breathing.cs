/*
 * Gives a UI element a press effect: Awake records the starting scale, pointer down sets it to
 * that scale times Size, and pointer up restores it, so with scale (1,1,1) and Size 0.8 the
 * element shows at (0.8,0.8,0.8) while held.
 */
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.EventSystems;

namespace Assets.Scripts.ToolTool
{
	public class Breathing : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
	{
		
		public float Size=0.8f;
		/// <summary>
		/// Captured once and reused on every press, so presses never compound; scale changes made
		/// by other code are overwritten on the next press or release.
		/// </summary>
		private Vector3 mylocalScale;
		// Use this for initialization
		void Awake () 
		{
			mylocalScale = this.transform.localScale;
		}

		#region IPointerDownHandler implementation

		public void OnPointerDown (PointerEventData eventData)
		{
			transform.localScale = mylocalScale * Size;
		}

		#endregion

		#region IPointerUpHandler implementation

		public void OnPointerUp (PointerEventData eventData)
		{
			transform.localScale = mylocalScale;
		}

		#endregion

	}
}
