using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// Scene references for the ready-hand tip and the choice pickers that GameState shows.
    /// </summary>
    public class GameTip : UIBase
    {
        /// <summary>
        /// 听牌提示面板
        /// </summary>
        public GameObject ting_tip;
        /// <summary>
        /// 选择面板-底
        /// </summary>
        public GameObject select_bg;
        /// <summary>
        /// 选择吃的预置体
        /// </summary>
        public GameObject select_chi;
        /// <summary>
        /// 选择杠的预置体
        /// </summary>
        public GameObject select_gang;
        /// <summary>
        /// 吃的预置体
        /// </summary>
        public HeapCard chi;
        /// <summary>
        /// 杠的预置体
        /// </summary>
        public HeapCard gang;
    }
}
