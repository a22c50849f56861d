/*
 * A floating message that waits two seconds after OnInit, then fades its background and text over
 * 1.5 s while sliding up to local Y 350 over 2 s, and calls the callback given to InitMessageLog
 * when the slide ends. OffectOnceY pushes the parent container up by a growing step each time it
 * is called, keeping earlier messages clear of the newest one. IsMoveing and _offectYNumber carry
 * state between these calls.
 */
using Assets.Scripts.Core.UI;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tween
{
    public class MessageLog : NBasePanel
    {
        public Image Bg;
        public Text TextString;
        public bool IsMoveing
        {
            get; private set;
        }
        public bool IsVectorZero => transform.localPosition == Vector3.zero;

        RectTransform _rectTransform;
        RectTransform _parentTransform;
        DG.Tweening.Tweener _tweener;
        //2秒开始移动
        const float InvokeTimer = 2f;
        //height
        const float OffectYDistance = 40f;
        int _offectYNumber = 0;
        Action _completed;
        public void InitMessageLog(string text, Action completed)
        {
            TextString.text = text;
            _completed = completed;

        }
        public void InvokeLocalMoveY()
        {
            if (!IsMoveing)
            {
                //先打断防止创建复用消息时走老方法
                CancelInvoke();
                // LocalMoveY is invoked by its name as a string, so renaming that method silently
                // stops the message from ever moving.
                Invoke("LocalMoveY", InvokeTimer);
            }
        }
        /// <summary>
        /// 添加新Log时防止说话站在一起
        /// </summary>
        public void OffectOnceY()
        {
            // The counter makes the target absolute and cumulative: the third call moves the
            // parent to 3 × 40 = 120, not 40 above where it was.
            _offectYNumber++;
            float offectY = _offectYNumber * OffectYDistance;
            if (_parentTransform == null)
            {
                // Fetched here as well as in OnStart so a call made before OnStart still finds the
                // parent.
                _parentTransform = transform.parent.GetComponent<RectTransform>();
            }
            _parentTransform.DOLocalMoveY(offectY, 0.2f).SetEase(Ease.Linear);

        }
        protected override void OnStart()
        {
            _rectTransform = GetComponent<RectTransform>();
            _parentTransform = transform.parent.GetComponent<RectTransform>();
        }
        protected override void OnInit()
        {
            InvokeLocalMoveY();
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsRemove = false;
            BaseNMaskCollider.IsColor = false;
            DontDestroyOnLoad(gameObject);
        }
        protected override void OnRemove()
        {

        }
        protected void LocalMoveY()
        {
            Bg.CrossFadeAlpha(0, 1.5f, true);
            TextString.CrossFadeAlpha(0, 1.5f, true);
            // Nothing in this class clears this flag, so once set, later InvokeLocalMoveY calls
            // schedule nothing.
            IsMoveing = true;
            // The fade passes true to ignore time scale and lasts 1.5 s, so the message is
            // invisible before this 2 s slide finishes.
            _tweener = _rectTransform.DOLocalMoveY(350, 2f);
            _tweener.SetEase(Ease.Linear);
            _tweener.onComplete = delegate
            {
                if (_completed != null)
                {
                    _completed();
                }
            };
        }
    }
}
