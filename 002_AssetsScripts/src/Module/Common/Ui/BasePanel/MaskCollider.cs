/*
 * Full-screen mask behind a panel. Awake fetches its Image, hooks a click listener that plays no
 * sound, and applies the defaults: it blocks raycasts, is tinted 60% black and is not removable.
 * If IsRemove is true, a click closes the panel that was bound with SetInit.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.BasePanel
{
    public class MaskCollider : MonoBehaviour
    {
        public bool IsRemove;

        private Image _imageCollider;
        private NBasePanel _basePanel;

        public bool IsCollider
        {
            set
            {
                // Toggles raycastTarget, so clicks stop at the mask when true and pass through it
                // when false.
                _imageCollider.raycastTarget = value;
            }
        }

        public bool IsColor
        {
            set
            {
                // False sets alpha to 0, which makes the mask invisible but still able to block
                // clicks while IsCollider is true.
                _imageCollider.color = value ? new Color(0, 0, 0, 0.6f) : new Color(0, 0, 0, 0);
            }
        }

        public void SetColor(Color imgColor)
        {
            _imageCollider.color = imgColor;
        }

        public void SetInit(NBasePanel panel)
        {
            _basePanel = panel;
        }

        private void Awake()
        {
            _imageCollider = GetComponent<Image>();
            UGUIEventTriggerListener.Get(gameObject).onNotAudioClick += OnClick;
            Init();
        }


        private void Init()
        {
            IsRemove = false;
            IsCollider = true;
            IsColor = true;
        }

        private void OnClick(GameObject go)
        {
            // SetInit must have bound a panel before IsRemove is set, or this call has no panel to
            // remove.
            if (IsRemove)
            {
                _basePanel.RemoveStaticPanel();
            }
        }
    }
}
