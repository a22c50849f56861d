/*
 * Fetches one user's avatar into one UI Image. It requests the avatar URL from the server, waits
 * for the matching reply event, downloads the image with WWW and caches the sprite in CCWebImage.
 * LoadImage sets the user id and Image that the reply handler and coroutine read later.
 * LoadSpriteByUrl downloads a given URL with no lookup and no caching.
 */
using System.Collections;
using Assets.Loader.Scripts.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tool
{
    public class CCWebImageLoader
    {
        private Image _HeadImage;
        private int _userID = 0;

        public void LoadImage(int UserID, Image image)
        {
            _userID = UserID;
            _HeadImage = image;
            // Listens even when no packet is sent, so a loader for an id that was already
            // requested still gets the reply.
            Assets.Scripts.Core.UI.AlwaySingle<Assets.Scripts.Core.foundation.EventManager>.Instance.AddVoEventListener<MSG_GP_GetWeiXinUrl>(SetImageByUrl);

            if (!CCWebImage.Instance.HeadImageIsDown(UserID))
            {
                MSG_GP_GetWeiXinUrl msg = new MSG_GP_GetWeiXinUrl();
                msg.UserID = UserID;
                Assets.Scripts.Core.UI.AlwaySingle<Assets.Scripts.Manager.NetWork.Manager.NetWorkManager>.Instance.SendPacket(msg);
            }
        }

        void SetImageByUrl(foundation.EventX x)
        {
            MSG_GP_GetWeiXinUrl rm = (MSG_GP_GetWeiXinUrl)x.mData;

            if (rm.UserID != _userID)
            {
                return;
            }

            //移除监听
            Core.UI.AlwaySingle<Core.foundation.EventManager>.Instance.RemoveVoEventListener<MSG_GP_GetWeiXinUrl>(SetImageByUrl);
            // A URL under two characters means no avatar: the id moves from the in-flight list to
            // UserNoHead.
            if (rm.HeadUrl.Length < 2)
            {
                CCWebImage.Instance.RemoveHeadDownTask(rm.UserID);
                CCWebImage.Instance.UserNoHead.Add(rm.UserID);
                return;
            }
            string url = rm.HeadUrl;

            // This class is not a MonoBehaviour, so the coroutine runs on the object from
            // UpdateService.GetLoaderUnity.
            UpdateService.GetLoaderUnity.StartCoroutine(LoadHeadImageByUserID(url, rm.UserID));
        }

        public void LoadSpriteByUrl(string urlStr, Image image)
        {
            if (urlStr.Length > 0)
            {
                UpdateService.GetLoaderUnity.StartCoroutine(LoadHeadImageByUrl(urlStr, image));
            }
        }

        //协程加载url为http的image
        public IEnumerator LoadHeadImageByUrl(string url, Image _image)
        {
            WWW www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

                if (_image != null)
                {
                    _image.sprite = sprite;
                }
            }
        }

        //协程加载url为http的image
        public IEnumerator LoadHeadImageByUserID(string url, int userId)
        {
            WWW www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // The sprite covers the whole texture with its pivot at the bottom-left corner
                // (Vector2.zero).
                Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

                if (_HeadImage != null)
                {
                    _HeadImage.sprite = sprite;
                }

                CCWebImage.Instance.AddHeadId(userId, sprite);
            }
            else
            {
                // On failure the in-flight mark is cleared so a later call can request the avatar
                // again.
                CCWebImage.Instance.RemoveHeadDownTask(userId);
            }
        }
    }
}
