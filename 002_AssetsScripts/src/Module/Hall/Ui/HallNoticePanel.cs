/*
 * A notice panel with two poster images, a share button and a sliding drawer. OnStart loads the
 * posters, caches the X positions of MoveObj, LeftPos and RightPos, and wires both buttons.
 * ShowBtn tweens MoveObj out by the gap between RightPos and LeftPos, or back to its cached start.
 * A coroutine then shows or hides ShowObj and mirrors ShowBtn to match.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Share.Mananger;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallNoticePanel : NBasePanel
    {
        public BaseScrollView NoticeView;
        public Button ShareButton;
        public GameObject MoveObj;
        public GameObject ShowObj;
        public Button ShowBtn;
        public GameObject LeftPos;
        public GameObject RightPos;
        public Image Image1;
        public Image Image2;
        private float MoveObjPosX = 0;

        private float RightPosX = 0;
        private float LeftPosX = 0;
        public GameObject ShowBnt;
        /// <summary>
        /// Serves both as the tween duration and as the coroutine delay, so the state change lands
        /// when the slide ends.
        /// </summary>
        private float movetime = 0.5f;

        protected override void OnStart()
        {
            Image1.sprite = ResourceManager.LoadABSprite("Image/Hall/haibao1");
            Image2.sprite = ResourceManager.LoadABSprite("Image/Hall/haibao2");
            // The positions are world-space X values captured once. Every later slide is measured
            // from these cached values, not from MoveObj's current position.
            MoveObjPosX = MoveObj.transform.position.x;
            LeftPosX = LeftPos.transform.position.x;
            RightPosX = RightPos.transform.position.x;
            ShareButton.onClick.AddListener(ShareButtonClick);
            ShowBtn.onClick.AddListener(ShowBtnonClick);
        }

        void ShareButtonClick()
        {
            AlwaySingle<ShareMananger>.Instance.GoToShare();
        }

        void ShowBtnonClick()
        {
            // An active ShowObj means the drawer is open, so this tap slides it back to the cached
            // start.
            if (ShowObj.activeSelf)
            {
                MoveObj.transform.DOMove(new Vector3(MoveObjPosX, MoveObj.transform.position.y, MoveObj.transform.position.z), movetime);
                this.StartCoroutine(SetMoveObjActive(false, movetime));
            }
            else
            {
                // The target is offset by RightPosX - LeftPosX. For example, start 100, left 0 and
                // right 300 give a target of 400.
                MoveObj.transform.DOMove(new Vector3(MoveObjPosX+ RightPosX-LeftPosX, MoveObj.transform.position.y, MoveObj.transform.position.z), movetime);
                this.StartCoroutine(SetMoveObjActive(true, movetime));
            }
        }

        /// <summary>
        /// When opening, ShowObj is activated before the wait so its content is visible while it
        /// slides in. When closing, it is hidden only after the slide ends. ShowBtn's X scale is
        /// set to -1 while open and back to 1 once closed.
        /// </summary>
        IEnumerator SetMoveObjActive(bool isactive,float _time)
        {
            if (isactive)
            {
                ShowObj.SetActive(isactive);
            }
            yield return new WaitForSeconds(_time);
            if (!isactive)
            {
                ShowObj.SetActive(isactive);
                ShowBtn.transform.localScale=new Vector3(1,1,1);
            }
            else
            {
                ShowBtn.transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }
    }
}
