namespace Assets.Scripts.Module.Hall.Ui
{
    /// <summary>
    /// Entries of the hall's bottom bar; None is an empty slot.
    /// </summary>
    public enum HallDownItemEnum
    {
        None,
        ChongZhi,
        HuanHaoLi,
        ZhaoDaiLi,
        YaoQingMa,
        ZhanJi,
        PaiHangBang,
        More,
        Share,
        SetUp,
        Help,
    }
}
