/*
 * Shows one player's seat: name, gold, head icon and frame, offline and auto markers, and a turn
 * countdown ring. UpdateData fills the widgets from a PlayerBase and keeps it, so a click on the
 * head can open the info popup through the player panel. StartCountDown runs a chain of one-second
 * DOTween steps. Each step picks one of three frames by the time left, moves a marker along
 * posList and drains a fill image, and the move tween's completion starts the next step.
 * StopCountDown kills that chain and hides every frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class PlayerItem : MonoBehaviour
    {
        /// <summary>
        /// 玩家的名称
        /// </summary>
        public Text Name;
        /// <summary>
        /// 玩家的积分
        /// </summary>
        public Text Gold;

        public Image headimg;

        public Image headframe;

        public GameObject[] frameList;

        public Image[] timeImgList;

        public Transform[] liziList;

        public GameObject offline;

        public GameObject auto;

        /// <summary>
        /// 玩家位置
        /// </summary>
        public int playerPos;

        private int tuoguang;

        private PlayerBase m_userInfo;

        /// <summary>
        /// The click handler is hooked only when the head image carries a Button; without one,
        /// clicking the head does nothing.
        /// </summary>
        void Start()
        {
            if (headimg.GetComponent<Button>())
            {
                headimg.GetComponent<Button>().onClick.AddListener(Onheadimg);
            }
        }

        //显示玩家信息
        void Onheadimg()
        {
            if(m_userInfo != null)
            {
                GameManager.Instance.playerPanel.ShowPlayerInfo(m_userInfo);
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        private Tweener countDownTweener;

        private bool isTweening;

        /// <summary>
        /// A running chain is stopped first, so two OnComplete chains never drive the same frames
        /// at once.
        /// </summary>
        public void StartCountDown(int countTime)
        {
            if (isTweening)
            {
                StopCountDown();
            }

            CountDown(countTime);
        }

        /// <summary>
        /// Nine points on a 50-unit square, running clockwise from the top and back to it.
        /// CountDown indexes them with 8 - countTime, so countTime must be from 0 to 8.
        /// </summary>
        private readonly Vector3[] posList = {
        new Vector3(0, 50),
        new Vector3(50, 50),
        new Vector3(50, 0),
        new Vector3(50, -50),
        new Vector3(0, -50),
        new Vector3(-50, -50),
        new Vector3(-50, 0),
        new Vector3(-50, 50),
        new Vector3(0, 50)
        };
        
        void CountDown(int countTime)
        {
            isTweening = true;
            GameManager.Instance.deskPanel.CountDown(countTime);

            var index = 0;
            // Frame choice: 8 to 6 seconds use frame 0, 5 to 3 use frame 1, and 2 and 1 use frame
            // 2. At 0 the chain ends and only frame 2, the last one shown, needs hiding.
            if (countTime > 5)
            {
                index = 0;
            }
            else if (countTime > 2)
            {
                index = 1;
            }
            else if (countTime > 0)
            {
                index = 2;
            }
            else
            {
                isTweening = false;
                this.frameList[2].SetActive(false);
                return;
            }

            for (var i = 0; i < this.frameList.Length; i++)
            {
                this.frameList[i].SetActive(i == index);
            }

            // Trace with countTime 8: the marker starts at posList[0] and the fill at 8/8. Both
            // then tween over one second to posList[1] and 7/8, and the next call starts from
            // exactly those values, so the motion stays continuous.
            this.liziList[index].localPosition = posList[8 - countTime];

            this.timeImgList[index].fillAmount = countTime * 1.0f / 8;

            countTime--;
            
            countDownTweener = this.liziList[index].DOLocalMove(posList[8 - countTime], 1).SetEase(Ease.Linear);
            this.timeImgList[index].DOFillAmount(countTime * 1.0f / 8, 1).SetEase(Ease.Linear);
            // Only the move tween is stored. Its completion recurses with the decremented count,
            // and Kill in StopCountDown ends the chain because Kill does not fire OnComplete.
            countDownTweener.OnComplete(() =>
            {
                CountDown(countTime);
            });

        }

        public void StopCountDown()
        {
            isTweening = false;
            if(countDownTweener != null)
            {
                countDownTweener.Kill();
            }

            for (var i = 0; i < this.frameList.Length; i++)
            {
                this.frameList[i].SetActive(false);
            }
        }

        /// <summary>
        /// 玩家客户端掉线，就是显示客户端断线信息
        /// </summary>
        public void OffLine(bool value)
        {
            offline.SetActive(value);
        }

        public void SetAutoCard(bool value)
        {
            auto.SetActive(value);
        }
        
        /// <summary>
        /// 更新玩家数据
        /// </summary>
        /// <param name="userInfo"></param>
        public void UpdateData(PlayerBase userInfo)
        {
            // A null player leaves the previous data and visibility untouched.
            if (userInfo == null)
            {
                return;
            }
            this.m_userInfo = userInfo;

            this.gameObject.SetActive(true);
            Name.text = userInfo.nick_name;
            // Gold is stored in thousandths: 1500 shows as 1.50 and 500 as 0.50.
            Gold.text = (userInfo.gold/1000.0f).ToString("#0.00");
            headframe.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_"+ userInfo.head_frame.ToString());
            headimg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + userInfo.head_icon.ToString());
        }

        public void UpdateGold(int gold)
        {
            Gold.text = (gold / 1000.0f).ToString("#0.00");
        }
    }
}
