/*
 * Shows one player's avatar, frame, nickname and coin balance and, when the frame is clicked,
 * opens a pooled player-info item in the shared player panel. Start looks up that panel and hooks
 * the click; UpdateData supplies the player and index the click handler needs.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Core.UI;
using UnityEngine;
using Assets.Scripts.Tools;
using Assets.Scripts.Module.EldatoHall.Mananger;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class BJLplayeritem : MonoBehaviour
    {
        public Image headImg;
        public Text name;
        public Text coin;
        public Image head_frame;
        private int m_index; //下注区域
        private PlayerBase m_PlayerBase;
        private GameObject m_PlayerMinInfiPanel;
        public Transform m_PlayerMinInfiParent;
        public GameObject MoveObj;
        public long id;
        /// <summary>
        /// Gold arrives scaled by 1000 and is shown divided by this rate with two decimals, e.g.
        /// 123456 as 123.46.
        /// </summary>
        private float rate = 1000f;

        private void Start()
        {
            m_PlayerMinInfiPanel = GameSingle<GameUIManager>.Instance.PlayerPanel_.m_PlayerMinInfiPanel;
            UGUIEventTriggerListener.Get(head_frame.gameObject).onClick += headImg_onClick;
        }

        private void headImg_onClick(GameObject obj)
        {
            GameDebug.LogGame("点击");
            var index = m_index;

            // Clicks do nothing until UpdateData has set a player and a non-zero index and a
            // parent is assigned.
            if (m_PlayerBase != null && index != 0 && m_PlayerMinInfiParent != null)
            {
                var poolObj = GameSingle<GamePoolManager>.Instance.GetPool(
                    "Common/Lobby/Prefab/PlayerInfoItem", Vector3.zero, m_PlayerMinInfiPanel.transform);
                // For the game with id 23 the info item is turned 90 degrees about Z.
                if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 23)
                {
                    poolObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
                
                poolObj.GetComponent<LHDPlayerInfoItem>().SetData(m_PlayerBase, index, m_PlayerMinInfiParent);
                NuiTool.RefreshRectTransFrom(poolObj, m_PlayerMinInfiPanel.gameObject);
                GameSingle<GameUIManager>.Instance.PlayerPanel_.AddPlayerInfoObj(poolObj);
            }
        }

        /// <summary>
        /// Maps 2..7 to 1, 2, 5, 3, 4, 6; every other input gives 0.
        /// </summary>
        private int GetPos(int _pos)
        {
            if (_pos > 1 && _pos < 8)
            {
                if (_pos == 2)
                {
                    return 1;
                }
                else if (_pos == 3)
                {
                    return 2;
                }
                else if (_pos == 4)
                {
                    return 5;
                }
                else if (_pos == 5)
                {
                    return 3;
                }
                else if (_pos == 6)
                {
                    return 4;
                }
                else if (_pos == 7)
                {
                    return 6;
                }
                else
                {
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// value is stored as the index the click handler passes on; coin is optional here and left
        /// untouched when absent.
        /// </summary>
        public void UpdateData(PlayerBase userInfo, int value)
        {
            m_index = value;
            m_PlayerBase = userInfo;
            name.text = userInfo.nick_name;
            if (coin != null)
                coin.text = (userInfo.gold / rate).ToString("#0.00");
            head_frame.sprite =
                ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + userInfo.head_frame);
            headImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + userInfo.head_icon);
            id = userInfo.roleId;
        }

        /// <summary>
        /// Adds value, in displayed units rather than scaled gold, to the number already in
        /// coin.text, so that text must still hold a number written by UpdateData or an earlier
        /// call.
        /// </summary>
        public void UpdateGold(float value)
        {
            coin.text = (float.Parse(coin.text) + value).ToString("#0.00");
        }
    }
}
