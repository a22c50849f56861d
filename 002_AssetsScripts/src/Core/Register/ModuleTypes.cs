/*
 * Integer identifiers for UI modules, one enum per area: demo, game, hall and login. Within each
 * enum the values run consecutively from zero. A number therefore only means something together
 * with its enum type, because the same value names different modules in different areas.
 */
namespace Assets.Scripts.Core.Register
{
    public enum DemoModuleType
    {
        DemoPanel = 0,
        DemoPanel2 = 1,
        DemoPanel2Window1 = 2,
        DemoPanel2Window2 = 3,
        MessagePanel = 4,
        Msg = 5,
        WaitPanel = 6,
    }

    public enum GameModuleType
    {
        Game = 0,
    }

    public enum HallModuleType
    {
        /// <summary>
        /// Null takes zero, so a default-initialised HallModuleType names no module rather than
        /// Hall.
        /// </summary>
        Null = 0,
        Hall = 1,
        UserInfo = 2,
        Recharge = 3,
        Smrz = 4,
        Rule = 5,
        Setting = 6,
        GameSetting = 7,
        HuanHaoLi = 8,
        ZhaoDaiLi = 9,
        Share = 10,
        JoinRoom = 11,
        CreateRoom = 12,
        CreateCLubRoom = 13,
        ZhanJi = 14,
        Club = 15,
        ClubXiangQing = 16,
        PaiHangBang = 17,
        BaoXianXiang = 18,
        Invitation = 19,
        Club1NotInfo = 20,
        Club1Normal = 21,
        Club1Msg = 22,
        Club1Seting = 23,
        Club1ClubMembersPanel = 24,
        Club1Error1Panel = 25,
        ClubRecordPanel = 26,
        ClubRecordZhanJi = 27,
        EldatoHall = 28,
        EldatoDuiHuan = 29,
        EldatoCharge = 30,
        Task = 31,
    }

    public enum LoginModuleType
    {
        Logo = 0,
        Login = 1,
        LoginProtocol = 2,
    }
}
