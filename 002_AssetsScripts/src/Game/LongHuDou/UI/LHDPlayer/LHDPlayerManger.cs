/*
 * Keeps a capped, oldest-first list of player info GameObjects and tells the LHDManger singleton
 * to refresh after each change. Adding an eighth item evicts the oldest into the object pool.
 * Every add dispatches "PlayerInformation" exactly once, either directly or through the remove
 * path. LHDPlayerEvent is an EventX subtype that carries a refresh event name.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Tools;
using foundation;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDPlayer
{
    // 龙虎斗玩家事件类
    public class LHDPlayerEvent : EventX
    {
        // 刷新玩家界面
        public const string RefreshPlayerInfo = "ShowPlayerInfo";

        public LHDPlayerEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles) { }
    }


    public class LHDPlayerManger : GameSingle<LHDPlayerManger>
    {
        /// <summary>
        /// Index 0 is the oldest item. Init creates it empty, and AddPlayerInfoItemList keeps it at
        /// seven entries or fewer.
        /// </summary>
        public List<GameObject> PlayerInfoItemList;

        protected override void Init()
        {
            PlayerInfoItemList =  new List<GameObject>();
        }
        protected override void OnReset()
        {

        }

        public void AddPlayerInfoItemList( GameObject _obj )
        {
            PlayerInfoItemList.Add( _obj );

            // Adding an eighth item makes Count 8, so RemovePlayerInfoItemList pools index 0 and
            // Count drops back to 7. That path dispatches itself, so the else branch avoids a
            // second dispatch.
            if (PlayerInfoItemList.Count > 7)
            {
                RemovePlayerInfoItemList();
            }
            else
            {
                GameSingle<LHDManger>.Instance.simpleDispatch( "PlayerInformation",null );
            }
        }

        public void RemovePlayerInfoItemList( )
        {
            // On an empty list nothing is pooled, but the refresh dispatch below still fires.
            if (PlayerInfoItemList.Count > 0)
            {
                GameObject _obj = PlayerInfoItemList[ 0 ];
                PlayerInfoItemList.RemoveAt(0);
                // The item goes back to GamePoolManager for reuse instead of being destroyed.
                GameSingle<GamePoolManager>.Instance.IntoPool(_obj.gameObject);
            }
            GameSingle<LHDManger>.Instance.simpleDispatch( "PlayerInformation",null );
        }
    }
}
