/*
 * Manages the seat widgets around the table, one PlayerItem per on-screen position. Server
 * stations are mapped to screen seats through GameUIManager.ChairNOToNewCoordinate, relative to
 * myStation. UserReady and SetZhuang instead use the indexes they receive on the array directly.
 * GameInit clears per-round marks on every seat, and SetZhuang starts QiangAnim on each bidding
 * seat.
 */
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.MPQZ
{
    public class PlayerPanel : NBasePanel
    {
        public PlayerItem[] player;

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
        }

        public void GameStart()
        {
            GameInit();
        }

        public void GameInit()
        {
            // Resets a fixed five seats, so the player array needs at least five entries. Each
            // seat loses its Zhuang mark, win score, multiple, win effect and watch state.
            for (int i = 0; i < 5; i++)
            {
                player[i].GetComponent<PlayerItem>().SetZhuang(false);
                player[i].GetComponent<PlayerItem>().SetUserState(111);
                player[i].GetComponent<PlayerItem>().winScore.gameObject.SetActive(false);
                player[i].GetComponent<PlayerItem>().SetPlayerMultiple(0,false,0);
                player[i].GetComponent<PlayerItem>().winParticle.SetActive(false);
                player[i].GetComponent<PlayerItem>().SetWatchState(false);
            }
        }

        public void UpdateUser(PlayerBase[] info, bool isInit)
        {
            // With isInit, every seat is hidden first, so only seats listed in info stay visible.
            // Otherwise, seats missing from info keep their current state.
            if (isInit)
            {
                for (int i = 0; i < player.Length; i++)
                {
                    player[i].gameObject.SetActive(false);
                }
            }
            int pos;
            for (int i = 0; i < info.Length; i++)
            {
                // Converts the server station into a screen seat relative to myStation before that
                // seat is shown and filled.
                pos = GameUIManager.Instance.ChairNOToNewCoordinate(info[i].station, GameUIManager.Instance.myStation);
                player[pos].gameObject.SetActive(true);
                player[pos].SetUserState(12);
                player[pos].UpdateData(info[i]);
            }
        }

        public void PlayerLeave(int pos, int state)
        {
            int index = GameUIManager.Instance.ChairNOToNewCoordinate(pos, GameUIManager.Instance.myStation);
            // Only state 1 hides the seat; any other state leaves it shown.
            if (state == 1)
            {
                player[index].gameObject.SetActive(false);
            }
        }

        public void UserReady(int index)
        {
            // The index is used on the array as given and is not converted from a station.
            player[index].gameObject.SetActive(true);
            player[index].SetUserState(1);
        }

        public void SetZhuang(Dictionary<int, int> qiangPlayers, int zhuangStation, int multiple)
        {
            // Counts the bidders whose bid equals the winning multiple, e.g. bids {0:2, 1:3, 3:3}
            // with multiple 3 give a qiangNum of 2.
            int qiangNum = 0;
            foreach (var mu in qiangPlayers.Values)
            {
                if (mu == multiple)
                    qiangNum++;
            }

            // qiangJuli numbers the top bidders in the dictionary's enumeration order, and it only
            // grows after a top bidder's animation starts. In the example above, seats 0 and 1 get
            // 0 and seat 3 gets 1. Keys index player directly.
            int qiangJuli = 0;
            foreach (var key in qiangPlayers.Keys)
            {
                StartCoroutine(player[key].QiangAnim(key == zhuangStation, qiangPlayers[key] == multiple, qiangNum, qiangJuli));
                if (qiangPlayers[key] == multiple)
                    qiangJuli++;
            }
        }
    }
}
