/*
 * Keeps user avatar sprites in memory and picks, for each request, a cached sprite, a default
 * sprite or a network fetch. One lazily created instance holds the shared state: sprites by user
 * id, ids with a fetch in flight, and ids known to have no avatar. CCWebImageLoader updates this
 * state as its requests finish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tool
{
    public class CCWebImage
    {
        public static CCWebImage _instance;

        public static CCWebImage Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CCWebImage();
                }
                return _instance;
            }
        }

        public Dictionary<int, Sprite> userHeadImage = new Dictionary<int, Sprite>();
        public List<int> userHeadImageIsDown = new List<int>();

        public List<int> UserNoHead = new List<int>();

        /// <summary>
        /// Scans the keys; null means no cached sprite for the id.
        /// </summary>
        public Sprite HaveId(int UserId)
        {
            foreach (int var in userHeadImage.Keys)
            {
                if (UserId == var)
                {
                    return userHeadImage[var];
                }
            }

            return null;
        }


        public void AddHeadId(int UserId, Sprite data)
        {
            // A repeat call for an already cached id is ignored, so it does not reach
            // Dictionary.Add with a duplicate key.
            if (HaveId(UserId) == null)
            {
                if (HeadImageIsDown(UserId))
                {
                    RemoveHeadDownTask(UserId);
                }

                userHeadImage.Add(UserId, data);
            }
        }

        /// <summary>
        /// Checks and marks in one step: an unlisted id is added and false is returned, so the
        /// first caller for an id gets false and sends the request, and later callers get true.
        /// </summary>
        public bool HeadImageIsDown(int UserId)
        {
            foreach (int var in userHeadImageIsDown)
            {
                if (UserId == var)
                {
                    return true;
                }
            }

            userHeadImageIsDown.Add(UserId);

            return false;
        }

        public bool HeadImageIsNO(int UserId)
        {
            foreach (int var in UserNoHead)
            {
                if (UserId == var)
                {
                    return true;
                }
            }

            return false;
        }

        public void RemoveHeadDownTask(int UserId)
        {
            if (HeadImageIsDown(UserId))
            {

                userHeadImageIsDown.Remove(UserId);
            }
        }


        public void LoadSpriteByUserId(int userID, Image image)
        {
            if (HaveId(userID) != null)
            {
                image.sprite = HaveId(userID);
                return;
            }

            // Ids whose server reply had no URL get the bundled default sprite without another
            // request.
            if (HeadImageIsNO(userID))
            {
                image.sprite = ResourceManager.LoadABSprite("Common/Normal");
                return;
            }

            ResourceManager.AddDebugTxt("无本地缓存" + userID);
            // A new loader is created for each miss, since each loader holds one target Image.
            CCWebImageLoader a = new CCWebImageLoader();
            a.LoadImage(userID, image);
        }
        public void LoadSpriteByUrl(string urlStr, Image image)
        {
            CCWebImageLoader a = new CCWebImageLoader();
            a.LoadSpriteByUrl(urlStr, image);
        }
    }
}
