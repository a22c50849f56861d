namespace foundation
{
    /// <summary>
    /// 事件监听优先级
    /// </summary>
    public class Priority
    {
        public const int Default = 0;
    }
}
