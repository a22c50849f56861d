/*
 * Shows the players' seats: UpdateUser maps each server station to a local slot through
 * GameUIManager and fills the PlayerItem there, while GameInit, PlayerLeave and UserReady reset or
 * change seats. A coroutine animates three waiting dots. The panel also keeps a capped queue of
 * open player-info popups and tells DeskPanel after each change.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.PDK
{
    public class PlayerPanel : NBasePanel
    {
        public PlayerItem[] player;
        public GameObject WaitFor_OBJ;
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
        #region 开启游戏

        /// <summary>
        /// 开启游戏，重置界面
        /// </summary>
        public void GameStart()
        {

            GameInit();
        }

        /// <summary>
        /// 初始化游戏
        /// </summary>
        public void GameInit()
        {
            // Resets the first three slots, so player needs at least three entries.
            for (int i = 0; i < 3; i++)
            {
                player[i].GetComponent<PlayerItem>().SetZhuang(false);
                player[i].GetComponent<PlayerItem>().SetUserState(111);
                player[i].GetComponent<PlayerItem>().winScore.gameObject.SetActive(false);
                player[i].GetComponent<PlayerItem>().SetPlayerMultiple(0, false);
                player[i].GetComponent<PlayerItem>().winParticle.SetActive(false);
                player[i].GetComponent<PlayerItem>().SetWatchState(false);
            }
        }
        #endregion
        #region 更新玩家
        /// <summary>
        /// 更新玩家
        /// </summary>
        /// <param name="info"></param>
        public void UpdateUser(PlayerBase[] info, bool isInit)
        {
            // With isInit every slot is hidden first, so seats missing from info stay hidden;
            // without it they keep their current state.
            if (isInit)
            {
                for (int j = 0; j < player.Length; j++)
                {
                    player[j].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < info.Length; i++)
            {
                // The slot index comes from the server station taken relative to myStation.
                int index = GameSingle<GameUIManager>.Instance.ChairNOToNewCoordinate(info[i].station, GameSingle<GameUIManager>.Instance.myStation);
                player[index].gameObject.SetActive(true);
                player[index].SetUserState(12);
                player[index].UpdateData(info[i]);
                // For the local player, IsTuoguan follows tuoGuan == 1 and the badge goes on slot
                // 0. Any other value clears the flag but does not hide a badge already shown.
                // Other players only ever get their badge turned on here.
                if(info[i].roleId == CommonManager.UserId)
                {
                    if(info[i].tuoGuan == 1)
                    {
                        GameSingle<GameUIManager>.Instance.IsTuoguan = true;
                        player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true);//自己显示托管
                    }
                    else
                    {
                        GameSingle<GameUIManager>.Instance.IsTuoguan = false;
                    }
                }
                else
                {
                    if (info[i].tuoGuan == 1)
                    {
                        player[index].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan, true);
                    }
                }
            }
        }
        #endregion
        #region 玩家离开
        /// <summary>
        /// 玩家离开
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="state"></param>
        public void PlayerLeave(int pos, int state)
        {
            int pos1 = GameSingle<GameUIManager>.Instance.ChairNOToNewCoordinate(pos, GameSingle<GameUIManager>.Instance.myStation);

            // Only state 1 clears effects, sets the card count to -1 and hides the seat; other
            // states change nothing.
            if (state == 1)//暂时离开
            {
                player[pos1].ShowEffectItem_.Initialization();
                player[pos1].SetCardSum(-1);
                player[pos1].gameObject.SetActive(false);
            }
        }
        #endregion
        #region 玩家准备
        /// <summary>
        /// 玩家准备
        /// </summary>
        /// <param name="index"></param>
        public void UserReady(int index)
        {
            // index is used directly as a slot, with no station conversion.
            player[index].gameObject.SetActive(true);
            player[index].SetUserState(1);
        }
        #endregion

        #region 等待
        public void ShowWaitFor(bool isshow)
        {
            WaitFor_OBJ.SetActive(isshow);
            // Hiding stops every coroutine on this panel, not only the dots.
            if (isshow)
                StartCoroutine(ShowWaitForAmt(isshow));
            else
                StopAllCoroutines();
        }

        /// <summary>
        /// 等待玩家时的动态效果
        /// </summary>
        /// <param name="isshow"></param>
        /// <returns></returns>
        public IEnumerator ShowWaitForAmt(bool isshow = false)
        {
            GameObject[] ImgArr = new GameObject[3] { WaitFor_OBJ.transform.GetChild(1).transform.GetChild(8).gameObject,
                                                        WaitFor_OBJ.transform.GetChild(1).transform.GetChild(9).gameObject,
                                                        WaitFor_OBJ.transform.GetChild(1).transform.GetChild(10).gameObject};
            // index runs 0, 1, 2, 3 every 0.5 seconds and dot i shows when index > i. The dots
            // therefore go none, one, two, three and repeat every 2 seconds. isshow never changes
            // inside, so the loop runs until it is stopped; with false it ends at once.
            int index = 0;
            while (isshow)
            {
                for (int i = 0; i < ImgArr.Length; i++)
                {
                    ImgArr[i].gameObject.GetComponent<Image>().enabled = (index > i);
                }
                yield return new WaitForSeconds(0.5f);
                index++;
                if (index == 4)
                    index = 0;
            }
        }

        #endregion


        /// <summary>
        /// The oldest popup sits at index 0.
        /// </summary>
        public List<GameObject> m_PlayerInfoObj = new List<GameObject>();//界面上所有的玩家信息列表
        /// <summary>
        /// 添加玩家信息界面到链表里
        /// </summary>
        public void AddPlayerInfoObj(GameObject _obj)
        {
            m_PlayerInfoObj.Add(_obj);
            // An eighth popup pushes out the oldest, leaving 7. Both branches reach
            // OnPlayerInformation, the first through RemovePlayerInfoList.
            if (m_PlayerInfoObj.Count > 7)
            {
                RemovePlayerInfoList();
            }
            else
            {
                GameSingle<GameUIManager>.Instance.deskPanel.OnPlayerInformation();
            }
        }
        /// <summary>
        /// 关闭最先的一个玩家信息
        /// </summary>
        public void RemovePlayerInfoList()
        {
            // The list must not be empty; the removed popup is passed to GamePoolManager.IntoPool.
            GameObject _obj = m_PlayerInfoObj[0];
            m_PlayerInfoObj.RemoveAt(0);
            GameSingle<GamePoolManager>.Instance.IntoPool(_obj.gameObject);
            GameSingle<GameUIManager>.Instance.deskPanel.OnPlayerInformation();
        }
    }
}
