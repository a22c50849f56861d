namespace Assets.Scripts.Module.Common.Manager
{
    /// <summary>
    /// 货币类型. Coins is another name for Money, so the money popup shows the coin icon.
    /// </summary>
    public enum CurrencyType
    {
        Money = 0,
        Coins = Money,
        Masonry = 1
    }
}
