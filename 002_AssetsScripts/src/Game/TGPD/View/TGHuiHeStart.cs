/*
 * Switches between three button layouts based on a number. Start shows the layout for 0. After
 * that, each "SetZiDongHuiHeNumber" event from TGLogicMananger passes its number to
 * SetHuiHeNumber. Awake subscribes and OnDestroy removes the same handler.
 */
using UnityEngine;
using UnityEngine.UI;
using foundation;
using Assets.Loader.Scripts;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Loader.Scripts.UI;

namespace Assets.Scripts.Game.TGPD.View
{
    public class TGHuiHeStart : MonoBehaviour
    {
        public GameObject BtnStart;
        public GameObject BtnWuXian;
        public GameObject BtnZiDong;
        public Text TextNumber;

        private void Awake()
        {
            // Subscribing in Awake means events raised before Start are already received.
            GameSingle<TGLogicMananger>.Instance.addEventListener("SetZiDongHuiHeNumber", SetZiDongHuiHeNumber, 0);
        }

        // Use this for initialization
        private void Start()
        {
            SetHuiHeNumber(0);
        }

        private void OnDestroy()
        {
            GameSingle<TGLogicMananger>.Instance.removeEventListener("SetZiDongHuiHeNumber", SetZiDongHuiHeNumber);
        }

        private void SetZiDongHuiHeNumber(EventX obj)
        {
            // The payload is unboxed as an int, so any other payload type throws an
            // InvalidCastException.
            var number = (int)obj.mData;
            SetHuiHeNumber(number);
        }

        public void SetHuiHeNumber(int number)
        {
            // 0 shows only BtnStart, -1 shows BtnWuXian and BtnZiDong with no text, and every
            // other value shows BtnZiDong with the number. For example, 50 shows "50", and a
            // negative such as -5 also lands in the last branch and shows "-5".
            if (number == 0)
            {
                BtnStart.SetActive(true);
                BtnWuXian.SetActive(false);
                BtnZiDong.SetActive(false);
                TextNumber.text = "";
            }
            else if (number == -1)
            {
                BtnStart.SetActive(false);
                BtnWuXian.SetActive(true);
                BtnZiDong.SetActive(true);
                TextNumber.text = "";
            }
            else
            {
                BtnStart.SetActive(false);
                BtnWuXian.SetActive(false);
                BtnZiDong.SetActive(true);
                TextNumber.text = number.ToString();
            }
        }
    }
}
