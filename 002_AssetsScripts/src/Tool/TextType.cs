namespace Assets.Scripts.Tool
{
    /// <summary>
    /// CCTextImg 数字图片样式
    /// </summary>
    public enum TextType
    {
        Default,
        Type1,
        Type2
    }

    /// <summary>
    /// CCTextImg 对齐方式
    /// </summary>
    public enum AlignmentStyle
    {
        Left,
        Center,
        Right
    }
}
