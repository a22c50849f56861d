/*
 * Tracks the players seated in a fishing room for the local client. Init reads the room last
 * chosen in the hall and subscribes to server messages. Each handler turns a message into
 * PlayerBase entries in PlayerDatas, then re-dispatches it as a PlayerEvent for other code.
 * RestPlayerItemInfo builds the full roster and sets IsReverse and MySeat, after which PlayerGetIn
 * and PlayerGetOut keep the list current. ReConectRoom, reached from the reconnection event or
 * from regaining focus, clears players and fish and sends a cmd 1000 packet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.NetWork.Fishing;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Game.Fishing.Fish.Data;
using DG.Tweening;

namespace Assets.Scripts.Game.Fishing.Player
{
    public class FishGameManager : GameSingle<FishGameManager>
    {
        /// <summary>
        /// Must run before any message handler, because PlayerDatas is created here and the
        /// handlers and lookups below use it without null checks.
        /// </summary>
        protected override void Init()
        {
            PlayerItem = new PlayerItem[4];
            PlayerDatas = new List<PlayerBase>();
            BulletConst = AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote;
            MyPlayerId = CommonManager.UserData.roleId;
            Debug.Log("游戏房间：" + AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.roomType);
            // Maps room codes 51 to 54 onto RoomType, and only 51 gets three decimal places. Any
            // other code leaves RoomType at its default and KeepDecimalPlaces null.
            switch (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.roomType)
            {
                case 51:
                    RoomType = RoomType.RoomType1;
                    KeepDecimalPlaces = "#0.000";
                    break;
                case 52:
                    RoomType = RoomType.RoomType2;
                    KeepDecimalPlaces = "#0.00";
                    break;
                case 53:
                    RoomType = RoomType.RoomType3;
                    KeepDecimalPlaces = "#0.00";
                    break;
                case 54:
                    RoomType = RoomType.RoomType4;
                    KeepDecimalPlaces = "#0.00";
                    break;
                default:
                    break;
            }
            // Each subscription here has a matching removal in OnReset, so a new handler must be
            // added in both places.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBCaptureFishRommInfo>(RestPlayerItemInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBFireRes>(OtherPlayersShoot);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBCaptrueFishPlayerInfo>(PlayerGetIn);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PlayerExit>(PlayerGetOut);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBControl>(RoobotController);
            AlwaySingle<NetWorkManager>.Instance.addEventListener(PlayerEvent.ReconnectionGame, ReConectMessage);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBCaptureFishRommInfo>(RestPlayerItemInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBFireRes>(OtherPlayersShoot);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBCaptrueFishPlayerInfo>(PlayerGetIn);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PlayerExit>(PlayerGetOut);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBControl>(RoobotController);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener(PlayerEvent.ReconnectionGame, ReConectMessage);
            RemoveListners();
        }
        private  void ReConectMessage(foundation.EventX obj)
        {

            ReConectRoom();
        }

        /// <summary>
        /// RestPlayerItemInfo appends to PlayerDatas without clearing it, so this clear is what
        /// stops a later roster from duplicating players. Players and fish are cleared and
        /// listeners notified before the packet goes out.
        /// </summary>
        public void ReConectRoom()
        {
            CleanPlayerDatas();
            GameSingle<FishMananger>.Instance.CleanFishData();
            simpleDispatch(PlayerEvent.ReconnectionGame);
            NetWorkManager.Instance.SendPacket(new CPacket() { cmd = 1000 },false);
        }
        /// <summary>
        /// 刷新房间中当前的玩家数据
        /// </summary>
        /// <param name="obj"></param>
        protected internal void RestPlayerItemInfo(foundation.EventX obj)
        {
            // The first pass finds the local player's position before any seat is mapped. The
            // second loop relies on IsReverse already being set, so merging the loops would leave
            // players listed before the local one unmapped. Example: if the local player is at pos
            // 3, IsReverse is set and that player's station becomes 1.
            var restdatas = (PBCaptureFishRommInfo)obj.mData;
            foreach (var item in restdatas.player_info)
            {
                if(item.player_info.roleId  == CommonManager.UserData.roleId)
                {
                    MyPlayerId = item.player_info.roleId;
                    if (item.pos > 2 )
                    {
                        IsReverse = true;
                        GameDebug.Log("需要反转1,2和3,4的位置");
                    }
                }
            }

            for (int i = 0; i < restdatas.player_info.Length; i++)
            {
                PlayerBase playerBase = new PlayerBase();
                playerBase.roleId = restdatas.player_info[i].player_info.roleId;
                playerBase.nick_name = restdatas.player_info[i].player_info.nick_name;
                playerBase.sex = restdatas.player_info[i].player_info.sex;
                playerBase.gold = restdatas.player_info[i].player_info.gold;
                playerBase.head_icon = restdatas.player_info[i].player_info.head_icon;
                playerBase.level = restdatas.player_info[i].player_info.level;
                playerBase.vip_level = restdatas.player_info[i].player_info.vip_level;
                playerBase.SelectGunType = restdatas.player_info[i].player_info.vip_level;
                playerBase.city = restdatas.player_info[i].player_info.city;
                // Caps vip_level at 7, so 9 becomes 7, while values of 7 or less pass through
                // unchanged.
                if (playerBase.vip_level>7)
                {
                    playerBase.vip_level = 7;
                }
                if (IsReverse)
                {
                    playerBase.station = ReservePlayerSeat(restdatas.player_info[i].pos);
                }
                else
                {
                    playerBase.station = restdatas.player_info[i].pos;
                }
                PlayerDatas.Add(playerBase);
            }
            // Computed only after every entry is added, and it is -1 if the local roleId is absent
            // from the message.
            MySeat = PlayerIdToSeatId(MyPlayerId);

            // Set before the dispatch, so listeners reacting to PlayerDatas already see seat data
            // marked as received.
            InitSucced = true;
            simpleDispatch(PlayerEvent.PlayerDatas,PlayerDatas);
           

         
            // With no fish the method returns after players are dispatched, so BackFishInit runs
            // only when fish are present.
            if (restdatas.fish == null)
            {
                Debug.Log("房间内有" + restdatas.player_info.Length + "个玩家，没有条鱼,我的ID是："+ MyPlayerId);
                return;
            }
            GameSingle<FishMananger>.Instance.BackFishInit(restdatas.fish);
            Debug.Log("房间内有" + restdatas.player_info.Length + "个玩家" + restdatas.fish.Length + "条鱼,我的ID是：" + MyPlayerId);
        }
        /// <summary>
        /// 有其他新玩家加入
        /// </summary>
        protected internal void PlayerGetIn(foundation.EventX obj)
        {
            // Appends one joining player and maps its seat with the same IsReverse rule as the
            // roster, so every station shares one frame. Sex and SelectGunType are left at their
            // defaults here.
            var restdatas = (PBCaptrueFishPlayerInfo)obj.mData;
            PlayerBase playerBase = new PlayerBase();
            playerBase.roleId = restdatas.player_info.roleId;
            playerBase.nick_name = restdatas.player_info.nick_name;
            playerBase.gold = restdatas.player_info.gold;
            playerBase.head_icon = restdatas.player_info.head_icon;
            playerBase.level = restdatas.player_info.level;
            playerBase.vip_level = restdatas.player_info.vip_level;
            playerBase.city = restdatas.player_info.city;
            if (IsReverse)
            {
                playerBase.station = ReservePlayerSeat(restdatas.pos);
            }
            else
            {
                playerBase.station = restdatas.pos;
            }
            PlayerDatas.Add(playerBase);
            simpleDispatch(PlayerEvent.PlayerGetIn, playerBase);
        }

        protected internal void PlayerGetOut(foundation.EventX obj)
        {
            var restdatas = (Assets.Scripts.NetWork.SDModel.PlayerExit)obj.mData;
            // Scans the whole list and keeps the last matching index, and only that one entry is
            // removed. The exit event is dispatched even when the id was not found.
            int index = -1;
            foreach (var item in PlayerDatas)
            {
                if (item.roleId == restdatas.playerid)
                {
                    index = PlayerDatas.IndexOf(item);
                }
            }
            if (index >= 0)
            {
                PlayerDatas.RemoveAt(index);
            }
            simpleDispatch(PlayerEvent.PlayerGetOut, restdatas.playerid);
        }

        void OtherPlayersShoot(foundation.EventX obj)
        {
            // Forwards another player's fire result unchanged as OtherPlayersNoamlShoot.
            var restdata = (PBFireRes) obj.mData;
            simpleDispatch(PlayerEvent.OtherPlayersNoamlShoot, restdata);
        }
       
        void RoobotController(foundation.EventX obj)
        {
            // Re-dispatches robot control data as RobbotControl before logging its action and
            // multiplier.
            var restdatas = (Assets.Scripts.NetWork.SDModel.PBControl)obj.mData;
            simpleDispatch(PlayerEvent.RobbotControl,restdatas);
            GameDebug.LogGame("机器人：" + restdatas.playerId + ",行为：" + restdatas.action_id + ",倍数：" + restdatas.bomb_times);
        }
        /// <summary>
        /// Sized for four seats, matching the four positions ReservePlayerSeat handles.
        /// </summary>
        public PlayerItem[] PlayerItem;

        public List<PlayerBase> PlayerDatas;

        /// <summary>
        /// Starts as the logged-in roleId and is reassigned to the same value when the roster
        /// arrives.
        /// </summary>
        public long MyPlayerId;
        public int  MySeat;//我在座位的坐标
        public bool IsReverse;//是否反转
        public bool InitSucced;//是否已经成功从服务器获取了位置数据

        /// <summary>
        /// 使用基础场地乘基础子弹数
        /// </summary>
        public int BulletConst;
        /// <summary>
        /// 房间类型
        /// </summary>
        public RoomType RoomType;

        /// <summary>
        /// A custom numeric format chosen per room. For example, 1.5 gives "1.500" under "#0.000"
        /// and "1.50" under "#0.00".
        /// </summary>
        public string KeepDecimalPlaces;


        private void Update()
        {
            
        }
        public void CleanPlayerDatas()
        {
            // Empties only the player list; fish are cleared separately in ReConectRoom.
            PlayerDatas.Clear();
        }
        /// <summary>
        /// 根据playerid获取对应的座位
        /// </summary>
        public int PlayerIdToSeatId(long playerid)
        {
            // Returns the station of the first entry with that roleId, already reversed if
            // IsReverse was set, or -1 when nothing matches.
            foreach (var item in PlayerDatas)
            {
                if (item.roleId == playerid)
                {
                    return item.station;
                }
            }
            return -1;
        }

        /// <summary>
        /// 根据playerid获取对应的玩家信息
        /// </summary>
        public PlayerBase FindPlayerDataById(long playerid)
        {
            // Returns the first entry with that roleId, or null when the player is not in
            // PlayerDatas.
            foreach (var item in PlayerDatas)
            {
                if (item.roleId == playerid)
                {
                   return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The local check sits inside the loop, so an empty PlayerDatas yields Other even for
        /// MyPlayerId. A matching player who is not a robot also yields Other.
        /// </summary>
        public PlayerType IsLocalPlayerOrRobotShoot(long id)
        {
            foreach (var item in PlayerDatas)
            {
                if(id == MyPlayerId)
                {
                    return PlayerType.Local;
                }
                if (id == item.roleId && item.isrobot)
                {
                    return PlayerType.Robot;
                }
            }
            return PlayerType.Other;
        }


        /// <summary>
        /// 将玩家的坐标进行反转1和3，2和4
        /// </summary>
        private int ReservePlayerSeat(int seat)
        {
            // Seats outside 1 to 4 map to -1. Applying the mapping twice returns the original
            // seat, e.g. 2 → 4 → 2.
            switch (seat)
            {
                case 1:
                    return 3;
                case 2:
                    return 4;
                case 3:
                    return 1;
                case 4:
                    return 2;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Unity focus callback. Every regain of focus runs a full ReConectRoom, which clears
        /// players and fish and resends cmd 1000.
        /// </summary>
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                ReConectRoom();
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }
    }
}
