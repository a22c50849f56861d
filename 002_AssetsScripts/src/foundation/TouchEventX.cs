/*
 * Event carrying a touch position x, y and a delta dx, dy, built on EventX with null and false for
 * its other arguments.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace foundation
{
    /// <summary>
    /// 触摸相关的事件类型
    /// </summary>
	public class TouchEventX : EventX
	{

		public float x;
		public float y;
		public float dx;
		public float dy;
		public TouchEventX(string type, float x, float y, float dx, float dy) : base (type, null, false)
		{
			this.x = x;
			this.y = y;
			this.dx = dx;
			this.dy = dy;
		}
	}
}
