/*
 * A hall panel that clears its mask's collider and color flags on init and measures frames per
 * second in Update, recomputing the rate every half second of real time.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Tool
{
    public class HallRightDownPanel : NBasePanel
    {

        public Text TextFps;
        private const float FUpdateInterval = 0.5F;

        private float _fLastInterval;
        private int _iFrames = 0;
        private float _fFps;

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            _fLastInterval = Time.realtimeSinceStartup;
            _iFrames = 0;
        }

        void Update()
        {
            ++_iFrames;

            // realtimeSinceStartup ignores Time.timeScale. For example, 30 frames counted over 0.5
            // seconds gives 60, after which the count and the interval start restart.
            if (Time.realtimeSinceStartup > _fLastInterval + FUpdateInterval)
            {
                _fFps = _iFrames / (Time.realtimeSinceStartup - _fLastInterval);
                _iFrames = 0;
                _fLastInterval = Time.realtimeSinceStartup;
            }

            if (LuaFramework.AppConst.GetExternalNetwork == false)
            {
                Extensions.setActive(TextFps.transform, false);
            }
            else
            {
                Extensions.setActive(TextFps.transform, false);
            }
        }
    }
}
