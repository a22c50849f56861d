/*
 * Keeps the table's seat widgets in step with the player list. Each seat is a PlayerItem in the
 * player array, indexed by view position. Server chair numbers are turned into view positions
 * through GameLogicMananger.ChairNoToNewCoordinate, relative to the local player's station.
 * UpdateUser shows and fills seats, GameInit resets per-round visuals, and PlayerLeave, UserReady
 * and the watch methods update single seats.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.NetWork.SDModel;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.Zjh.View
{
    public class ZjhPlayerPanel : NBasePanel
    {

        /// <summary>
        /// Indexed by view position; GameInit needs at least five entries.
        /// </summary>
        public global::Assets.Scripts.Game.NNCommon.PlayerItem[] player;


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

        /// <summary>
        /// 初始化
        /// </summary>
        public void GameInit()
        {
            // Resets exactly the first five seats regardless of player.Length, so fewer entries
            // throw IndexOutOfRangeException and any beyond the fifth are left as they are.
            for (int i = 0; i < 5; i++)
            {
                player[i].GetComponent<global::Assets.Scripts.Game.NNCommon.PlayerItem>().SetZhuang(false);
                player[i].GetComponent<global::Assets.Scripts.Game.NNCommon.PlayerItem>().SetUserState(111);
                player[i].GetComponent<global::Assets.Scripts.Game.NNCommon.PlayerItem>().winScore.gameObject.SetActive(false);
                player[i].GetComponent<global::Assets.Scripts.Game.NNCommon.PlayerItem>().SetPlayerMultiple(0, false, 0);
                player[i].GetComponent<global::Assets.Scripts.Game.NNCommon.PlayerItem>().winParticle.SetActive(false);
            }
        }

        /// <summary>
        /// 点击观战/参与游戏按钮
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="isWatch"></param>
        public void SetIsWatch(int pos,bool isWatch)
        {
            // pos is a server chair number, mapped with GameMananger.MyStation before indexing,
            // unlike GetPlayerItem and UserReady, which take a view position directly.
            var newp= GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(pos,GameSingle<GameMananger>.Instance.MyStation);
            player[newp].SetWatchState(isWatch);
        }

        public bool GetIsWatch(int pos)
        {
            var newp = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(pos, GameSingle<GameMananger>.Instance.MyStation);
            return player[newp].IsWatch;
        }

        /// <summary>
        /// 更新用户状态
        /// </summary>
        /// <param name="info"></param>
        /// <param name="myState"></param>
        public void UpdateUser(PlayerBase[] info, bool isInit, int myState)
        {
            // With isInit every seat is hidden first, so seats missing from info stay hidden;
            // without it, seats shown earlier keep their current state.
            if (isInit)
            {
                for (int i = 0; i < player.Length; i++)
                {
                    player[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < info.Length; i++)
            {
                // Seats are placed using myState, while SetIsWatch below maps with
                // GameMananger.MyStation, so both land on the same seat only when myState equals
                // MyStation.
                int newPos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(info[i].station, myState);
                player[newPos].gameObject.SetActive(true);
                player[newPos].SetUserState(12);
                player[newPos].UpdateData(info[i]);
                SetIsWatch(info[i].station, info[i].isWatch);
            }
        }


        /// <summary>
        /// 玩家离开
        /// </summary>
        /// <param name="pos"></param>
        public void PlayerLeave(int pos,int state)
        {
            int newPos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(pos, GameSingle<GameMananger>.Instance.MyStation);
            GameDebug.LogYellow("測試退出玩家!!!!!!!!!!!!!  : "+ newPos);
            GameDebug.LogYellow("測試退出玩家狀態!!!!!!!!!!!!!  : " + state);
            // Only state 1 hides the seat; any other state is just logged and the seat stays
            // visible.
            if (state == 1)
            {
                player[newPos].gameObject.SetActive(false);
            }
        }

        public global::Assets.Scripts.Game.NNCommon.PlayerItem GetPlayerItem(int viewPos)
        {
            // No chair conversion is done, so viewPos must already be a view position inside the
            // array.
            return player[viewPos];
        }

        /// <summary>
        /// 准备
        /// </summary>
        /// <param name="index"></param>
        public void UserReady(int index)
        {
            // index is used directly as a view position, and the seat is made visible before its
            // state is set.
            player[index].gameObject.SetActive(true);
            player[index].SetUserState(1);
        }
    }
}
