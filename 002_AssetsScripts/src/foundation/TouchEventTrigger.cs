/*
 * Forwards uGUI EventTrigger callbacks into the string-typed event system. Each overridden handler
 * first calls the base EventTrigger handler, then dispatches a named event with the raw event data
 * as its payload. The IEventDispatcher members delegate to an EventDispatcher that the first
 * addEventListener creates, and until then the other members return false.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace foundation
{
    /// <summary>
    /// 针对ugui的控件触摸事件触发器, 实现了事件派发接口.
    /// </summary>
	public class TouchEventTrigger : EventTrigger, IEventDispatcher
	{
        /// <summary>
        /// 事件派发器.
        /// </summary>
		private EventDispatcher eventDispatcher;

		public override void OnBeginDrag(PointerEventData eventData)
		{
			// The base handler runs first, so entries configured on the EventTrigger itself fire
			// before listeners added here.
			base.OnBeginDrag(eventData);
			simpleDispatch("BeginDrag", eventData);
		}

		public override void OnCancel(BaseEventData eventData)
		{
			base.OnCancel(eventData);
			// Type strings differ in case: "cancel", "scroll" and "select" are lowercase, while
			// the others begin with a capital.
			simpleDispatch("cancel", eventData);
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect(eventData);
			simpleDispatch("Deselect", eventData);
		}

		public override void OnDrag(PointerEventData eventData)
		{
			base.OnDrag(eventData);
			simpleDispatch("Drag", eventData);
		}

		public override void OnDrop(PointerEventData eventData)
		{
			base.OnDrop(eventData);
			simpleDispatch("Drop", eventData);
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			base.OnEndDrag(eventData);
			simpleDispatch("EndDrag", eventData);
		}

		public override void OnInitializePotentialDrag(PointerEventData eventData)
		{
			base.OnInitializePotentialDrag(eventData);
			simpleDispatch("InitializePotentialDrag", eventData);
		}

		public override void OnMove(AxisEventData eventData)
		{
			base.OnMove(eventData);
			simpleDispatch("Move", eventData);
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			base.OnPointerClick(eventData);
			simpleDispatch("PointerClick", eventData);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			simpleDispatch("PointerDown", eventData);
		}

		public override void OnPointerEnter(PointerEventData eventData)
		{
			base.OnPointerEnter(eventData);
			simpleDispatch("PointerEnter", eventData);
		}

		public override void OnPointerExit(PointerEventData eventData)
		{
			base.OnPointerExit(eventData);
			simpleDispatch("PointerExit", eventData);
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			base.OnPointerUp(eventData);
			simpleDispatch("PointerUp", eventData);
		}

		public override void OnScroll(PointerEventData eventData)
		{
			base.OnScroll(eventData);
			simpleDispatch("scroll", eventData);
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			simpleDispatch("select", eventData);
		}

		public override void OnSubmit(BaseEventData eventData)
		{
			base.OnSubmit(eventData);
			simpleDispatch("Submit", eventData);
		}

		public override void OnUpdateSelected(BaseEventData eventData)
		{
			base.OnUpdateSelected(eventData);
			simpleDispatch("UpdateSelected", eventData);
		}
        #region EventDispatcher

		public bool addEventListener(string type, Action<EventX> listener, int priority = 0)
		{
			// The dispatcher is created only here, with this trigger passed to it, so an element
			// with no listeners never allocates one.
			if (eventDispatcher == null)
			{
				eventDispatcher = new EventDispatcher(this);
			}
			return eventDispatcher.addEventListener(type, listener, priority);
		}


		public bool hasEventListener(string type)
		{
			if (eventDispatcher == null) {
				return false;
			}
			return eventDispatcher.hasEventListener(type);
		}


		public bool removeEventListener(string type, Action<EventX> listener)
		{
			if (eventDispatcher == null) {
				return false;
			}
			return eventDispatcher.removeEventListener(type, listener);
		}

		public bool dispatchEvent(EventX e)
		{
			if (eventDispatcher == null) {
				return false;
			}
			return eventDispatcher.dispatchEvent(e);
		}

		/// <summary>
		/// Returns false when no listener was ever added, and otherwise passes the type and data
		/// through unchanged.
		/// </summary>
		public bool simpleDispatch(string type, object data = null)
		{
			if (eventDispatcher == null) {
				return false;
			}
			return eventDispatcher.simpleDispatch(type, data);
		}

        #endregion
	}
}
