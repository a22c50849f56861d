/*
 * Holds a share reply: a status code, a message, and a payload with one string.
 */
namespace Assets.Scripts.Module.WeiXin
{
    public class PhpShareWeiXin
    {
        public int code;
        public string msg;
        public PhpShareWeiXinItem data;
    }
    public class PhpShareWeiXinItem
    {
        public string wx;
    }
}
