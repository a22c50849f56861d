namespace Assets.Scripts.Module.Common.Ui.Tween
{
    /// <summary>
    /// 动画类型; TweenPanel records the last entry animation so Playback can reverse it.
    /// None is the state before any recorded animation, so Playback then runs its callback at once.
    /// </summary>
    public enum TweenAnimationType
    {
        None = 0,
        Scale,
        Postion_UpInDown,
        Position_RightInLeft
    }
}
