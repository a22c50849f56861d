/*
 * Shows the players seated at the table and answers lookups by role id. UpdateUser and Updatethis
 * fill the player slots and record each new role id in playerDict. Other code then uses that map
 * to find a player's slot object or its MoveObj, and unknown ids fall back to the Other button.
 * MoveXingXing clones the star image once per bet region and flies it to that region;
 * Clone_Xingxing_Dic destroys all of these clones. A separate list keeps at most seven pooled info
 * objects and refreshes the desk panel on each change.
 */
using Assets.Scripts.Core.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Game.BJL.Manager;
using DG.Tweening;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.SDModel;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Tools;

namespace Assets.Scripts.Game.BJL.UI
{
    public class PlayerPanel : NBasePanel
    {

        /// <summary>
        /// Oldest object first; AddPlayerInfoObj keeps this at seven entries by returning the
        /// oldest to the pool.
        /// </summary>
        public List<GameObject> m_PlayerInfoObj = new List<GameObject>();
       
        /// <summary>
        /// UpdateUser fills slots from index 0 and Updatethis always uses index 4, so the array
        /// needs at least five entries and info must not be longer than it.
        /// </summary>
        public BJLplayeritem[] player;

        public GameObject Other;

        public GameObject ChipParent;

        /// <summary>
        /// Nothing in this class removes entries, so the first slot recorded for a role id stays
        /// its slot.
        /// </summary>
        public Dictionary<long , BJLplayeritem> playerDict = new Dictionary<long , BJLplayeritem>();

        /// <summary>
        /// 星星速度
        /// </summary>
        private float XingXingSpeed = 1.0f;
        /// <summary>
        /// 星星
        /// </summary>
        public Image XingXing;
        /// <summary>
        /// 下注区域闪连接
        /// </summary>
        public Dictionary<int, Image> Xingxing_Dic = new Dictionary<int, Image>();

        /// <summary>
        /// 玩家信息面板
        /// </summary>
        public GameObject m_PlayerMinInfiPanel;

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            UGUIEventTriggerListener.Get(Other).onClick += OnOther;
        }

        private void Awake()
        {
            // Other stays hidden until UpdateUser has placed the players.
            Other.SetActive(false);
        }

        /// <summary>
        /// 更新玩家数据
        /// </summary>
        /// <param name="info"></param>
        public void UpdateUser(PlayerBase[] info, bool isInit)
        {
            // On init every slot is hidden first, so slots past info.Length stay hidden. Otherwise
            // seats from an earlier update would stay visible.
            if (isInit)
            {
                for (int i = 0; i < player.Length; i++)
                {
                    player[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < info.Length; i++)
            {
                player[i].gameObject.SetActive(true);
                // Seats here are passed as 1-based numbers, while Updatethis passes 0.
                player[i].UpdateData(info[i], i + 1);
                // A role id that is already mapped keeps its earlier slot, even if it is now shown
                // in a different one.
                if (!playerDict.ContainsKey(info[i].roleId))
                    playerDict.Add(info[i].roleId, player[i]);
            }
            Other.gameObject.SetActive(true);
        }

        public void Updatethis(PlayerBase info)
        {
            // Slot 4 is filled apart from the list in UpdateUser, with seat number 0.
            player[4].gameObject.SetActive(true);
            player[4].UpdateData(info, 0);
            if (!playerDict.ContainsKey(info.roleId))
                playerDict.Add(info.roleId, player[4]);
           
        }
        /// <summary>
        /// 排行榜界面
        /// </summary>
        private void OnOther(GameObject go)
        {
            // Asks for the player list before the Online panel opens.
            GameSingle<GameUIManager>.Instance.Sendplaylist();
            GameSingle<GameUIManager>.Instance.OpenPanel(BJLPanelType.Online); //打开排行信息
            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.click, -1);
            
        }
        /// <summary>
        /// 获取玩家
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BJLplayeritem GetPlayeritemId(long id)
        {
            if (playerDict.ContainsKey(id))
            {
                return playerDict[id];
            }
            return null;
        }
        /// <summary>
        /// 获取玩家位置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GameObject GetPlayerById(long id)
        {
            // Unknown ids get the Other button instead of null, so callers always get a position.
            // GetPlayeritemId returns null in that case.
            if (playerDict.ContainsKey(id))
                return playerDict[id].gameObject;
            return Other;
        }
        /// <summary>
        /// 星星飞向下注区域
        /// </summary>
        /// <param name="region"></param>
        public void MoveXingXing(int region)
        {
            Image obj = null;
            // Only one star is made per region, so repeat calls for the same region do nothing
            // until the clones are cleared.
            if (Xingxing_Dic.Count == 0 || !Xingxing_Dic.ContainsKey(region))
            {
                // The template is made active just for the copy, so the clone starts active; the
                // template is then hidden again.
                XingXing.gameObject.SetActive(true);
                obj = GameObject.Instantiate(XingXing);
                obj.transform.SetParent(XingXing.transform.parent.transform);
                obj.transform.position = XingXing.transform.position;
                obj.transform.localScale = XingXing.transform.localScale;
                XingXing.gameObject.SetActive(false);
                // Region is 1-based: region 1 flies to BetsRegion[0], aiming at its second child.
                // The move lasts XingXingSpeed seconds, then the star is turned to -72 degrees.
                obj.transform.DOMove(GameSingle<GameUIManager>.Instance.DeskPanel_.BetsRegion[region-1].transform.GetChild(1).transform.position, XingXingSpeed).OnComplete(() =>{

                        obj.transform.localRotation=Quaternion.Euler(new Vector3(0, 0, -72.0f));

                });
                if (!Xingxing_Dic.ContainsValue(obj))
                    Xingxing_Dic.Add(region, obj);
            }

        }

        /// <summary>
        /// Destroys every star clone and empties the map, so the next MoveXingXing for any region
        /// spawns a fresh star.
        /// </summary>
        public void Clone_Xingxing_Dic()
        {
            if (Xingxing_Dic.Count != 0)
            {
                foreach (var item in Xingxing_Dic.Values)
                {
                    GameObject.Destroy(item.gameObject);
                }
                Xingxing_Dic.Clear();
            }
        }

        /// <summary>
        /// Returns null for ids with no slot.
        /// </summary>
        public GameObject GetPlayerIdMove(long id)
        {
            if (playerDict.ContainsKey(id))
                return playerDict[id].MoveObj;
            return null;
        }


        public void AddPlayerInfoObj(GameObject _obj)
        {
            m_PlayerInfoObj.Add(_obj);
            // On the eighth entry the oldest is pooled again, which keeps seven. Both paths end in
            // OnPlayerInformation.
            if (m_PlayerInfoObj.Count > 7)
                RemovePlayerInfoList();
            else
                GameSingle<GameUIManager>.Instance.DeskPanel_.OnPlayerInformation();
        }

        public void RemovePlayerInfoList()
        {
            // Requires a non-empty list.
            var _obj = m_PlayerInfoObj[0];
            m_PlayerInfoObj.RemoveAt(0);
            GameSingle<GamePoolManager>.Instance.IntoPool(_obj.gameObject);
            GameSingle<GameUIManager>.Instance.DeskPanel_.OnPlayerInformation();
        }

    }
}
