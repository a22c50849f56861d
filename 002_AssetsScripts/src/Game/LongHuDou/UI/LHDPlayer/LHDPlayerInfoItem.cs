/*
 * Runs a pooled profile card that shows one player's avatar, frame, VIP badge, nickname, city and
 * gold. SetData fills the card and scales it in over 0.2 seconds. It also starts a 5-second timer,
 * which then asks the current game's player panel to remove its info cards. The panel is picked by
 * the id of the last selected game. OnDisable stops the timer when the card is hidden.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.Game.LongHuDou;
using Assets.Scripts.Game.PDK;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.SDModel;
namespace Assets.Scripts.Game.LongHuDou.UI.LHDPlayer
{
    public class LHDPlayerInfoItem : MonoBehaviour
    {
        public GameObject PlayerInfo;
        public Text Name;
        public Image Head;
        public Image HaedVIP;
        public Image VIP;
        public Text Level;
        public Text WeiZi;
        public Text Gold;
        /// <summary>
        /// Handle for the removal timer, kept so that OnDisable can stop it.
        /// </summary>
        private Coroutine _Coroutine;

        public void SetData(PlayerBase _data, int _pos, Transform _parent)
        {
            // Each SetData restarts the countdown, so a reused card gets a full five seconds.
            _Coroutine = StartCoroutine(ThisRemove());
            // The card is placed at the world position of the anchor it is given, not at the
            // clicked seat.
            PlayerInfo.transform.position = _parent.transform.position;
            PlayerBase _Base = _data;
            Name.text = _Base.nick_name;
            Head.sprite = ResourceManager.LoadABSprite(string.Format("Common/Lobby/Image/Person/icon_{0}", _Base.head_icon));
            HaedVIP.sprite = ResourceManager.LoadABSprite(string.Format("Common/Lobby/Image/Person/frame_{0}", _Base.head_frame));
            // Levels above 9 use the num_vip_9 sprite, and level 9 reaches the same sprite through
            // the format string.
            if (_Base.vip_level > 9)
            {
                VIP.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_9");
            }
            else
            {
                VIP.sprite = ResourceManager.LoadABSprite(string.Format("Common/Lobby/Image/Person/num_vip_{0}", _Base.vip_level));
            }
            WeiZi.text = _Base.city;
            // Gold is in thousandths, so 5000 shows as "5.00".
            Gold.text = (_Base.gold / 1000F).ToString("#0.00");
            // Starting from zero scale makes the 0.2-second DOScale a pop-in effect.
            PlayerInfo.transform.localScale = Vector3.zero;
            PlayerInfo.transform.DOScale(Vector3.one, 0.2f);
        }

        private void OnEnable()
        {
        }
        private void OnDisable()
        {
            // Stopping the timer here keeps a hidden pooled card from triggering a removal later.
            StopCoroutine(_Coroutine);
        }
        IEnumerator ThisRemove()
        {
            yield return new WaitForSeconds(5);
            // The game id picks which manager's panel removes the cards. Ids 13 and 15 share the
            // LHDPlayerManger list, and any other id does nothing.
            if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 2)
            {
                GameSingle<Assets.Scripts.Game.BRNN.Ui.GameUIManager>.Instance.playerPanel.RemovePlayerInfoList();
            }
            else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 13 || AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 15)
            {
                GameSingle<LHDPlayerManger>.Instance.RemovePlayerInfoItemList();
            }
            else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 17)
            {
                GameSingle<DDZManager>.Instance.playerPanel_.RemovePlayerInfoList();
            }
            else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 28)
            {
                GameSingle<Assets.Scripts.Game.PDK.GameUIManager>.Instance.playerPanel.RemovePlayerInfoList();
            }
            else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 23)
            {
                GameSingle<Assets.Scripts.Game.BJL.Manager.GameUIManager>.Instance.PlayerPanel_.RemovePlayerInfoList();
            }
        }
    }
}
