/*
 * Plain data holders for a login response code with player info, plus a channel platform number.
 */
namespace Assets.Scripts.Module.Login.Mananger
{
    public class ResponseBody
    {
        public int code;
        public data data;
    }

    public class data
    {
        public string greetheader;
        public string nickname;
        public string ip;
        public string location;
        public string loc_client;
    }

    public class AppConfigQD
    {
        public int platNo;
    }
}
