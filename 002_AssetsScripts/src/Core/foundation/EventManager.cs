namespace Assets.Scripts.Core.foundation
{
    using System;
    using global::foundation;
    using UI;
    using UnityEngine;

    /// <summary>
    /// Reached through Instance, so the first call creates the manager object if none exists yet.
    /// </summary>
    public class EventManager : AlwaySingle<EventManager>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// 用ValueObject的类型发送事件消息
        /// 这种方式发送事件消息不需要加入到Type.cs中
        /// </summary>
        /// <param name="data">Data.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public void SendVoEventMessage<T>(object data)
        {
            // The event name is the short type name, so two value types with the same name in
            // different namespaces share one channel; a listener added with AddVoEventListener of
            // the same type receives this.
            simpleDispatch(typeof(T).Name, data);
        }

        /// <summary>
        /// 直接用字符串发送事件消息
        /// 这种方式发送事件消息需要加入到Event.cs中
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="data">Data.</param>
        public void SendEventMessage(string type, object data)
        {
            // The string must match exactly what listeners registered with; a value-object type
            // name here reaches the same listeners as the typed form.
            simpleDispatch(type, data);
        }

        /// <summary>
        /// 用ValueObject的类型添加事件监听
        /// 这种方式添加事件监听不需要加入到Type.cs中
        /// </summary>
        /// <returns><c>true</c>, if vo event listener was added, <c>false</c> otherwise.</returns>
        /// <param name="listener">Listener.</param>
        /// <param name="priority">Priority.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public bool AddVoEventListener<T>(Action<EventX> listener, int priority = 0)
        {
            // Removal must use this same type and the same delegate instance, or the listener
            // stays registered.
            return addEventListener(typeof(T).Name, listener, priority);
        }

        /// <summary>
        /// 用ValueObject的类型移除事件监听
        /// </summary>
        /// <param name="listener">Listener.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public void RemoveVoEventListener<T>(Action<EventX> listener)
        {
            removeEventListener(typeof(T).Name, listener);
        }
    }
}
