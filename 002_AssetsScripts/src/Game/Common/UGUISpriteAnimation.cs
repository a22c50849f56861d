using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// Frame-by-frame animation of the Image on the same object: shows SpriteFrames in turn at FPS
    /// while IsPlaying. A pass that does not loop stops on its last frame and calls
    /// PlayCompleteAction.
    /// </summary>
    public class UGUISpriteAnimation : MonoBehaviour
    {
        public Sprite[] SpriteFrames;
        public float FPS = 5f;
        public bool Loop;
        public bool IsPlaying = true;
        public Action PlayCompleteAction;

        private Image _image;
        private int _frame;
        private float _elapsed;

        public void Play()
        {
            IsPlaying = true;
        }

        /// <summary>Stops and goes back to the first frame.</summary>
        public void Stop()
        {
            IsPlaying = false;
            SetFrame(0);
        }

        /// <summary>Starts again from the first frame.</summary>
        public void Rewind()
        {
            SetFrame(0);
            IsPlaying = true;
        }

        private void SetFrame(int frame)
        {
            _frame = frame;
            _elapsed = 0f;
            if (SpriteFrames == null || SpriteFrames.Length == 0)
                return;
            if (_image == null)
                _image = GetComponent<Image>();
            if (_image != null)
                _image.sprite = SpriteFrames[_frame];
        }

        private void Update()
        {
            if (!IsPlaying || SpriteFrames == null || SpriteFrames.Length == 0 || FPS <= 0f)
                return;
            _elapsed += Time.deltaTime;
            if (_elapsed < 1f / FPS)
                return;
            if (_frame + 1 < SpriteFrames.Length)
            {
                SetFrame(_frame + 1);
            }
            else if (Loop)
            {
                SetFrame(0);
            }
            else
            {
                IsPlaying = false;
                if (PlayCompleteAction != null)
                    PlayCompleteAction();
            }
        }
    }
}
