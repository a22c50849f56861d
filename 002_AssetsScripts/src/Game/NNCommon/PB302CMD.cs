namespace Assets.Scripts.Manager.NetWork
{
    /// <summary>
    /// Client commands of the bull-bull games. XiaZhu carries the grab multiple (state 0) and
    /// QiangXiaZhu the bet multiple (state 1), the same ids XiaZhuPanel sends on time-out.
    /// </summary>
    public enum PB302CMD : ushort
    {
        XiaZhu = 601,
        QiangXiaZhu = 602,
        Liang = 603
    }
}
