/*
 * Plain data classes for a query response: a code, a message and a generic payload, plus a payload
 * of user, invite code, first id and time.
 */
namespace Assets.Scripts.Module.Share.Mananger
{
    /// <summary>
    /// 绑定查询
    /// </summary>
    public class PhpBindingQuery<T>
    {
        public int code;
        public string msg;
        public T data;
    }

    /// <summary>
    /// 绑定查询
    /// </summary>
    public class PhpBindingQueryData
    {
        public int uid;

        public string invite_code;

        public int firstid;

        public int uptime;
    }
}
