/*
 * Static shared session state: user id, access token and login data, plus money values derived
 * from the login data.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using foundation;

namespace Assets.Scripts.Module.Common.Manager
{
    public static class CommonManager
    {
        public static int UserId;
        public static string AccessToken;
        public static LoginRole UserData;

        /// <summary>
        /// Drops the last digit and then divides by 1000, so a gold of 12345 gives 12340 / 1000 =
        /// 12.34. This throws if UserData is still null.
        /// </summary>
        public static float Money { get { return (UserData.gold - UserData.gold % 10) / 1000.0f; } }
        public static float MoneyBank { get { return (UserData.bank - UserData.bank % 10) / 1000.0f; } }

        public static int tt = 1;
    }
}
