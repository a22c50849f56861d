/*
 * On start, shows ImageAlpha and runs a coroutine that captures the screen, places the capture in
 * ImageBg, and then fades both images out.
 */
using System.Collections;
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallMaxPanel : NBasePanel
    {
        public Image ImageAlpha;
        public Image ImageBg;

        protected override void OnStart()
        {
            ImageAlpha.enabled = true;
            StartCoroutine(ScreenShot());
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;

        }

        protected override void OnRemove()
        {
            
        }

        IEnumerator ScreenShot()
        {
                int width = Screen.width;
                int height = Screen.height;
                // ReadPixels needs the finished frame in the buffer, so the capture waits until
                // rendering for this frame has completed.
                yield return new WaitForEndOfFrame();

                Texture2D textures = new Texture2D(width, height, TextureFormat.RGB24, false);//创建你需要的尺寸；
                textures.ReadPixels(new Rect(0, 0, width, height), 0, 0);
                textures.Apply();
                byte[] bytes = textures.EncodeToPNG(); ;//EncodeToPNG方法将图片转换成PNG格式，然后转换成字节串，保存到bytes里面；
                // A zero pivot anchors the sprite at its bottom-left corner.
                ImageBg.sprite = Sprite.Create(textures, new Rect(0, 0, textures.width, textures.height), Vector2.zero); ;
                ImageBg.enabled = true;
                // Passing ignoreTimeScale as true keeps the fades running even if Time.timeScale
                // is 0. ImageAlpha disappears over 3 seconds and the screenshot over 5.
                ImageAlpha.CrossFadeAlpha(0, 3, true);
                ImageBg.CrossFadeAlpha(0, 5, true);
            
        }
    }
}
