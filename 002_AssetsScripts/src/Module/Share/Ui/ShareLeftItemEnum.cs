namespace Assets.Scripts.Module.Share.Ui
{
    /// <summary>
    /// Left-hand tabs of the share panel.
    /// </summary>
    public enum ShareLeftItemEnum
    {
        YaoQingYouLi,
        Share,
    }
}
