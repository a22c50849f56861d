using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoYueHuan.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoYueHuan.Ui
{
    /// <summary>
    /// Sub-panel of YueHuanPanel that binds an account (bank card, alipay: with the holder's name)
    /// or a wallet address to a cash-out channel. On success the manager updates the channel and
    /// raises "ChaXunBd", which redraws YueHuanPanel.
    /// </summary>
    public class YueHuanBind : MonoBehaviour
    {
        public Text TextTitle;
        public InputField InputAccount;
        public InputField InputName;
        public GameObject BtnSure;
        public GameObject BtnX;

        private DxBdChannel _channel;

        private void Awake()
        {
            UGUIEventTriggerListener.Get(BtnSure).onClick += OnBtnSure;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        public void Show(DxBdChannel channel)
        {
            _channel = channel;
            TextTitle.text = "绑定" + channel.title;
            InputAccount.text = "";
            InputName.text = "";
            InputName.transform.parent.gameObject.SetActive(channel.name == ExchangeType.s_bank || channel.name == ExchangeType.s_alipay);
            gameObject.SetActive(true);
        }

        private void OnBtnSure(GameObject obj)
        {
            if (string.IsNullOrEmpty(InputAccount.text))
            {
                UGUITool.ShowSingleStaticMessage("账号不能为空");
                return;
            }
            AlwaySingle<YueHuanMananger>.Instance.SendPhpSetBd(_channel.name, InputAccount.text, InputName.text, suc =>
            {
                if (suc)
                {
                    gameObject.SetActive(false);
                }
            });
        }

        private void OnBtnX(GameObject obj)
        {
            gameObject.SetActive(false);
        }
    }
}
