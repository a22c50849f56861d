namespace Assets.Scripts.Module.EldatoYueHuan.Ui
{
    /// <summary>
    /// Cash-out target, and for the bind dialog whether an account is bound (Bd) or changed (Gg).
    /// </summary>
    public enum DuiHuanEnum
    {
        ZhiFuBao,
        YinHangKa,
        BdZhiFuBao,
        GgZhiFuBao,
        BdYinHangKa,
        GgYinHangKa,
    }

    /// <summary>
    /// Channel ids of ExchangeType.s_mapDic.
    /// </summary>
    public enum DuiHuanType
    {
        AliPay = 1,
        BankCard = 2,
        PayThree65,
        PayK,
        PayGo,
        PayOk,
        PayTo,
        USDT,
    }
}
