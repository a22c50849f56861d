/*
 * Shows a generated QR code on start, saves that texture to the device gallery when the button is
 * clicked, and loads a game-list JSON from streaming assets to parse and log it.
 */
using Assets.Scripts.Core.UI;
using QRCoder;
using Assets.Scripts.Module.GameH5;
using Assets.Scripts.Tools;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Module.Tool;

namespace test
{
    public class TestAndroid : MonoBehaviour
    {
        public RawImage qrCodeImg;
        public Button btnSave;

        private void Start()
        {
            qrCodeImg.texture = HelpUtils.CreateQRCode("https://www.google.com中文",200, QRCodeGenerator.ECCLevel.M);
            btnSave.onClick.AddListener(OnBtnSaveClick);

            AlwaySingle<HttpManager>.Instance.DownloadText(Application.streamingAssetsPath + "/gamelist.json", (text)=>
            {
                // The text is parsed with Newtonsoft, then written back out with LitJson only to
                // log the result.
                var thirdGanecategoryRoot = JsonConvert.DeserializeObject<ThirdGameCategoryRoot>(text);
                GameDebug.Log("===> " + JsonMapper.ToJson(thirdGanecategoryRoot));
            }, null);
        }

        private void OnBtnSaveClick()
        {
            // Casts the texture set in Start, and the callback logs the success flag and the saved
            // path.
            NativeGallery.SaveImageToGallery((Texture2D)qrCodeImg.texture, "qrcode", "test.png", (success,  path)=>
            {
                GameDebug.Log($"保存图片成功 {success} {path}");
            });
        }
    }

}
