/*
 * A game singleton that gives fishing code the game root object, the main canvas, the screen size
 * and the four screen corners in the canvas's local coordinates. Root and canvas lookups fall back
 * to GameObject.Find by path whenever the backing field is null. Each corner is converted from
 * screen pixels on first read and cached, with Vector2.zero marking a corner that still needs
 * converting.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Fishing
{
    public class FishingTool : GameSingle<FishingTool>
    {

        //游戏节点
        protected GameObject GameRoot;

        //游戏画布
        protected Canvas myCanvas;

        //获得游戏节点
        public GameObject GetGameRoot
        {
            get
            {

                if (GameRoot != null)
                {
                    return GameRoot;
                }
                // This search runs on every read while GameRoot is null, and gives null if the
                // path does not exist.
                return GameObject.Find("Canvas/RootPanel/GameRoot");
            }
        }

        //获得游戏画布
        public Canvas MyCanvas
        {
            get
            {
                if (myCanvas != null)
                {
                    return myCanvas;
                }
                // If no object named Canvas exists, Find returns null and the GetComponent call
                // throws.
                return GameObject.Find("Canvas").GetComponent<Canvas>();
            }
        }

        //屏幕长度
        public float Width
        {
            get
            {
                return Screen.width;
            }
        }

        //屏幕高度
        public float Height
        {
            get
            {
                return Screen.height;
            }
        }

        #region 


        //四个坐标
        private Vector2 _leftTopVector2 = Vector2.zero;
        private Vector2 _leftDownVector2 = Vector2.zero;
        private Vector2 _rightTopVector2 = Vector2.zero;
        private Vector2 _rightDownVector2 = Vector2.zero;

        //获得左上角
        public Vector2 LeftTop
        {
            get
            {
                // A zero result doubles as "not yet computed", so a corner that really maps to the
                // canvas origin is recomputed on every read.
                if (_leftTopVector2 == Vector2.zero)
                {
                    Vector2 inScreenPoint = new Vector2(0, Height);

                    // Converts the screen point into the canvas RectTransform's local coordinates
                    // using the canvas camera; on a 1920x1080 screen this corner starts from pixel
                    // (0, 1080). The cache is never cleared here, so a later resolution change
                    // keeps the old value.
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.GetComponent<RectTransform>(), inScreenPoint, MyCanvas.worldCamera, out _leftTopVector2);
                }
                return _leftTopVector2;
            }
        }

        //游戏左下角坐标
        public Vector2 LeftDown
        {
            get
            {
                if (_leftDownVector2 == Vector2.zero)
                {
                    Vector2 inScreenPoint = new Vector2(0, 0);

                    RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.GetComponent<RectTransform>(), inScreenPoint, MyCanvas.worldCamera, out _leftDownVector2);
                }
                return _leftDownVector2;
            }
        }

        //游戏右上角坐标
        public Vector2 RightTop
        {
            get
            {
                if (_rightTopVector2 == Vector2.zero)
                {
                    Vector2 inScreenPoint = new Vector2(Width, Height);

                    RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.GetComponent<RectTransform>(), inScreenPoint, MyCanvas.worldCamera, out _rightTopVector2);
                }
                return _rightTopVector2;
            }
        }
        //游戏右下角坐标
        public Vector2 RightDown
        {
            get
            {
                if (_rightDownVector2 == Vector2.zero)
                {
                    // Uses 0 as the screen y, matching LeftDown.
                    Vector2 inScreenPoint = new Vector2(Width, 0);

                    RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.GetComponent<RectTransform>(), inScreenPoint, MyCanvas.worldCamera, out _rightDownVector2);
                }
                return _rightDownVector2;
            }
        }
        #endregion

        protected override void Init()
        {

        }


        protected override void OnReset()
        {
            
        }
    }
}
