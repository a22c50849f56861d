/*
 * Turns primary pointer presses into game click events. Each frame Update checks for a held left
 * mouse button or a newly begun first touch, and accepts at most one press per SpaceTime seconds.
 * It converts the mouse position into the Canvas's local space. If IsPointerOverGameObject finds
 * no event-system hit, the point is sent as "InputClickEvent"; otherwise only isOnUI is set. Init
 * must find the canvas before Update runs.
 */
using Assets.Scripts.Core.UI;
using foundation;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
namespace Assets.Scripts.Game.Fishing.Manager
{
    public class InputManager : GameSingle<InputManager>
    {
        /// <summary>
        /// 父节点
        /// </summary>
        protected Canvas canvas;

        /// <summary>
        /// 触摸的位置
        /// </summary>
        protected Vector2 Touchpos;

        /// <summary>
        /// 上次操作时间
        /// </summary>
        protected float LastTime;

        /// <summary>
        /// 操作间隔时间
        /// </summary>
        protected float SpaceTime;

        //上一次点击的鱼（用于追踪鱼）
        public Fish.View.FishView LastClickFishView;

        public bool isOnUI;

        protected override void Init()
        {
            SpaceTime = 0.15f;
            canvas = GameObject.Find("Canvas").transform.GetComponent<Canvas>();
        }
        protected override void OnReset()
        {
        }

       

        private void Update()
        {
            // GetMouseButton stays true while held, so holding re-dispatches every 0.15 s; a touch
            // counts only on its Began frame.
            if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                if (Time.time - LastTime < SpaceTime)
                {
                    return;
                }

                // Updated only for accepted presses, UI ones included: a press at 1.00 is taken,
                // 1.10 is dropped (0.10 < 0.15), and 1.16 is taken.
                LastTime = Time.time;

                Vector2 localPos;
                // Input.mousePosition is used for touches as well.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(),
                    Input.mousePosition, 
                    canvas.worldCamera, 
                    out localPos);

                //判断是不是点到UI物体上
                if (!IsPointerOverGameObject())
                {
                    simpleDispatch("InputClickEvent", localPos);
                    isOnUI = false;
                }
                else
                {
                    isOnUI = true;
                }
            }
        }

        public static bool IsPointerOverGameObject()
        {
            PointerEventData pointerEventData = new PointerEventData
                (UnityEngine.EventSystems.EventSystem.current);
            pointerEventData.pressPosition = Input.mousePosition;
            pointerEventData.position = Input.mousePosition;
            List<RaycastResult> list = new List<RaycastResult>();
            // A hit from any raycaster counts as UI; the results themselves are not inspected.
            EventSystem.current.RaycastAll(pointerEventData, list);
            return list.Count > 0;
        }

       

    }
}
