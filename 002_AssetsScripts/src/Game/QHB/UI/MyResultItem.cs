/*
 * Shows one entry of the player's own red-envelope result, whose data is an amount in thousandths.
 * Zero or less shows the empty state. Otherwise the amount is formatted, and a lucky face or a
 * closed face is shown, chosen by comparing it with the luck amount held by QHBGameController.
 * That face is then flipped away to reveal the open face.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QHB.UI
{
    public class MyResultItem : ViewItem
    {
        //自己的红包结算界面
        public Text Money;
        public GameObject NoState;
        public GameObject CloseState;
        public GameObject OpenState;
        public GameObject LuckyState;
        public GameObject MoveBg;
        public Image Index;

        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            //红包金额
            long money = (long)data;
            // Amounts at or below zero show only NoState and skip the flip animation entirely.
            if (money <= 0)
            {
                NoState.SetActive(true);
                return;
            }
            GameObject MoveOut;
            // An amount equal to the controller's luckmoney gets the lucky face and red text; for
            // example, 1500 shows as "1.50".
            if (GameSingle<Manager.QHBGameController>.Instance.MyResult.luckmoney == money)
            {
                Money.text = "<color=#FF0000FF>" + (money / 1000f).ToString("#0.00") + "</color>";
                MoveOut = LuckyState;
                LuckyState.SetActive(true);
            }
            else
            {
                // Other entries load a rank sprite whose file name ends in this item's
                // ViewItemIndex.
                Index.sprite = ResourceManager.LoadABSprite("Game/QHB/Image/ResultIndex" + ViewItemIndex);
                Money.text = (money / 1000f).ToString("#0.00");
                MoveOut = CloseState;
                CloseState.SetActive(true);
            }
            // Two-stage flip: the shown face turns 90 degrees in 0.5s until it is edge-on and is
            // hidden. The open face then starts at 90 degrees and turns back to 0, after which
            // MoveBg slides to local y 15.
            MoveOut.transform.DORotate(new Vector3(0, 90, 0), 0.5f).onComplete = () =>
            {
                MoveOut.SetActive(false);
                OpenState.SetActive(true);
                MoveBg.SetActive(true);
                OpenState.transform.localEulerAngles = new Vector3(0, 90, 0);
                OpenState.transform.DORotate(new Vector3(0, 0, 0), 0.5f).onComplete = () =>
                {
                    MoveBg.transform.DOLocalMoveY(15, 0.5f);
                };
            };
        }
    }
}
