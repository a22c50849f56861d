/*
 * Test panel for picking a server and a device id. The dropdown choice and the typed user name are
 * saved in PlayerPrefs and restored in Start. The connect button opens the center socket to the
 * chosen host, and the login button sets the device id and IDFA.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tool
{
    public class IPSet : MonoBehaviour
    {
        public Text ipText;
        public Text hostText;
        public Button clientButton;
        public Text userNameText;
        public Text passworkText;
        public Button loginButton;

        public Dropdown DropdownIp;

        void Awake()
        {
            clientButton.onClick.AddListener(changeIpAndConnenct);
            loginButton.onClick.AddListener(AccountLogin);

            DropdownIp.onValueChanged.AddListener(changeIp);
        }


        void Start()
        {
            userNameText.GetComponentInParent<InputField>().text = PlayerPrefs.GetString("test_user_dvice", "123456");
            // Setting a different value fires onValueChanged, registered in Awake, which writes
            // the index back to PlayerPrefs.
            DropdownIp.value = PlayerPrefs.GetInt("test_ip_id", 0);

            AppConfig.device = userNameText.text;
        }


        void changeIp(int id)
        {
            PlayerPrefs.SetInt("test_ip_id", id);
        }


        void changeIpAndConnenct()
        {
            Debug.Log("dengluanniu");
            if (!string.IsNullOrEmpty(DropdownIp.itemText.text))
            {
                Debug.LogWarning("----更改网络连接----");

                // Keeps the caption text before the first '|', so a caption of the form host|label
                // connects to host.
                AppConfig.ServerUrl = DropdownIp.captionText.text.Split('|')[0];

                NetWorkManager.Instance.StartNetwork(AppConfig.ServerUrl,
                    AppConfig.PortInit, SocketType.Center);
            }
        }

        void AccountLogin()
        {
            if (!string.IsNullOrEmpty(userNameText.text) && !string.IsNullOrEmpty(passworkText.text))
            {
                AppConfig.device = userNameText.text;
                AppConfig.IDFA = userNameText.text;


                // Start reads this key, so the next launch restores this id.
                PlayerPrefs.SetString("test_user_dvice", AppConfig.device);


                UGUITool.ShowMessageLog("设备号更改成功");
            }
        }
    }
}
