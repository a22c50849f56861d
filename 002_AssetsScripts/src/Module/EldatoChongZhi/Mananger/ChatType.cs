namespace Assets.Scripts.Module.EldatoChongZhi.Mananger
{
    /// <summary>
    /// Message type of PBChatSendMsg.type; the quick-phrase sprite is ChatImg/(int)type.
    /// 1..6 are the pay cards (see ReceivablesPanel); 100, 101 and 103 are the types the manager
    /// sends for a picture, a hang-up and an evaluation. The code does not tell Success and Fail.
    /// </summary>
    public enum ChatType
    {
        NormalText = 0,
        Text = NormalText,
        WinXinKuaiJie = 1,          //微信快接
        HuaBeiKuaiJie = 2,          //花呗快接
        YinLianKuaiJie = 3,         //银联快接
        ZhiFuBaoZhangHu = 4,        //支付宝账户
        ZhiFuBaoKuaiJieErWeiMa = 5, //支付宝扫码
        XinYongKa = 6,              //信用卡
        Success = 7,                //支付成功
        Fail = 8,                   //支付失败
        Picture = 100,
        BreakOff = 101,
        Evaluate = 103,
    }
}
