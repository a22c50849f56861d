namespace Assets.Scripts.Module.Hall.Ui
{
    /// <summary>
    /// Entries of the hall's right-top list.
    /// </summary>
    public enum HallRightItemEnum
    {
        YaoQingMa,
        Help,
        Share,
        SetUp,
        Smrz,
    }
}
