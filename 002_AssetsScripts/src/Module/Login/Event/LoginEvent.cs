/*
 * Declares the login module's event type; HouMen's value is "HouMenn", and listeners must use that
 * string.
 */
using foundation;

namespace Assets.Scripts.Module.Login.Event
{
    public class LoginEvent : EventX
    {
        //侯门相关
        public const string HouMen = "HouMenn";//侯门后端接口数据已经验证通过

        public const string LoginSuccess = "LoginSuccess";//微信登录成功
        public LoginEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
