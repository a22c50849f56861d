namespace foundation
{
    /// <summary>
    /// 事件, 由 EventDispatcher 派发给监听器
    /// </summary>
    public class EventX
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public string type;

        /// <summary>
        /// 事件携带的数据
        /// </summary>
        public object mData;

        /// <summary>
        /// 是否冒泡
        /// </summary>
        public bool bubbles;

        /// <summary>
        /// 派发者, 由 EventDispatcher 在派发时设置
        /// </summary>
        public object target;

        public EventX(string type, object data = null, bool bubbles = false)
        {
            this.type = type;
            this.mData = data;
            this.bubbles = bubbles;
        }

        /// <summary>
        /// 同 mData
        /// </summary>
        public object data
        {
            get { return mData; }
        }
    }
}
