namespace Assets.Scripts.Module.Paihangbang.Manager
{
    /// <summary>
    /// The two lists of rank_list: wealth and profit.
    /// </summary>
    public enum PaiHangBangType
    {
        Wealth,
        Profit,
    }
}
