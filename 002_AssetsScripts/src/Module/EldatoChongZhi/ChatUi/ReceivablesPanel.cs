/*
 * A payment receiving panel. A caller passes a ChatType, plus an optional QR URL and bank-card and
 * Alipay strings, to SetData; SetShowType then picks the visible section and the text fields are
 * filled. Five copy buttons pass the Text on their parent to WeiXinMananger.CopyToPhone. The
 * screenshot button starts WeiXinMananger's Screenshot coroutine only when CzChatMananger reports
 * a zero interval for ScreenshotTime, and otherwise shows a message. OnInit does nothing, so the
 * panel shows nothing useful until SetData is called.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// ChatType == 1 显示微信快接
    /// ChatType == 2 显示花呗快接
    /// ChatType == 3 显示银联快接
    /// ChatType == 4 显示支付宝账户
    /// ChatType == 5 显示支付宝扫码
    /// ChatType == 6 显示信用卡
    /// </summary>
    public class ReceivablesPanel : NBasePanel
    {
        /// <summary>
        /// One section object per listed ChatType; each listed case of SetShowType activates
        /// exactly one of these six and deactivates the other five.
        /// </summary>
        public GameObject Weixin_obj;
        public GameObject Huabei_obj;
        public GameObject Yinhangka_obj;
        public GameObject Zhifubao_obj;
        public GameObject ZhifubaoEr_obj;
        public GameObject Xingyongka_obj;
        /// <summary>
        /// QRcode_obj is the QR container, shown for every listed type except YinLianKuaiJie and
        /// ZhiFuBaoZhangHu; QRcode_img carries the QRcode component that draws the URL.
        /// </summary>
        public GameObject QRcode_obj;
        public GameObject QRcode_img;
        public Button BtnScreenshot;
        public Button Btnagent;

        public Text YHKZhanghu;
        public Text YHKKaihuhang;
        public Text YHKID;

        public Text ZFBZhanghao;
        public Text ZFBName;

        /// <summary>
        /// OnCopy reads the Text on each button's parent, so each of these objects must stay a
        /// child of a GameObject that has a Text.
        /// </summary>
        public GameObject BtnYHKZhanghu;
        public GameObject BtnYHKKaihuhang;
        public GameObject BtnYHKID;

        public GameObject BtnZFBZhanghao;
        public GameObject BtnZFBName;
        public GameObject BtnX;

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        protected override void OnStart()
        {
            // Button fields use Unity's onClick.AddListener, while plain GameObjects go through
            // UGUIEventTriggerListener.
            BtnScreenshot.onClick.AddListener(OnScreenshot);
            Btnagent.onClick.AddListener(Onagent);

            UGUIEventTriggerListener.Get(BtnYHKZhanghu).onClick += OnCopy;
            UGUIEventTriggerListener.Get(BtnYHKKaihuhang).onClick += OnCopy;
            UGUIEventTriggerListener.Get(BtnYHKID).onClick += OnCopy;
            UGUIEventTriggerListener.Get(BtnZFBZhanghao).onClick += OnCopy;
            UGUIEventTriggerListener.Get(BtnZFBName).onClick += OnCopy;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnX;
           
        }

        /// <summary>
        /// Visibility is set first, then all five texts are overwritten, so omitted arguments blank
        /// earlier values; SetData(ChatType.ZhiFuBaoZhangHu, "", "", "", "", "a", "b") shows only
        /// the Alipay section, fills both Alipay texts with "a" and "b" and clears the bank-card
        /// texts.
        /// </summary>
        public void SetData(ChatType type, string QrUrl = "" ,string yhkzh = "",string yhkkh = "", string yhkid = "",
            string zfbid = "", string zfbname = "")
        {
            SetShowType(type, QrUrl);

            YHKZhanghu.text = yhkzh;
            YHKKaihuhang.text = yhkkh;
            YHKID.text = yhkid;

            ZFBZhanghao.text = zfbid;
            ZFBName.text = zfbname;

        }

        /// <summary>
        /// ChatType == 1 显示微信快接
        /// ChatType == 2 显示花呗快接
        /// ChatType == 3 显示银联快接
        /// ChatType == 4 显示支付宝账户
        /// ChatType == 5 显示支付宝扫码
        /// ChatType == 6 显示信用卡
        /// </summary>
        public void SetShowType(ChatType type , string QrUrl)
        {
            // The default branch does nothing, so an unlisted type leaves the previous layout and
            // QR image on screen.
            switch (type)
            {
               
                case ChatType.WinXinKuaiJie:
                    Weixin_obj.SetActive(true);
                    Huabei_obj.SetActive(false);
                    Yinhangka_obj.SetActive(false);
                    Zhifubao_obj.SetActive(false);
                    QRcode_obj.SetActive(true);
                    ZhifubaoEr_obj.SetActive(false);
                    Xingyongka_obj.SetActive(false);
                    // ShowQRCode runs only for types that show the QR container; for
                    // YinLianKuaiJie and ZhiFuBaoZhangHu, QrUrl is ignored.
                    QRcode_img.GetComponent<QRcode>().ShowQRCode(QrUrl);
                    break;
                case ChatType.HuaBeiKuaiJie:
                    Weixin_obj.SetActive(false);
                    Huabei_obj.SetActive(true);
                    Yinhangka_obj.SetActive(false);
                    Zhifubao_obj.SetActive(false);
                    QRcode_obj.SetActive(true);
                    ZhifubaoEr_obj.SetActive(false);
                    Xingyongka_obj.SetActive(false);
                    // A fixed tip is written into the child at index 4 of Huabei_obj; with fewer
                    // than five children GetChild throws, and without a Text there GetComponent
                    // returns null and .text throws.
                    Huabei_obj.transform.GetChild(4).GetComponent<Text>().text = " 温馨提示：为避免扫描失败，使用支付宝扫码之前，请关闭wifi用手机流量扫码支付";
                    QRcode_img.GetComponent<QRcode>().ShowQRCode(QrUrl);
                    break;
                case ChatType.YinLianKuaiJie:
                    Weixin_obj.SetActive(false);
                    Huabei_obj.SetActive(false);
                    Yinhangka_obj.SetActive(true);
                    Zhifubao_obj.SetActive(false);
                    QRcode_obj.SetActive(false);
                    ZhifubaoEr_obj.SetActive(false);
                    Xingyongka_obj.SetActive(false);
                    break;
                case ChatType.ZhiFuBaoZhangHu:
                    Weixin_obj.SetActive(false);
                    Huabei_obj.SetActive(false);
                    Yinhangka_obj.SetActive(false);
                    Zhifubao_obj.SetActive(true);
                    QRcode_obj.SetActive(false);
                    ZhifubaoEr_obj.SetActive(false);
                    Xingyongka_obj.SetActive(false);
                    break;
                case ChatType.ZhiFuBaoKuaiJieErWeiMa:
                    Weixin_obj.SetActive(false);
                    Huabei_obj.SetActive(false);
                    Yinhangka_obj.SetActive(false);
                    Zhifubao_obj.SetActive(false);
                    QRcode_obj.SetActive(true);
                    // ZhifubaoEr_obj and Xingyongka_obj are switched in every listed case.
                    // Only an unlisted type leaves them in whatever state an earlier call left them.
                    ZhifubaoEr_obj.SetActive(true);
                    Xingyongka_obj.SetActive(false);
                    QRcode_img.GetComponent<QRcode>().ShowQRCode(QrUrl);
                    break;
                case ChatType.XinYongKa:
                    Weixin_obj.SetActive(false);
                    Huabei_obj.SetActive(false);
                    Yinhangka_obj.SetActive(false);
                    Zhifubao_obj.SetActive(false);
                    QRcode_obj.SetActive(true);
                    ZhifubaoEr_obj.SetActive(false);
                    Xingyongka_obj.SetActive(true);
                    QRcode_img.GetComponent<QRcode>().ShowQRCode(QrUrl);
                    break;
                default:
                    break;
            }
        }

        public void OnScreenshot()
        {
            // The value is compared with exactly 0 as a float, so any nonzero interval, however
            // small, blocks the screenshot and shows the busy message.
            float time = CzChatMananger.Instance.GetintervalTime(CzChatMananger.Instance.ScreenshotTime);
            if (time == 0)
            {
                // The coroutine runs on this panel's MonoBehaviour, so Unity stops it if the
                // panel's GameObject is disabled or destroyed.
                StartCoroutine(WeiXinMananger.Instance.Screenshot());
            }
            else
            {
                UGUITool.ShowMessageLog("操作频繁");
            }
        }

        /// <summary>
        /// Behaves the same as OnX: both just call RemoveStaticPanel.
        /// </summary>
        public void  Onagent()
        {
            RemoveStaticPanel();
        }

        public void OnCopy(GameObject obj)
        {
            // obj is the clicked button; if its parent has no Text, GetComponent returns null and
            // reading .text throws.
            WeiXinMananger.Instance.CopyToPhone(obj.transform.parent.GetComponent<Text>().text, "复制成功");
        }

        public void OnX(GameObject obj)
        {
            RemoveStaticPanel();
        }
    }
}
