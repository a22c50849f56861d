/*
 * Keeps one Signal per event-type string, created the first time a listener is added for that
 * type, and forwards add, remove and dispatch to it. The dictionary itself is created on the first
 * addEventListener, so every query method first checks it for null and answers false. Priority is
 * passed to Signal.add unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace foundation
{
    /// <summary>
    /// 事件派发器, 每个事件类型一个 Signal, 监听器按优先级执行
    /// </summary>
    public class EventDispatcher : IEventDispatcher
    {
        /// <summary>
        /// Null until the first listener is added; entries are never removed here, so a type whose
        /// listeners are all removed keeps an empty Signal.
        /// </summary>
        private Dictionary<string, Signal> mEventListeners;

        public EventDispatcher(IEventDispatcher target)
        {
        }

        /// <summary>
        /// 取得(或添加)物体上的触摸事件触发器, 用来监听 "PointerClick" 等事件
        /// </summary>
        public static IEventDispatcher GetClick(GameObject go)
        {
            var trigger = go.GetComponent<TouchEventTrigger>();
            if (trigger == null)
            {
                trigger = go.AddComponent<TouchEventTrigger>();
            }
            return trigger;
        }

        public bool addEventListener(string type, Action<EventX> listener, int priority = 0)
        {
            if (mEventListeners == null)
            {
                mEventListeners = new Dictionary<string, Signal>();
            }
            Signal signal;
            if (!mEventListeners.TryGetValue(type, out signal))
            {
                signal = new Signal();
                mEventListeners.Add(type, signal);
            }
            return signal.add(listener, priority);
        }

        public bool removeEventListener(string type, Action<EventX> listener)
        {
            Signal signal;
            if (mEventListeners == null || !mEventListeners.TryGetValue(type, out signal))
            {
                return false;
            }
            return signal.remove(listener);
        }

        public bool hasEventListener(string type)
        {
            Signal signal;
            if (mEventListeners == null || !mEventListeners.TryGetValue(type, out signal))
            {
                return false;
            }
            // A type can keep a Signal with no listeners after removals, so its length is checked
            // too.
            return signal.length > 0;
        }

        /// <summary>
        /// 返回是否有监听器收到了事件
        /// </summary>
        public bool dispatchEvent(EventX e)
        {
            Signal signal;
            // An empty Signal counts as no listener, so the event is not dispatched and false is
            // returned.
            if (mEventListeners == null || !mEventListeners.TryGetValue(e.type, out signal) || signal.length <= 0)
            {
                return false;
            }
            signal.dispatch(e);
            return true;
        }

        public bool simpleDispatch(string type, object data = null)
        {
            // Checked before the EventX is built, so no event object is allocated when nobody
            // listens.
            if (!hasEventListener(type))
            {
                return false;
            }
            return dispatchEvent(new EventX(type, data));
        }
    }
}
