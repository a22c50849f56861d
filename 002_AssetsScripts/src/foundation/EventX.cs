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

        public EventX(string type, object data = null, bool bubbles = false)
        {
            this.type = type;
            this.mData = data;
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
