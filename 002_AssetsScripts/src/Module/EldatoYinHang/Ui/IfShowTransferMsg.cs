/*
 * Plain data holder for a reply with an integer code, message text and integer data.
 */
namespace Assets.Scripts.Module.EldatoYinHang.Ui
{
    public class IfShowTransferMsg
    {
        public int code { get; set; }

        public string msg { get; set; }

        public int data { get; set; }

    }
}
