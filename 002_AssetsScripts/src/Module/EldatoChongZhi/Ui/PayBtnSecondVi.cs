/*
 * A payment-option button. InitData fills its icon, title and min–max range from a CzPayChild.
 * When btnJump is clicked, it passes the stored CzPaytype and CzPayChild to the callback given to
 * InitData. InitData may run before or after Start, because the click listener only reads the
 * stored fields when the click happens.
 */
using System;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class PayBtnSecondVi : MonoBehaviour
    {
        public Image icon;
        public Text title;
        public Text amount;
        public GameObject btnJump;

        private Action<CzPaytype, CzPayChild> _btnJumpAction;
        private CzPayChild _data;
        private CzPaytype _payType;

        private void Start()
        {
            btnJump.GetComponent<Button>().onClick.AddListener(OnBtnJumpClick);
        }

        public void InitData(Sprite spIcon, CzPaytype payType, CzPayChild child,
            Action<CzPaytype, CzPayChild> btnJumpAction)
        {
            icon.sprite = spIcon;
            title.text = child.title;
            // For example, min 10 and max 500 display as "10元 - 500元".
            amount.text = string.Format("{0}元 - {1}元", child.min, child.max);

            _btnJumpAction = btnJumpAction;
            _data = child;
            _payType = payType;
        }

        private void OnBtnJumpClick()
        {
            GameDebug.Log("OnBtnJumpClick...");
            // A click before InitData, or with a null callback, only writes the log line.
            if (_btnJumpAction != null)
                _btnJumpAction(_payType, _data);
        }
    }
}
