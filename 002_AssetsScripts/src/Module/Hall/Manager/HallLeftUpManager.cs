/*
 * A singleton for the hall's upper-left area. It supplies the user's head sprite and opens the
 * user-info and Smrz modules. LoaderHead fetches a head image from AppConfig.IconImgUrl; on
 * success it caches the texture and dispatches "RefreshHead", and listeners can then call GetHead
 * for the new sprite. OnReset disposes any loader that was created.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using UnityEngine;

namespace Assets.Scripts.Module.Hall.Manager
{
    public class HallLeftUpManager : AlwaySingle<HallLeftUpManager>
    {
        /// <summary>
        /// 头像获取
        /// </summary>
        private LoaderWWW _loaderHead;
        /// <summary>
        /// Stays null until a download completes; while null, GetHead returns the shared fallback
        /// sprite.
        /// </summary>
        private Texture2D _headTexture;

        public Sprite GetHead()
        {
            if (_headTexture != null)
                return Sprite.Create(_headTexture, new Rect(0, 0, _headTexture.width, _headTexture.height), Vector2.zero);
            return ResourceManager.LoadABSprite("Common/Normal");
        }

        public void JumpToInformation()
        {
            ModuleControl.Instance.JumpModule(HallModuleType.UserInfo);
        }

        public void JumpToSmrz()
        {
            ModuleControl.Instance.JumpModule(HallModuleType.Smrz);
        }

        public override void Restart()
        {
            base.Restart();
        }

        
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
            // The null check covers a reset that happens before any head download has started.
            if (_loaderHead != null)
            {
                _loaderHead.Dispose();
            }
        }
        
        private void LoaderHead()
        {
            _loaderHead = new LoaderWWW();
            var headUrl = AppConfig.IconImgUrl;
            // A URL shorter than five characters is treated as absent. The loader object is still
            // created, so OnReset will dispose it.
            if (headUrl.Length < 5)
                return;
            _loaderHead.LoadAsync(headUrl);
            _loaderHead.OnCompleted += LoaderHeadOnOnCompleted;
            _loaderHead.OnError += LoaderHeadOnOnError;
        }

        private void LoaderHeadOnOnCompleted()
        {
            // The texture is cached before the dispatch, so listeners that call GetHead during
            // "RefreshHead" get the downloaded image.
            _headTexture = _loaderHead.Www.texture;
            simpleDispatch("RefreshHead", null);
            _loaderHead.OnCompleted -= LoaderHeadOnOnCompleted;
        }

        private void LoaderHeadOnOnError(LoaderErrorArgs loaderErrorArgs)
        {
            _loaderHead.OnError -= LoaderHeadOnOnError;
        }

        /// <summary>
        /// Broadcasts "RefreshSmrz" with the flag as its payload; the manager does not store the
        /// value.
        /// </summary>
        public void setSmrzIcon(bool istrue)
        {
            simpleDispatch("RefreshSmrz", istrue);
        }
    }
}
