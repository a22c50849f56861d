/*
 * Contract shared by EventDispatcher and EventMono: listeners are keyed by an event-type string,
 * and each call reports its outcome as a bool.
 */
using System;

namespace foundation
{
    /// <summary>
    /// 事件派发接口
    /// </summary>
    public interface IEventDispatcher
    {
        bool addEventListener(string type, Action<EventX> listener, int priority = 0);

        bool removeEventListener(string type, Action<EventX> listener);

        bool hasEventListener(string type);

        bool dispatchEvent(EventX e);

        bool simpleDispatch(string type, object data = null);
    }
}
