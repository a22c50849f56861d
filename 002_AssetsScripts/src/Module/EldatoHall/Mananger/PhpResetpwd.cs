/*
 * Plain data holder pairing a numeric result code with a message text.
 */
namespace Assets.Scripts.Module.EldatoHall.Mananger
{
    public class PhpResetpwd
    {
        public int code;
        public string msg;
    }
}
