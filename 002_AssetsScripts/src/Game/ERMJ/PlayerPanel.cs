/*
 * Maps the two seats of a table to two PlayerItem widgets. Index 0 is always the local player and
 * index 1 the opponent, whatever seat number each holds. Data keyed by seat or by role id is sent
 * to the right widget by comparing it with GameManager.myId and GameManager.mySeat, which must be
 * set before these calls.
 */
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{

    public class PlayerPanel : Core.UI.NBasePanel
    {
        /// <summary>
        /// 0,我自己，右边这个。1，另外一个玩家，左边的
        /// </summary>
        public PlayerItem[] players;

        public PlayerItemInfo playerInfo;

        /// <summary>
        /// Seconds given to each turn countdown. PlayerItem.CountDown handles at most 8 steps
        /// because of its posList.
        /// </summary>
        private int thinkTime = 8;

        protected override void OnInit()
        {
            // The panel's mask neither blocks input nor tints the screen.
            if (BaseNMaskCollider)
            {
                BaseNMaskCollider.IsCollider = false;
                BaseNMaskCollider.IsColor = false;
            }
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {

        }

        public void ShowPlayerInfo(PlayerBase player)
        {
            playerInfo.gameObject.SetActive(true);
            playerInfo.InjectData(player);
        }

        public void SetPlayers(PlayerBase[] infos)
        {
            foreach (PlayerBase player in infos)
            {
                //是自己
                if (player.roleId == GameManager.myId)
                {
                    players[0].playerPos = GameManager.mySeat;
                    players[0].UpdateData(player);

                    // The local auto-play state goes to the game state view rather than to
                    // players[0]'s own auto marker.
                    GameManager.Instance.gamePanel.gameState.SetAutoCard(player.tuoGuan == 1);            
                }
                //不是自己
                else
                {
                    // Seats are 1 and 2, so the opponent gets the other one; this matches 3 -
                    // mySeat in PlayerComeIn.
                    players[1].playerPos = GameManager.mySeat == 1 ? 2 : 1;
                    players[1].UpdateData(player);
                    players[1].SetAutoCard(player.tuoGuan == 1);
                }
            }
        }

        /// <summary>
        /// Expects two pairs of seat key and gold. If the first pair is not my seat, the second
        /// pair is taken as mine.
        /// </summary>
        public void SetPlayerGold(PBPairInt[] data)
        {
            //0,我自己，右边这个。1，另外一个玩家，左边的
            if(data[0].key == GameManager.mySeat)
            {
                players[0].UpdateGold(data[0].value);
                players[1].UpdateGold(data[1].value);
            }
            else {
                players[0].UpdateGold(data[1].value);
                players[1].UpdateGold(data[0].value);
            }
        }

        public void PlayerComeIn(PlayerBase info)
        {
            players[1].playerPos = 3 - GameManager.mySeat;
            players[1].UpdateData(info);
        }
   
        public void PlayerExit()
        {
            if (players!=null && players.Length>1 && players[1].gameObject)
            {
                players[1].gameObject.SetActive(false);
            }
        }

        public void PlayerOffline(bool off)
        {
            players[1].OffLine(off);
        }

        /// <summary>
        /// Only the seat whose turn it is shows a ring; the other item's ring is stopped first.
        /// </summary>
        public void CountDown(int pos)
        {
            if (pos == GameManager.mySeat)
            {
                players[1].StopCountDown();
                players[0].StartCountDown(thinkTime);
            }
            else
            {
                players[0].StopCountDown();
                players[1].StartCountDown(thinkTime);
            }
        }

        public void StopCountDown()
        {
            players[0].StopCountDown();
            players[1].StopCountDown();
        }

        public void AutoCardState(int pos, bool isAuto)
        {
            if(pos == GameManager.mySeat)
            {
                GameDebug.Log("tuoguan");
                GameManager.Instance.gamePanel.gameState.SetAutoCard(isAuto);
                // For the local player, the flag also goes to seatMine through isAutoOut, besides
                // the display.
                GameManager.Instance.gamePanel.seatMine.isAutoOut = isAuto;
            }
            else
            {
                players[1].SetAutoCard(isAuto);
            }
        }
    }

}
