using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// Draws the QR code of a url into the RawImage on the same object.
    /// </summary>
    public class QRcode : MonoBehaviour
    {
        public void ShowQRCode(string url)
        {
            var rawImage = GetComponent<RawImage>();
            rawImage.texture = HelpUtils.CreateQRCode(url, (int)rawImage.rectTransform.rect.width);
        }
    }
}
