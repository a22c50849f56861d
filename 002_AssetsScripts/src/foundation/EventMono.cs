/*
 * A MonoBehaviour that implements IEventDispatcher by forwarding to an EventDispatcher it creates
 * on the first addEventListener. Until then, and after RemoveListners, every query and dispatch
 * returns false without allocating anything.
 */
using System;
using UnityEngine;

namespace foundation
{
    /// <summary>
    /// 可派发事件的 MonoBehaviour
    /// </summary>
    public class EventMono : MonoBehaviour, IEventDispatcher
    {
        /// <summary>
        /// 事件派发器, 添加第一个监听器时才创建
        /// </summary>
        private EventDispatcher eventDispatcher;

        public bool addEventListener(string type, Action<EventX> listener, int priority = 0)
        {
            if (eventDispatcher == null)
            {
                // The new dispatcher is given this object as its target.
                eventDispatcher = new EventDispatcher(this);
            }
            return eventDispatcher.addEventListener(type, listener, priority);
        }

        public bool removeEventListener(string type, Action<EventX> listener)
        {
            if (eventDispatcher == null)
            {
                return false;
            }
            return eventDispatcher.removeEventListener(type, listener);
        }

        public bool hasEventListener(string type)
        {
            if (eventDispatcher == null)
            {
                return false;
            }
            return eventDispatcher.hasEventListener(type);
        }

        public bool dispatchEvent(EventX e)
        {
            if (eventDispatcher == null)
            {
                return false;
            }
            // Returns whether any listener received the event, as EventDispatcher does.
            return eventDispatcher.dispatchEvent(e);
        }

        public bool simpleDispatch(string type, object data = null)
        {
            if (eventDispatcher == null)
            {
                return false;
            }
            return eventDispatcher.simpleDispatch(type, data);
        }

        /// <summary>
        /// 移除所有监听器
        /// </summary>
        public void RemoveListners()
        {
            // Drops the whole dispatcher with all its listeners; the next addEventListener starts
            // a fresh one.
            eventDispatcher = null;
        }

        /// <summary>
        /// 销毁时丢弃所有监听器
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Subclasses that override OnDestroy must call this base method, or the object keeps
            // its listeners after destruction.
            RemoveListners();
        }
    }
}
