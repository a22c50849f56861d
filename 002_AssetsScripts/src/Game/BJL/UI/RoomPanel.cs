/*
 * Lobby panel that lists tables in one of two modes. Mode 1 shows Roomitem_ cards in a grid; mode
 * 2 shows Piliangitem cards in a scroll view. SetRoomdata adds one pooled card per call to the
 * current mode's dictionary and destroys the other mode's cards. The toggles call SendRoom(1) or
 * SendRoom(2), guarded by the IsOnWumipai and IsOnPiliang flags that SetRoomdata sets. Bet and
 * settlement messages reach cards by room id, and GoldText shows the balance divided by 1000 less
 * the player's own bets. Back, rule and scene-switch buttons are also wired here.
 */
using System;
using System.Collections.Generic;

using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Scripts.NetWork.BJL;
using Assets.Scripts.NetWork;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Tools;

namespace Assets.Scripts.Game.BJL.UI
{
    public class RoomPanel : NBasePanel
    {
        public BaseScrollView roomView;

        /// <summary>
        /// Mode 1 cards mapped to the data they were built from; PLlistdata does the same for mode
        /// 2 cards.
        /// </summary>
        private Dictionary<GameObject, RoomitemData_> WMPlistdata = new Dictionary<GameObject, RoomitemData_>();
        private Dictionary<GameObject, RoomitemData_> PLlistdata = new Dictionary<GameObject, RoomitemData_>();
        public ScrollRect scroll_;
        public Button BtnBack;
        public Text GoldText;
        public Toggle BtnWumipai;
        public Toggle BtnPiliang;
        public GameObject Parent_;
        public  Button BtnSwitch;
        public Button BtnRule;
        public GameObject ChipParent;
        /// <summary>
        /// Cell x size of the grid under roomView, read once in Awake; Setsize scales every card
        /// from it.
        /// </summary>
        private float GridY;
        /// <summary>
        /// A true flag means turning that toggle on should request its mode. SetRoomdata sets the
        /// flag of the mode now shown to false, so re-selecting it sends nothing.
        /// </summary>
        private bool IsOnWumipai;
        private bool IsOnPiliang = true;
        public int IsDrag=0;
        [HideInInspector]
        public ScrollRect Dragobj;

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        void Awake()
        {
            BtnSwitch.gameObject.SetActive(false);
            GoldText.text = "";
            // Reads the grid on roomView's first grandchild. This must run before any Setsize
            // call.
            GridY = roomView.transform.GetChild(0).GetChild(0).GetComponent<GridLayoutGroup>().cellSize.x;
            Dragobj = roomView.GetComponent<ScrollRect>();
        }

        protected override void OnStart()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            BtnBack.onClick.AddListener(OnBtnBack);
            BtnWumipai.onValueChanged.AddListener(OnBtnWumipai);
            BtnPiliang.onValueChanged.AddListener(OnBtnPiliang);
            BtnSwitch.onClick.AddListener(OnBtnswitch);
            if (BtnRule != null)
            {
                BtnRule.onClick.AddListener(OnBtnRule);
            }
            // On a horizontal iPhone X layout the panel moves 50 units right.
            if (GameSingle<GameUIManager>.Instance.Is_Horizontal && DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetComponent<RectTransform>().anchoredPosition.x + 50, gameObject.transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        public void setgold(float value)
        {
            // Value is in thousandths: 1500 shows as "1.50".
            GoldText.text = (value / 1000).ToString("#0.00");
        }
        /// <summary>
        /// Setting isOn raises onValueChanged, so this runs OnBtnPiliang when the toggle was off.
        /// </summary>
        public void settoggle_2()
        {
            if (BtnWumipai != null && BtnPiliang != null)
            {
                // It is also the cancel action of the leave dialog, turning the batch toggle back
                // on.
                BtnPiliang.isOn = true;
                UGUITool.StopWaiting();
            }
        }
        public void settoggle_1()
        {
            if (BtnWumipai != null && BtnPiliang != null)
            {
                BtnWumipai.isOn = true;
                UGUITool.StopWaiting();
            }
        }
        private void OnBtnBack()
        {
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }


        private void OnBtnWumipai(bool ison)
        {
            GameDebug.Log(string.Format("toggle OnBtnWumipai {0}", ison));
            if (ison == true)
            {
                // Count_pos also rises when settoggle_1 or settoggle_2 turn a toggle on.
                GameSingle<GameUIManager>.Instance.Count_pos++;
                if (IsOnWumipai)
                {
                    // If GetRoombets is true the mode switches at once. Otherwise a dialog asks
                    // first: confirm sends SendRoom(1), cancel calls settoggle_2.
                    if (GetRoombets())
                    {
                        GameSingle<GameUIManager>.Instance.SendRoom(1);
                    }
                    else
                    {
                        UGUITool.ShowDoubleMessage("您当前已在批量房间下注，退出当前房间系统会自动帮您托管，不影响金币结算，确定离开此房间?", () =>
                        {
                            GameSingle<GameUIManager>.Instance.SendRoom(1);
                        }, settoggle_2);
                    }
                }
                GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.click, -1);
            }
        }



