/*
 * Holds the table state for the DZPK scene and plays the end-of-hand chip animation. Init sets the
 * blinds from the room type chosen in the hall and subscribes to the win-result and reconnection
 * events; OnReset removes the same two listeners. A WinPlayersDatas event starts StartResult. It
 * groups the winning seats of each chip pool, runs one SendChipToPlayer coroutine per pool at the
 * same time, then shows each seat its winnings. Reconnection and regaining app focus both reload
 * the DZPK scene.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.DZPK.Manager
{
    public class DZPKGameController : Assets.Scripts.Core.UI.GameSingle<DZPKGameController>
    {
        Transform gameRootTransform;
        /// <summary>
        /// Looks up the DZPKGameRoot object in the scene whenever the cached field is null; if no
        /// such object exists, reading .transform throws.
        /// </summary>
        public Transform GameRootTransform
        {
            get
            {
                return gameRootTransform ?? GameObject.Find("DZPKGameRoot").transform;
            }
        }
        public DZPKGameState GameState;
        public RoomType RoomType;
        /// <summary>
        /// 总倒计时
        /// </summary>
        public int TotalCountDown;
        /// <summary>
        /// 本机位置
        /// </summary>
        public long LocalPlayerSeat;
        /// <summary>
        /// 当前操作位置
        /// </summary>
        public long NowPlayingSeat;
        /// <summary>
        /// 当前公共牌张数
        /// </summary>
        public long NowPublicCardCounts;
        /// <summary>
        /// 本机玩家状态
        /// </summary>
        public DZPKPlayerState LocalPlayerState;
        /// <summary>
        /// 大盲注
        /// </summary>
        public long BigMangCoin;
        /// <summary>
        /// 小盲注
        /// </summary>
        public long SmallMangCoin;
        /// <summary>
        /// 当前奖池数
        /// </summary>
        public long NowPoolGold;
        /// <summary>
        /// 是否自动让或弃权
        /// </summary>
        public bool AutoRangOrDrop;
        /// <summary>
        /// 是否自动让
        /// </summary>
        public bool AutoRang;
        /// <summary>
        /// 是否自动跟注
        /// </summary>
        public bool AutoFollow;
        /// <summary>
        /// 是否自动跟任意
        /// </summary>
        public bool AutoFollowAny;
        /// <summary>
        /// 庄家位置
        /// </summary>
        public long BankPos;
        /// <summary>
        /// 本局跟注额度
        /// </summary>
        public long FollowGold;
        /// <summary>
        /// 本机玩家身上金额
        /// </summary>
        public long LocalPlayerGold;
        /// <summary>
        /// 本机拥有金币
        /// </summary>
        public long LocalPlayerCoin;
        /// <summary>
        /// 玩家点击发牌后，将要接受公共牌的牌列表
        /// </summary>
        public List<int> PublicCardList = new List<int>();

        /// <summary>
        /// 最小自动补充金额
        /// </summary>
        public long AddCoinMinGold;
        /// <summary>
        /// Rooms 301 to 304 give small/big blinds of 200/400, 1000/2000, 3000/6000 and 5000/10000.
        /// Any other room type leaves the blinds and RoomType unchanged. ChipPoolTransform is reset
        /// to an empty list here, so it must be filled with one transform per pool before a result
        /// arrives.
        /// </summary>
        protected override void Init()
        {
            ChipPoolTransform = new List<Transform>();
            int roomtype = AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.roomType;
            switch (roomtype)
            {
                case 301:
                    BigMangCoin = 400;
                    SmallMangCoin = 200;
                    RoomType = RoomType.Room1;
                    break;
                case 302:
                    BigMangCoin = 2000;
                    SmallMangCoin = 1000;
                    RoomType = RoomType.Room2;
                    break;
                case 303:
                    BigMangCoin = 6000;
                    SmallMangCoin = 3000;
                    RoomType = RoomType.Room3;
                    break;
                case 304:
                    BigMangCoin = 10000;
                    SmallMangCoin = 5000;
                    RoomType = RoomType.Room4;
                    break;
            }
            GameSingle<DZPKGameManager>.Instance.addEventListener("WinPlayersDatas", this.WinPlayersDatas);
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", this.ReConectMessage);
        }

        private void ReConectMessage(foundation.EventX obj)
        {
            SceneManager.LoadScene("DZPK");
        }

        protected override void OnReset()
        {
            GameSingle<DZPKGameManager>.Instance.removeEventListener("WinPlayersDatas", this.WinPlayersDatas);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", this.ReConectMessage);
        }
        /// <summary>
        /// The event payload must be a WinResultData; any other type throws on the cast.
        /// </summary>
        private void WinPlayersDatas(foundation.EventX obj)
        {
            WinResultData data = (WinResultData)obj.mData;
            this.StartCoroutine(this.StartResult(data));
        }
        /// <summary>
        /// The first SeatAndGold entry sets the pool count, so the list must not be empty and no
        /// entry may list more pools than the first. Example: entries {seat 0, pools [100, 0]} and
        /// {seat 2, pools [100, 50]} give pool 0 the winners [0, 2] and pool 1 the winner [2].
        /// </summary>
        public IEnumerator StartResult(WinResultData data)
        {
            yield return new WaitForSeconds(3f);
            int poolcounts = data.SeatAndGold[0].winpoolsgold.Length;
            GameDebug.LogGame("总共有：" + poolcounts + "个池");
            List<ChipPoolsWinPlayers> poolsinfo = new List<ChipPoolsWinPlayers>();
            for (int i = 0; i < poolcounts; i++)
            {
                poolsinfo.Add(new ChipPoolsWinPlayers());
            }
            foreach (var item in data.SeatAndGold)
            {
                for (int i = 0; i < item.winpoolsgold.Length; i++)
                {
                    if (item.winpoolsgold[i] > 0)
                    {
                        poolsinfo[i].seatsid.Add(item.seat);
                    }
                }
            }
            // The pool coroutines are started without waiting on them, so all pools animate at
            // once, and the one-second wait below does not wait for them to finish.
            for (int i = 0; i < poolsinfo.Count; i++)
            {
                StartCoroutine(SendChipToPlayer(data.PlayerItems, poolsinfo[i], i));
            }
            yield return new WaitForSeconds(1f);
            // gold is the seat's total and goes to the item at index seat, so PlayerItems must be
            // indexed by seat number.
            for (int i = 0; i < data.SeatAndGold.Count; i++)
            {
                long seat = data.SeatAndGold[i].seat;
                long gold = data.SeatAndGold[i].gold;
                data.PlayerItems[seat].WinResult(gold);
            }
        }
        /// <summary>
        /// 发送筹码到玩家
        /// </summary>
        /// <param name="playeritems"></param>
        /// <param name="cpwp"></param>
        /// <param name="chippoolindex"></param>
        /// <returns></returns>
        public IEnumerator SendChipToPlayer(DZPKPlayerItem[] playeritems, ChipPoolsWinPlayers cpwp, int chippoolindex)
        {
            // index hands chips out to the winners in turn: 5 chips and winners A and B go A, B,
            // A, B, A.
            int index = 0;
            int playercounts = cpwp.seatsid.Count;
            // A pool that nobody won has its parent hidden and ends without dispatching
            // ChipToPlyaerEnd.
            if (playercounts == 0)
            {
                ChipPoolTransform[chippoolindex].parent.gameObject.SetActive(false);
                yield break;
            }
            GameDebug.LogGame("赢取奖池玩家数量：" + playercounts);
            while (ChipPoolTransform[chippoolindex].childCount != 0)
            {
                Transform transfrom = ChipPoolTransform[chippoolindex].GetChild(0);
                // Reparenting takes the chip out of the pool, which lowers childCount; without it
                // the loop would never end.
                transfrom.SetParent(GameRootTransform);
                long playerseat = cpwp.seatsid[index];
                // The chip moves to the player item's local position over 0.5 s and is destroyed
                // when the tween completes.
                transfrom.DOLocalMove(playeritems[playerseat].transform.localPosition, 0.5f).onComplete = () =>
                 {
                     GameObject.Destroy(transfrom.gameObject);
                 };
                index++;
                if (index == playercounts)
                {
                    index = 0;
                }
                // Chips leave 0.05 s apart, so a pool of 20 chips takes about one second to empty.
                yield return new WaitForSeconds(0.05f);
            }
            // Sent with the pool index once the pool has no children left, which can be before the
            // last tweens finish.
            GameSingle<DZPKGameManager>.Instance.simpleDispatch("ChipToPlyaerEnd", chippoolindex);
        }
        /// <summary>
        /// One transform per chip pool, indexed by pool number; its children are the chips that
        /// SendChipToPlayer moves out.
        /// </summary>
        public List<Transform> ChipPoolTransform;
        // Update is called once per frame
        private void Update()
        {
        }
        /// <summary>
        /// 获取玩家位置所对应的本地坐标
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public long GamePosToSeat(long pos)
        {
            // Gives a seat relative to the local player and wraps negative offsets over six
            // places: with LocalPlayerSeat 4, pos 5 gives 1 and pos 1 gives -3 + 6 = 3.
            long transsseat = pos - LocalPlayerSeat;
            if (transsseat >= 0)
            {
                return transsseat;
            }
            else
            {
                return 6 + transsseat;
            }
        }
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                // Stopping the coroutines first ends any running chip animation before the scene
                // reload rebuilds the table.
                this.StopAllCoroutines();
                SceneManager.LoadScene("DZPK");
                Debug.Log("返回到游戏，重新刷新");
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }
    }
}
