/*
 * Shows one wheel slot: its title and an image from the award URL. If the manager's cache holds a
 * sprite under this title, that sprite is used. Otherwise LoaderWWW, created in Awake and disposed
 * in OnDestroy, downloads the image. The completion handler turns the texture into a sprite and
 * stores it back in that cache.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Share.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Share.Ui.ZhuanPan
{
    public class ZhuanPanItem : MonoBehaviour
    {
        public Text TextName;

        public Image ImageBg;

        private LoaderWWW _headLoadr;

        public void InitZhuanPanItem(string tName, string headUrl)
        {
            TextName.text = tName;

            // The cache key is the title, so awards with the same title share one sprite.
            var sp = ZhuanPanMananger.Instance.GetBaBaZhuanPanDeHuanCun(tName);
            if (sp == null)
            {
                _headLoadr.LoadAsync(headUrl);
                _headLoadr.OnCompleted += HeadLoadrOnOnCompleted;
                _headLoadr.OnError += HeadLoadrOnOnError;
            }
            else
            {
                ImageBg.sprite = sp;
                ImageBg.SetNativeSize();
                ImageBg.enabled = true;
            }
        }

        /// <summary>
        /// 加载器初始化
        /// </summary>
        private void Awake()
        {
            _headLoadr = new LoaderWWW();
        }

        private void OnDestroy()
        {
            if (_headLoadr != null)
            {
                _headLoadr.Dispose();
            }
        }

        /// <summary>
        /// 图片加载完成
        /// </summary>
        private void HeadLoadrOnOnCompleted()
        {
            // A finished load without a texture shows a message naming this GameObject and leaves
            // the image unchanged.
            if (_headLoadr.Www.texture == null)
            {
                UGUITool.ShowSingleStaticMessage("后台配置图片失效：" + name);
                return;
            }
            // The sprite covers the whole texture, with its pivot at the bottom-left corner.
            Sprite sprite = Sprite.Create(_headLoadr.Www.texture, new Rect(0, 0, _headLoadr.Www.texture.width, _headLoadr.Www.texture.height), Vector2.zero);
            ImageBg.sprite = sprite;
            // Sizes the Image to the sprite's pixel size before showing it.
            ImageBg.SetNativeSize();
            ImageBg.enabled = true;


            ZhuanPanMananger.Instance.SetBaBaZhuanPanDeHuanCun(TextName.text,ImageBg.sprite);
        }

        /// <summary>
        /// 图片加载失败
        /// </summary>
        private void HeadLoadrOnOnError(LoaderErrorArgs loaderErrorArgs)
        {
            UGUITool.ShowSingleStaticMessage("资源图片获取失败请检查后台配置：" + name);
        }
    }
}