        private void OnBtnPiliang(bool ison)
        {
            GameDebug.Log(string.Format("toggle OnBtnPiliang {0}", ison));
            if (ison == true)
            {
                GameSingle<GameUIManager>.Instance.Count_pos++;
                if (IsOnPiliang)
                {
                     GameSingle<GameUIManager>.Instance.SendRoom(2);
                }
                GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.click, -1);
            }
        }

        public void OnBtnswitch()
        {
            var _name = SceneManager.GetActiveScene();
            // Loads the other orientation's scene, based on the active scene's name.
            if (_name.name == "BJL_Vertical"){
                AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.BJL_Horizontal);  
            }
            else
            {   
                AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.BJL_Vertical);
            }
        }

        public void SetRoomdata(PBBjlDesk data, int roomid, int count, int Type = 1)
        {
            // Each call adds one card; count is the total card count, which Setsize uses.
            if (Type == 1)
            {
                settoggle_1();
                if(PLlistdata!=null)
                {
                    foreach (var item in PLlistdata)
                    {
                        // Cards of the other mode are destroyed, not returned to the pool.
                        GameObject.Destroy(item.Key);
                    }
                    PLlistdata.Clear();
                }
                var _pre = ResourcePath.BJL.Prefab + "Roomitem_";

                IsOnWumipai = false;
                IsOnPiliang = true;
                RoomitemData_ _RoomitemData = new RoomitemData_()
                {
                    RoomID = data.deskId,
                    RoomRule = data.limitRed,
                    Time_ = data.time,
                    Data = data.history,
                    state = data.state,
                };
                scroll_.gameObject.SetActive(false);
                Parent_.GetComponent<GridLayoutGroup>().enabled = true;
                GameObject go = GameSingle<GamePoolManager>.Instance.GetPool(_pre, Vector3.one, Parent_.transform);
                // The pool may hand back a card already in the map; its old data entry is then
                // kept.
                if (!WMPlistdata.ContainsKey(go))
                {
                    WMPlistdata.Add(go, _RoomitemData);
                }
                // The room id is passed apart from data.deskId.
                go.GetComponent<Roomitem_>().RefreshChildData_(_RoomitemData, roomid);
                Setsize(go, count);

            }
            else
            {
                if (WMPlistdata != null)
                {
                    foreach (var item in WMPlistdata)
                    {
                        GameObject.Destroy(item.Key);
                    }
                    WMPlistdata.Clear();
                }
                var _pre = ResourcePath.BJL.Prefab + "Piliangitem_";
                // The flags are set before settoggle_2, so the toggle event it raises sees
                // IsOnPiliang false and does not request mode 2 again.
                IsOnWumipai = true;
                IsOnPiliang = false;
                settoggle_2();
                RoomitemData_ _RoomitemData = new RoomitemData_()
                {
                    RoomID = data.deskId,
                    RoomRule = data.limitRed,
                    Time_ = data.time,
                    Data = data.history,
                    state = data.state,
                    ChipInfo_=data.chipInfo
                };
                scroll_.gameObject.SetActive(true);
                Parent_.GetComponent<GridLayoutGroup>().enabled = true;
                // Batch cards go into the scroll view's content, not Parent_.
                GameObject go = GameSingle<GamePoolManager>.Instance.GetPool(_pre, Vector3.one, scroll_.transform.GetChild(0).GetChild(0).transform);
                if (!PLlistdata.ContainsKey(go))
                {
                    PLlistdata.Add(go, _RoomitemData);
                }
                go.GetComponent<Piliangitem>().RefreshChildData_(_RoomitemData);
                Setsize(go, count);
            }
        }

        public void RoomBetsData(int roomid, int pos, int value, bool IsReconnect, bool IsMine)
        {
            // Only mode 2 cards show bets; every card with a matching room id is updated.
            foreach (var item in PLlistdata)
            {
                if (item.Value.RoomID == roomid)
                {
                    item.Key.GetComponent<Piliangitem>().SetText(pos, value, IsMine);
                }
            }
            // An own bet is deducted from the balance text itself, so the text must hold a number.
            // Reconnect replays skip the deduction so old bets are not subtracted twice.
            if (!IsReconnect && IsMine)
                GoldText.text = (float.Parse(GoldText.text) - value).ToString("#0.00");
        }

        public void RoomSettlement(object PBBjlResult_m)
        {
            // The message must be a PBBjlResult, or this cast throws.
            PBBjlResult _msg = (PBBjlResult)PBBjlResult_m;
            // Type 1 goes to grid cards and type 2 to batch cards; other types are ignored.
            if (_msg.type == 1)
            {
                if (WMPlistdata != null)
                {
                    foreach (var item in WMPlistdata)
                    {
                        // Skips keys whose card object has been destroyed.
                        if (item.Key != null)
                        {
                            if (item.Value.RoomID == _msg.roomId)
                            {
                                item.Key.GetComponent<Roomitem_>().GameStart(PBBjlResult_m);
                            }
                        }
                    }
                }
            }
            else if (_msg.type == 2)
            {
                if (PLlistdata != null)
                {
                    foreach (var item in PLlistdata)
                    {
                        if (item.Key != null)
                        {
                            if (item.Value.RoomID == _msg.roomId)
                            {
                                item.Key.GetComponent<Piliangitem>().GameStart(PBBjlResult_m);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 规则界面
        /// </summary>
        public void OnBtnRule()
        {
            GameSingle<GameUIManager>.Instance.OpenPanel(BJLPanelType.RulePanel); //打开规则信息
        }

        /// <summary>
        /// Returns the first batch card for the room, or null.
        /// </summary>
        public GameObject GetRoomidOutRoom(int roomid)
        {
            foreach (var item in PLlistdata)
            {
                if (item.Value.RoomID == roomid)
                    return item.Key;
            }
            return null;
        }

        /// <summary>
        /// True only if every batch card has isbets set. It is also true when there are no batch
        /// cards.
        /// </summary>
        public bool GetRoombets()
        {
            bool _bool = true;
            foreach (var item in PLlistdata)
            {
                if (!item.Key.GetComponent<Piliangitem>().isbets)
                    return false;
                _bool = true;
            }
            return _bool;
        }
        private void Setsize(GameObject go,int count)
        {
            float y = 0;
            // The scale factor is canvas height over card height; for example 1080 / 540 = 2. This
            // needs an object named "Canvas" in the scene.
            y = (GameObject.Find("Canvas").GetComponent<RectTransform>().rect.height) /
                (go.GetComponent<RectTransform>().rect.height);
            // GridY * (y - 1) + GridY equals GridY * y, so with GridY 540 and y 2 the cell width
            // is 1080.
            go.transform.parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(GridY * (y - 1) + GridY, go.transform.parent.GetComponent<GridLayoutGroup>().cellSize.y);
            // The factor multiplies the card's current scale, so each call scales the card again.
            go.transform.localScale=new Vector3(y* go.transform.localScale.x, y * go.transform.localScale.y,1);
            // The container width uses the card's scaled rect width times count, for example 540
            // * 2 * 4 = 4320.
            go.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2((go.GetComponent<RectTransform>().rect.width) * go.transform.localScale.x * count, go.GetComponent<RectTransform>().rect.height);  
        }
    }

    /// <summary>
    /// 房间信息
    /// </summary>
    public class RoomitemData
    {
        /// <summary>
        /// Plain data holder with no behavior; the panel above builds RoomitemData_ instead.
        /// </summary>
        public string RoomID;
        public string RoomRule;
        public int Time_;
        public int[] ZhanJiData_;
    }
}
