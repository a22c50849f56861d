/// <summary>
/// UGUI大小变化
/// </summary>
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// Plays a grow-and-fade effect on a UGUI object. Each play scales the transform from
    /// InitialSize to ScaleVector3 while any Image or Text on the object fades from opaque white to
    /// transparent, repeated Count times. Start chooses how plays are triggered: a single play that
    /// raises Completed and removes the component (IsOnce), one immediate play (IsPlayer), or a
    /// timer every RepeatingTime seconds. PlayBigShallow clears IsPlayer, so FixedUpdate replays
    /// only after other code sets it true again.
    /// </summary>
    public class UGUIBigShallow : MonoBehaviour
    {
        /// <summary>
        /// 放大倍数
        /// </summary>
        public float ScaleVector3 = 2.5f;

        /// <summary>
        /// 放大时间
        /// </summary>
        public float ScaleTimer = 0.75f;

        /// <summary>
        /// 是否一次
        /// </summary>
        public bool IsOnce = false;

        /// <summary>
        /// 是否放大后来回
        /// </summary>
        public bool IsPlayer = true;

        /// <summary>
        /// 是否渐变
        /// </summary>
        public bool IsAlpha = true;

        /// <summary>
        /// 初始缩放
        /// </summary>
        public float InitialSize = 0.5f;

        /// <summary>
        /// 总共播放次数
        /// </summary>
        public int Count = 3;
        /// <summary>
        /// 持续播放
        /// </summary>
        public int RepeatingTime = 3;

        Image _image;
        Text _text;
        public Action Completed;  // 不包括Stop时间的 播放完成事件

        public void Start()
        {
            // Either lookup may be null; PlayBigShallow skips the fade for whichever is missing
            // but still scales the transform.
            _image = transform.GetComponent<Image>();
            _text = transform.GetComponent<Text>();
            if (IsOnce)
            {
                PlayBigShallow();
                return;
            }
            if (IsPlayer)
                PlayBigShallow();
            else
                InvokeRepeating("PlayBigShallow", 0f, RepeatingTime);
        }

        public void PlayBigShallow()
        {
            if (_image != null)
            {
                // Reset to opaque white so each play starts visible, since the previous fade ended
                // at alpha 0.
                _image.color = Color.white;
                if (IsAlpha)
                    _image.DOColor(new Color(1f, 1f, 1f, 0), ScaleTimer).SetLoops(Count, LoopType.Restart);
            }
            if (_text != null)
            {
                _text.color = Color.white;
                if (IsAlpha)
                    _text.DOColor(new Color(1f, 1f, 1f, 0), ScaleTimer).SetLoops(Count, LoopType.Restart);
            }
            this.gameObject.transform.localScale = new Vector3(InitialSize, InitialSize, InitialSize);
            // With the defaults, scale goes from 0.5 to 2.5 over 0.75 s and restarts from 0.5 each
            // loop, so three loops take 2.25 s; the colour tweens share duration and count, so
            // fade and growth stay in step.
            var Tweener = this.gameObject.transform.DOScale(new Vector3(ScaleVector3, ScaleVector3, ScaleVector3), ScaleTimer).SetLoops(Count, LoopType.Restart);
            // Under DOTween's default auto-kill this also runs after the last loop, leaving an
            // object that has an Image at scale zero.
            Tweener.onKill += () =>
            {
                if (_image != null)
                    _image.transform.localScale = Vector3.zero;
            };
            IsPlayer = false;
            Tweener.onComplete += () =>
            {
                if (IsOnce == true)
                {
                    if (Completed != null)
                        Completed();
                    Destroy(this);
                }
            };
        }

        public void FixedUpdate()
        {
            if (IsPlayer && IsOnce == false)
            {
                PlayBigShallow();
            }
        }
    }
}
