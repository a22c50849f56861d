/*
 * Drives one round of the candy-clearing game, from the bet request to the payout display.
 * SendNewGameStart checks the balance and sends the bet. The server's PBTgpdResult arrives through
 * BackPBTgpdResult, which updates gold and level and starts AnimatonTGPDOnce to play the board:
 * the starting map, then for each clear step a removal, a move of old cells and a refill.
 * Afterwards ShowGetFreeNumberPanel either shows settlement or, when IsFreeNext is set, starts
 * AnimationTGPDLoop to replay the free boards one after another. IsStarting and IsFreeing are the
 * shared flags that block new bets and keep the free boards in sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Game.TGPD.View;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.TGPD;
using foundation;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game.TGPD.Mananger
{
    public class TGMananger : GameSingle<TGMananger>
    {
        /// <summary>
        /// Last server result; kept because the free-game callback and loop read freeCount, frees,
        /// gold and current_gold from it after the round animation has ended.
        /// </summary>
        public PBTgpdResult TempPBTgpdResult;
        /// <summary>
        /// Set from the moment a bet is sent until AnimatonTGPDOnce finishes its last wait;
        /// SendNewGameStart refuses bets and AnimationTGPDLoop holds the next board while it is
        /// true.
        /// </summary>
        public bool IsStarting;
        public bool IsFreeNext;
        /// <summary>
        /// True from entering free mode until AnimationTGPDLoop ends, so no paid bet can start
        /// during the free boards.
        /// </summary>
        public bool IsFreeing;
        private const float TimeWaitDie = 0.5f;
        private const float TimeWaitTianChong = 0.1f;
        private const float TimeWaitClear = 1.5f;
        /// <summary>
        /// Seconds of wait per moved cell; four moves in one step give 4 * 0.075 = 0.3 s.
        /// </summary>
        public  const float TimeWaitOneMove = 0.075f;
        public const float TimeCloseTgPanel = 0.85f;

        //下一个场景来的等待时间
        public const float FreeWaitTimer = 2;

        /// <summary>
        /// Subscribes to the round result and to reconnection; OnReset removes the same two
        /// handlers, so the pairs must stay in step. The balance is seeded from the stored user
        /// gold.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTgpdResult>(BackPBTgpdResult);
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectMessage);
            MyLanmelinFu = CommonManager.UserData.gold;
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBTgpdResult>(BackPBTgpdResult);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectMessage);
        }

        /// <summary>
        ///     发送游戏开始
        /// </summary>
        public void SendNewGameStart()
        {
            var endPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<TGEndTxPanel>(typeof(TGEndTxPanel));
            var panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<TGPanel>(typeof(TGPanel));
            if (IsStarting || IsFreeing || endPanel != null)
            {
                return;
            }

            // Cost is the table entry at the current bet multiplier index; that raw value is what
            // gets sent, and a balance below it cancels the bet.
            var cost = GameSingle<TGLogicMananger>.Instance.MoneyCostTable[
                GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv];
            if (MyLanmelinFu < cost)
            {
                if (panel != null)
                {
                    panel.OnBtnGjing(null);
                }

                UGUITool.ShowSingleMessage("财富不足");
                return;
            }

            // Set before sending so a second press while the request is pending is ignored; only
            // the end of AnimatonTGPDOnce clears it.
            IsStarting = true;
            var starType = new PBLong
            {
                value = cost,
                cmd = 221
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(starType, false);
        }

        /// <summary>
        /// On reconnection the game scene is reloaded asynchronously.
        /// </summary>
        private void ReConectMessage(EventX obj)
        {
            //重连回到主界面
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameTGPD, true);
        }

        private void BackPBTgpdResult(EventX obj)
        {
            TempPBTgpdResult = (PBTgpdResult) obj.mData;
            // The local balance and the shared user data both take the server's gold before any
            // animation runs, so the next balance check in SendNewGameStart uses the new value.
            MyLanmelinFu = TempPBTgpdResult.current_gold;
            CommonManager.UserData.gold = MyLanmelinFu;
            //刷新当前关卡
            GameSingle<TGLogicMananger>.Instance.SetNextTgNumber(TempPBTgpdResult.step);

            // Seeds the running level from the server step; AnimatonTGPDOnce then adds each
            // board's stepUp to it.
            _lastGuanKa = TempPBTgpdResult.step;
            AnimatonTGPD(TempPBTgpdResult.result);
        }

        private void AnimatonFreeTGPD(PBTgpd[] tgpd)
        {
            GameSingle<TGAudioMananger>.Instance.TgAudio(TgAudioEnum.Free);
            simpleDispatch("SetFreeStartOrClose", true);
            GameSingle<TGLogicMananger>.Instance.SetFreeGameNumber(TempPBTgpdResult.freeCount);
            StartCoroutine(AnimationTGPDLoop(tgpd));
        }

        private void AnimatonTGPD(PBTgpd tgpd)
        {
            GameDebug.LogRed("进行一次糖果消除");
            StartCoroutine(AnimatonTGPDOnce(tgpd, ShowGetFreeNumberPanel));
        }

        /// <summary>
        /// Plays the free boards strictly one at a time. i counts boards still to start and k is
        /// the remaining number shown; each frame the loop checks IsStarting and starts the next
        /// board only once the previous one has finished. With three boards the display reads 3, 2,
        /// 1 and indexes 0, 1, 2 are played. AnimatonTGPDOnce sets IsStarting before its first
        /// yield, so the next frame's check already sees the new board as running.
        /// </summary>
        private IEnumerator AnimationTGPDLoop(PBTgpd[] tgpd)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(FreeWaitTimer);
            for (int i = tgpd.Length, k = i; i > 0;)
            {
                if (!IsStarting)
                {
                    //自动下一个模式
                    var index = tgpd.Length - i;
                    GameSingle<TGLogicMananger>.Instance.SetFreeGameLostNumber(k--);
                    StartCoroutine(AnimatonTGPDOnce(tgpd[index], null));
                    i--;
                }

                yield return new WaitForEndOfFrame();
            }

            // Waits for the last board, which the for loop started but did not wait on.
            while (IsStarting)
            {
                yield return new WaitForEndOfFrame();
            }

            // Closes free mode: the counter is zeroed, the total free win is shown scaled by 1000
            // (gold 2500 shows as 2.5), the balance is animated, and IsFreeing is cleared so paid
            // bets are allowed again.
            GameSingle<TGLogicMananger>.Instance.SetFreeGameNumber(0);
            GameSingle<TGLogicMananger>.Instance.SetTgEndTxPanel(TempPBTgpdResult.gold / 1000.0f);
            GameSingle<TGLogicMananger>.Instance.SetCf(new TgSetLanmelinFu
            {
                Anim = true,
                Value = TempPBTgpdResult.current_gold / 1000.0f
            });

            IsFreeing = false;
            GameSingle<TGAudioMananger>.Instance.TgAudio(TgAudioEnum.Bg);
            simpleDispatch("SetFreeStartOrClose", false);
            GameSingle<TGLogicMananger>.Instance.RestJieSuYiLun();
        }

        /// <summary>
        /// Plays one board. The map is built from the depth-1 items, then each cellClean entry i is
        /// one step: clear its cells, add its gold to the win display, move the cells whose order
        /// is i + 1, and drop in the items whose depth (param3) is i + 2, since depth 1 was the
        /// starting map. After the last step the map is removed, the final win is shown, IsStarting
        /// is cleared and completed runs; the free loop passes null.
        /// </summary>
        private IEnumerator AnimatonTGPDOnce(PBTgpd tgpd, Action completed)
        {
            IsStarting = true;
            GameSingle<TGLogicMananger>.Instance.SetBackStart();
            yield return new WaitForEndOfFrame();
            //初始化地图
            var mapInts = GetDepthsMap(tgpd.item, 1, tgpd.column);
            GameSingle<TGMapMananger>.Instance.CreateNewMap(mapInts, 4);
            GameSingle<TGLogicMananger>.Instance.SetYingQuCf(new TgSetLanmelinFu
            {
                Anim = false,
                Value = 0
            });
            yield return new WaitForSeconds(TimeWaitClear);

            // The level advances by the board's stepUp and wraps to 0 once it is above 45; 44 plus
            // a stepUp of 3 gives 0.
            _lastGuanKa += tgpd.stepUp;
            //自动关卡
            if (_lastGuanKa > 45)
            {
                _lastGuanKa = 0;
            }

            GameSingle<TGLogicMananger>.Instance.SetNextTgNumber(_lastGuanKa);


            //刷新移动地图
            if (tgpd.cellClean != null && tgpd.cellClean.Length != 0)
            {
                //可以刷新的情况下
                var sum = 0.0f;
                for (var i = 0; i < tgpd.cellClean.Length; i++)
                {
                    var cell = tgpd.cellClean[i];
                    // Server gold is in thousandths of the displayed unit.
                    float fen = cell.gold / 1000.0f;
                    ClearTGToPos(cell, i + 1, tgpd.column);
                    GameSingle<TGAudioMananger>.Instance.TgAudio(TgAudioEnum.ClearJiaQian);
                    if (cell.item != null && cell.item.Length != 0)
                    {
                        GameSingle<TGLogicMananger>.Instance.SetLeftYingText(new SetLeftYingText
                        {
                            Fen = fen,
                            Type = cell.item[0].param2,
                            Now = cell.item.Length
                        });
                    }
                    //赢取的动画效果
                    sum += fen;
                    // sum is the running total of this board's steps, so the win display grows
                    // step by step.
                    GameSingle<TGLogicMananger>.Instance.SetYingQuCf(new TgSetLanmelinFu
                    {
                        Anim = true,
                        Value = sum
                    });
                    yield return new WaitForSeconds(TimeWaitDie);

                    //移除最远的节点
                    var count = MoveOldMap(tgpd.move, i + 1);
                    // When move is null MoveOldMap returns 0 and this wait is skipped.
                    if (tgpd.move != null)
                    {
                        yield return new WaitForSeconds(count*TimeWaitOneMove);
                    }


                    //添加补位的节点
                    yield return new WaitForSeconds(TimeWaitTianChong);
                    AddNewTGMove(tgpd.item, i + 2);

                    //一次结束
                    yield return new WaitForSeconds(TimeWaitClear);
                }
            }

            GameSingle<TGLogicMananger>.Instance.SetNextTgNumberWall(_lastGuanKa);
            //结束消除
            var mapPanel = GameSingle<TGMapMananger>.Instance.NowTgMapPanel;
            StartCoroutine(mapPanel.RemoveTgMap());
            // The final value is the raw sum over all steps, scaled here; a null cellClean gives
            // 0.
            float endMoney = GetYingQuMoney(tgpd.cellClean);
            GameSingle<TGLogicMananger>.Instance.SetYingQuCf(new TgSetLanmelinFu
            {
                Anim = false,
                Value = endMoney/1000.0f
            });
            yield return new WaitForSeconds(TimeCloseTgPanel);

            IsStarting = false;
            if (completed != null)
            {
                completed();
            }
        }

        /// <summary>
        ///     显示免费游戏获得界面
        /// </summary>
        private void ShowGetFreeNumberPanel()
        {
            // Free mode needs both the flag and a non-null frees array; the flag is cleared once
            // used, so one result starts free play at most once. An empty array is logged inside
            // the callback instead of starting the loop.
            if (IsFreeNext && TempPBTgpdResult.frees != null)
            {
                IsFreeing = true;
                GameDebug.LogRed("进行免费游戏");
                GameSingle<TGLogicMananger>.Instance.SetFreePanel(TempPBTgpdResult.freeCount, () =>
                {
                    if (TempPBTgpdResult.frees == null || TempPBTgpdResult.frees.Length == 0)
                    {
                        GameDebug.LogRed("免费游戏地图为空或者长度为0");
                    }
                    else
                    {
                        GameDebug.LogRed("特效播放完毕进行轮播");
                        AnimatonFreeTGPD(TempPBTgpdResult.frees);
                    }
                });


                IsFreeNext = false;
            }
            else
            {
                //开启结算UI
                GameSingle<TGLogicMananger>.Instance.SetTgEndTxPanel(TempPBTgpdResult.gold / 1000.0f);
                // Otherwise the round ends here: settlement shows the won gold, the round state is
                // reset, and the balance animates to the server value.
                GameSingle<TGLogicMananger>.Instance.RestJieSuYiLun();
                GameSingle<TGLogicMananger>.Instance.SetCf(new TgSetLanmelinFu
                {
                    Anim = true,
                    Value = TempPBTgpdResult.current_gold / 1000.0f
                });
            }
        }


        /// <summary>
        ///     得到消除糖果的最大层数
        /// </summary>
        /// <param name="itemServer">Item server.</param>
        private int GetMaxClearCount(PBFourInt[] itemServer)
        {
            return
                itemServer.Select(t => t.param3)
                    .Concat(new[] {1})
                    .Max();
        }

        /// <summary>
        ///     赢取的钱分
        /// </summary>
        /// <param name="itemServer">Item server.</param>
        private float GetYingQuMoney(PBCellClean[] itemServer)
        {
            return itemServer == null ? 0 : itemServer.Sum(t => t.gold);
        }

        /// <summary>
        ///     得到目标层数结构
        /// </summary>
        private int[][] GetDepthsMap(PBFourInt[] itemServer, int depth, int maxCount = 4)
        {
            // maps.Length is maxCount squared, so itemServer must hold at least that many entries.
            // Each param1 is a 1-based cell number: with maxCount 4, param1 6 gives index 5, row
            // 1, column 1. Only items at the requested depth are written; other cells stay 0.
            var maps = new int[maxCount,maxCount];
            for (var i = 0; i < maps.Length; i++)
            {
                var index = itemServer[i].param1 - 1;
                var type = itemServer[i].param2;
                var tDepth = itemServer[i].param3;
                if (depth == tDepth)
                {
                    maps[index / maxCount, index % maxCount] = type;
                }
            }

            return ArrayNormalInts(maps);
        }

        /// <summary>
        ///     二维数组转换成为标准数组
        /// </summary>
        private int[][] ArrayNormalInts(int[,] maps)
        {
            // Copies row by row into a jagged array, the form CreateNewMap takes.
            var mapInts = new int[maps.GetLength(0)][];
            for (var i = 0; i < mapInts.Length; i++)
            {
                mapInts[i] = new int[maps.GetLength(1)];
                for (var j = 0; j < mapInts[i].Length; j++)
                {
                    mapInts[i][j] = maps[i, j];
                }
            }

            return mapInts;
        }

        private void ClearTGToPos(PBCellClean cellClean, int index, int count)
        {
            var mapPanel = GameSingle<TGMapMananger>.Instance.NowTgMapPanel;
            // An empty clear list is logged with its 1-based step number instead of clearing
            // anything.
            if (cellClean.item == null || cellClean.item.Length == 0)
            {
                GameDebug.LogRed($"消除异常索引：{index}消除数组为空或者长度为0");
            }
            else
            {
                mapPanel.ClearEqualType(cellClean.item);
            }
        }

        /// <summary>
        /// Collects the moves whose order matches this step and starts their animation; the
        /// returned count sizes the caller's wait. A null array returns 0 without touching the
        /// panel.
        /// </summary>
        private int MoveOldMap(PBCellMove[] move, int index)
        {
            var mapPanel = GameSingle<TGMapMananger>.Instance.NowTgMapPanel;
            var moveList = new List<PBCellMove>();
            if (move == null)
            {
                return 0;
            }

            var log = "";
            for (var i = 0; i < move.Length; i++)
            {
                var tMove = move[i];
                if (tMove.order == index)
                {
                    moveList.Add(tMove);
                    log += $"|({tMove.pos}移动{tMove.moveTo})";
                }
            }

            GameDebug.LogGreen($"这波位移：{log}");
            StartCoroutine(mapPanel.MoveMostPoint(moveList));
            return moveList.Count;
        }

        private void AddNewTGMove(PBFourInt[] item, int index)
        {
            var mapPanel = GameSingle<TGMapMananger>.Instance.NowTgMapPanel;
            var moveList = new List<PBFourInt>();
            var log = "";
            // Walks the items from the end, so the refill list is in the reverse of server order.
            for (var i = item.Length - 1; i >= 0; i--)
            {
                var t = item[i];
                if (t.param3 == index)
                {
                    moveList.Add(t);
                    log += "|" + t.param1;
                }
            }

            GameDebug.LogGreen($"这波补位：{log}");
            StartCoroutine(mapPanel.CreateNewTgMoveMap(moveList));
        }

        #region 控制自由

        public long MyLanmelinFu;

        private int _lastGuanKa;

        #endregion
    }
}
