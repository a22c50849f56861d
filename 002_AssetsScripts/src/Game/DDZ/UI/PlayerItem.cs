/*
 * Shows one seat at the card table: name, gold, avatar, frame, VIP badge, city, multiplier,
 * remaining-card count and an animated landlord marker. UpdateData copies a PlayerBase into the
 * labels and keeps it for the head-click popup. DDZManager's "PlayerGetOut" event hides the seat
 * whose id matches. Clicking another player's head takes a pooled info popup, takes it back from
 * any seat still holding it, and registers it with the manager's player panel so DeskPanel can
 * close it.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Tools;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Module.Common.Manager;
using foundation;

namespace  Assets.Scripts.Game.DDZ.UI
{
    public class PlayerItem : MonoBehaviour
    {
        public Image headimg;
        public Image headvip;
        public Image vip;
        public GameObject Landlord;
        public Text Name;
        public Text gold;
        public Text Geographical;
        public Text Beishu;
        public long id;
        public GameObject pos;
        public  PlayerBase m_PlayerBase;
        public int Mystation;
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private float rate = 1000;
        public ShowEffectItem ShowEffectItem_;
        private bool isupdata = true;
        public Transform StartingPos, EndPos;
        public Text CardText;
        public bool IsOpenInfo;
        public GameObject PlayerInfo;
        public int sex;
        private void Awake()
        {
            // Subscribed in Awake; OnDestroy does not unsubscribe.
            GameSingle<DDZManager>.Instance.addEventListener("PlayerGetOut", PlayerGetout);
            Landlord.SetActive(false);
                CardText.text ="";
            Beishu.text = "";

        }
        private void OnDestroy()
        {
        }
        /// <summary>
        /// 更新人物數據
        /// </summary>
        /// <param name="userInfo"></param>
        public void UpdateData(PlayerBase userInfo)
        {
            m_PlayerBase = userInfo;
            Name.text = userInfo.nick_name;
            // gold is in thousandths, so 12500 shows as "12.50". UpdataGold later parses this text
            // back.
            gold.text = (userInfo.gold / 1000d).ToString("#0.00");
            // The frame, icon and VIP sprites are loaded by appending the player's numeric field
            // to a fixed asset path.
            headvip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + userInfo.head_frame);
            headimg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + userInfo.head_icon);
            vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + userInfo.vip_level);
            Geographical.text = userInfo.city;
            id = userInfo.roleId;
            Mystation = userInfo.station;
            //重置庄家
            Landlord.SetActive(false);
            sex = userInfo.sex;
        }
        /// <summary>
        /// 跟新倍率
        /// </summary>
        /// <param name="beishu"></param>
        public void UpdateBeishu(long beishu)
        {
            // A missing Beishu label makes this method report to DDZManager through
            // setgamesenes(true) and return without updating anything.
            if (Beishu==null)
            {
                Debug.Log("|为空*************|" + beishu);
                GameSingle<DDZManager>.Instance.setgamesenes(true);
                return;
            }
            Beishu.text =beishu.ToString();

        }
        private void PlayerGetout(EventX obj)
        {
            // The event payload must be a boxed long; any other type makes the cast throw.
            long id = (long)obj.mData;
            if (this.id==id)
            {
                gameObject.SetActive(false);
            }
        }
        //跟新籌碼
        public void UpdataGold(long goldvalue)
        {
            float value = goldvalue / 1000.0f;
            GameDebug.LogGreen("加了多少钱" + value);
            // Adds to the value already displayed, so it relies on gold.text holding a number. For
            // example, "12.50" plus 2500 gives "15.00".
            gold.text = (float.Parse(gold.text) + value).ToString("#0.00");
        }

        #region 地主标志
        /// <summary>
        /// 设置地主
        /// </summary>
        public void SetLandlord(bool IsDomove=true)
        {
            // The animated path grows the marker to 1.3 over 0.5 s at StartingPos. It then shrinks
            // back to 1 while sliding to EndPos, both over 0.5 s. The non-animated path places it
            // at EndPos directly.
            Landlord.SetActive(true);
            if (IsDomove)
            {
                Landlord.transform.localPosition = StartingPos.transform.localPosition;
                Landlord.transform.DOScale(1.3f, .5f).OnComplete(() =>
                {
                    Landlord.transform.DOScale(1f, .5f);
                    Landlord.transform.DOLocalMove(EndPos.localPosition, .5f);
                });
            }else
            {
                Landlord.transform.localPosition = EndPos.localPosition;
            }
        }
        //更新牌数
        public void SetCardSum(long value)
        {
            // -1 hides the count by scaling its parent to zero, so the layout keeps its space.
            if (value == -1)//隐藏
            {
                CardText.transform.parent.transform.localScale = new Vector3(0, 0, 0);
            }
            else
            {
                CardText.transform.parent.transform.localScale = new Vector3(1, 1, 1);
                CardText.text = value.ToString();
            }
        }

        #endregion

        public void Start()
        {
            // The click Button is added at runtime, so the head prefab does not need one.
            headimg.gameObject.AddComponent<Button>();
            headimg.gameObject.GetComponent<Button>().onClick.AddListener(Onheadimg);
        }
        private void Onheadimg()
        {
            // Nothing happens for the local user or before UpdateData has run.
            if (m_PlayerBase != null && id != CommonManager.UserId )
            {
                if (PlayerInfo == null || !PlayerInfo.activeSelf)
                {
                    // The pool can hand back a popup that another seat still refers to.
                    GameObject newplayerinfo = GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/PlayerInfoItem", Vector3.zero, pos.transform);
                    PlayerInfo = newplayerinfo;
                    //判断是否有坐标走错位置的玩家信息
                    for (int i = 0; i < UnityEngine.Object.FindObjectsOfType<PlayerItem>().Length; i++)
                    {
                        if (UnityEngine.Object.FindObjectsOfType<PlayerItem>()[i].PlayerInfo!=null)
                        {
                            if (newplayerinfo== UnityEngine.Object.FindObjectsOfType<PlayerItem>()[i].PlayerInfo)
                            {
                                UnityEngine.Object.FindObjectsOfType<PlayerItem>()[i].PlayerInfo = null;
                                break;
                            }
                        }
                    }
                    PlayerInfo = newplayerinfo;
                    PlayerInfo.GetComponent<LHDPlayerInfoItem>().SetData(m_PlayerBase, 0, pos.transform);
                        NuiTool.RefreshRectTransFrom(PlayerInfo, pos.gameObject);
                    // Registering the popup makes the manager's count non-zero, which DeskPanel
                    // uses to enable its close click-catcher.
                    GameSingle<DDZManager>.Instance.playerPanel_.AddPlayerInfoObj(PlayerInfo);
                }
            }
        }
       
    }
}
