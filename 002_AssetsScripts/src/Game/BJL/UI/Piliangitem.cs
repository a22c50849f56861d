/*
 * Drives one table tile in a batch-room list of a baccarat game. It shows the room name, rule,
 * betting countdown, per-position bet totals, and a bead plate plus four road grids built from the
 * table's result history. RefreshChildData_ must run first: it calls Init to create the road
 * dictionaries and pooled cells and hook the bet and forecast buttons, then SetRoomData starts the
 * countdown and draws the history. Each result is an int whose ones digit is the outcome (1, 2 or
 * 3) and whose tens digit is a pair marker, which GetNum and GetNumS split apart. GameStart
 * appends each new outcome to ZhanJiData_, then after a delay redraws the roads and restarts the
 * countdown, while SetText and OnCollectingChips update bet totals and settle chips. The implement
 * flag, set by InitCountDown and cleared by Update when the slider empties, decides whether OnBets
 * sends a bet.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.BJL;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Game.BJL.UI
{

    /// <summary>
    /// Its OnInit, OnRemove, OnStart, OnReceived and RefreshChildData overrides are empty; setup
    /// runs through Awake and RefreshChildData_ instead.
    /// </summary>
    public class Piliangitem : ViewItem
    {
        /// <summary>
        /// 房间id
        /// </summary>
        private int Roomid;
        /// <summary>
        /// 房间名
        /// </summary>
        public Text RoomID_Text;
        /// <summary>
        /// 房间规则
        /// </summary>
        public Text Roomrule;
        /// <summary>
        /// 房间状态
        /// </summary>
        public Text Roomstate;
        /// <summary>
        /// 计时
        /// </summary>
        private float currentTime;
        private float coolingTimer = 2f;
        /// <summary>
        /// 计时开关
        /// </summary>
        public bool implement = false;
        /// <summary>
        /// 倒计时
        /// </summary>
        public Slider cooling;
        /// <summary>
        /// 倒计时计算
        /// </summary>
        private float SumTime = 20f;

        public Image PlayAmt_img;

        /// <summary>
        /// Prefab paths handed to the pool manager; big-road cells come from the first, and the
        /// three other road grids all share the second.
        /// </summary>
        private string m_DLpath = ResourcePath.BJL.Prefab + "DLitem_";
        private string m_DyzYyXlpath = ResourcePath.BJL.Prefab + "DyzYyXlItem_";

        /// <summary>
        /// Chips shown on this table; OnCollectingChips flies half of them to the player's seat,
        /// and OnCollectingChips_ pools the rest and empties the list.
        /// </summary>
        public List<ChipItem> m_Chips = new List<ChipItem>();
        private float m_Shoutime = 1f;

        /// <summary>
        /// Gates the forecast buttons; GameStart clears it and sets it again when its 3-second
        /// scale tween completes.
        /// </summary>
        private bool isinput = true;

        public bool isbets = true;

        public Text xiandui_text;//闲对注码
        public Text xian_text;//闲注码
        public Text he_text;//和注码
        public Text zhuang_text;//庄注码
        public Text zhuangdui_text;//庄对注码

        public Text this_xiandui_text;//闲对自己下注注码
        public Text this_xian_text;//闲自己下注注码
        public Text this_he_text;//和自己下注注码
        public Text this_zhuang_text;//庄自己下注注码
        public Text this_zhuangdui_text;//庄对自己下注注码

        public Settlementitem Settlementitem_;

        private BJLShort m_BJLShort;

        /// <summary>
        /// Each road dictionary maps a slot index to its pooled cell; Init fills fixed counts, and
        /// the Get methods add slots on demand when a road grows past them.
        /// </summary>
        private Dictionary<int, DLitem> DL_Dictionary;//大路
        private Dictionary<int, DyzYyXlItem> DYZ_Dictionary;//大眼仔
        private Dictionary<int, DyzYyXlItem> YY_Dictionary;//小路
        private Dictionary<int, DyzYyXlItem> XL_Dictionary;//牙牙路

        public GameObject PZLParent;

        public GameObject DLContent;
        public GameObject DYZContent;
        public GameObject YYContent;
        public GameObject XLContent;

        public Text[] m_Txts;

        public GameObject ForecastLongBtn;
        public GameObject ForecastHuBtn;

        /// <summary>
        /// Outcome history for this table as ones-digit values; the forecast buttons copy it with
        /// one extra entry, and GameStart replaces it with a longer copy.
        /// </summary>
        public int[] ZhanJiData_;

        /// <summary>
        /// Tens digits (pair markers) of the history, filled by SetRoomData; GetNumS makes this
        /// null if any entry is 9 or less.
        /// </summary>
        private int[] DuiziData;

        public GameObject[] Buttons;

        public ScrollRect ScrollRect_;

        public Toggle toggle1;
        public Toggle toggle2;

        private float ValueX;

        public override void OnReceived(bool isMine)
        {
            
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// Resets all bet totals to 0 and hides the own-bet rows before any data arrives; SetText
        /// parses these texts as ints, so they must hold numbers.
        /// </summary>
        private void Awake()
        {
            InitText();

            if (toggle1 != null)
            {
                toggle1.gameObject.SetActive(false);
            }
            if (toggle2 != null)
            {
                toggle2.gameObject.SetActive(false);
            }
        }



        protected override void OnStart()
        {
        }

        private void SSS(GameObject obj)
        {
            GameDebug.Log("||");
        }

        protected override void RefreshChildData(object data)
        {

        }

        /// <summary>
        /// True when the history is only the single-zero array made for null data; SetZPL then
        /// draws nothing, and GameStart replaces that array instead of appending to it.
        /// </summary>
        private bool isone;

        /// <summary>
        /// Fills the tile from a RoomitemData_ object: rebuilds the road state through Init, loads
        /// the room data and history, then replays saved bets for this desk.
        /// </summary>
        public void RefreshChildData_(object data)
        {
            Init();
            RoomitemData_ roomitemData = (RoomitemData_)data;
            // With no history, a one-element array of 0 is used so that later copies and digit
            // splits have an array to work on; isone records that it holds no real result.
            if (roomitemData.Data == null)
            {
                isone = true;
                ZhanJiData_ = new int[1];
                roomitemData.Data = new int[1];
            }
            else
            {
                isone = false;
                ZhanJiData_ = roomitemData.Data;
            }

            SetRoomData(roomitemData.RoomID, roomitemData.RoomRule, roomitemData.Time_, roomitemData.state, roomitemData.Data);

           

            // ChipInfo_ can hold bets for every desk; only entries whose deskId matches this room
            // are passed to SendBetsData, with the final flag set to true.
            if (roomitemData.ChipInfo_ != null)
            {

                int _count = roomitemData.ChipInfo_.Length;
                GameDebug.Log(_count.ToString() + "断线重进下注信息");
                if (roomitemData.ChipInfo_.Length != 0)
                {
                    for (int i = 0; i < roomitemData.ChipInfo_.Length; i++)
                    {
                        if (roomitemData.ChipInfo_[i].deskId == Roomid)
                        {
                            GameSingle<GameUIManager>.Instance.SendBetsData(CommonManager.UserId, roomitemData.ChipInfo_[i].pos, roomitemData.ChipInfo_[i].chipId,
                              roomitemData.ChipInfo_[i].deskId, roomitemData.ChipInfo_[i].sum, true);
                        }
                    }
                }
            }

            // When this tile is the room last entered, the waiting indicator is stopped once its
            // data is loaded.
            if (Roomid == GameSingle<GameUIManager>.Instance.Lastroom)
            {
                UGUITool.StopWaiting(0);
            }
        }

        /// <summary>
        /// Drains the slider as value = 1 - currentTime / SumTime. After InitCountDown(15),
        /// currentTime starts at 5, so the slider reads about 0.75 on the first frame and reaches 0
        /// after 15 seconds; implement is then cleared and betting stops.
        /// </summary>
        void Update()
        {
            if (implement)
            {
                if (cooling.value != 0)
                {
                    currentTime += Time.deltaTime;
                    cooling.value = 1f - currentTime / SumTime;
                }
                else
                {
                    implement = false;
                }
            }
        }

        /// <summary>
        /// Writes 0 to every total and own-bet text; GameStart calls it when a round's result delay
        /// ends, so SetText counts each round from zero.
        /// </summary>
        public void InitText()
        {
            xiandui_text.text = 0.ToString();
            xian_text.text = 0.ToString();
            he_text.text = 0.ToString();
            zhuang_text.text = 0.ToString();
            zhuangdui_text.text = 0.ToString();

            this_xiandui_text.text = 0.ToString();
            this_xian_text.text = 0.ToString();
            this_he_text.text = 0.ToString();
            this_zhuangdui_text.text = 0.ToString();
            this_zhuang_text.text = 0.ToString();


            // The own-bet rows start hidden; SetText shows a row on the first own bet at that
            // position.
            this_xiandui_text.transform.parent.setActive(false);
            this_xian_text.transform.parent.setActive(false);
            this_he_text.transform.parent.setActive(false);
            this_zhuangdui_text.transform.parent.setActive(false);
            this_zhuang_text.transform.parent.setActive(false);
        }

        /// <summary>
        /// 局开始  
        /// </summary>
        /// <param name="PBBjlResult_m"> result =单局结果  cards[1] 闲牌 cards[0]庄牌 time 时间 可以用来做动画表现速度</param>
        public void GameStart(object PBBjlResult_m)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            isbets = true;

            PBBjlResult PBBjlResult_ = (PBBjlResult)PBBjlResult_m;

            // Each hand is read as three card values, cards[1] for 闲 and cards[0] for 庄, and the
            // settlement item animates them in a coroutine.
            if (PBBjlResult_.cards != null)
            {
                Settlementitem_.gameObject.SetActive(true);
                int[] _xian = new int[3] { PBBjlResult_.cards[1].cards.one, PBBjlResult_.cards[1].cards.two, PBBjlResult_.cards[1].cards.three };
                int[] _zhang = new int[3] { PBBjlResult_.cards[0].cards.one, PBBjlResult_.cards[0].cards.two, PBBjlResult_.cards[0].cards.three };
                StartCoroutine(Settlementitem_.SetxianData(_xian, _zhang, PBBjlResult_.result));
            }

            // Only the outcome digit is stored in the history, so a pair digit carried in result
            // reaches the bead plate through Twinkle but is not kept in ZhanJiData_. Example:
            // result 21 stores 1.
            int result_ = PBBjlResult_.result % 10;

            int[] _data;
            // The single-zero history is replaced by a one-entry array; otherwise the old history
            // is copied into an array one longer with the new outcome last, so {1,3} and result 2
            // give {1,3,2}.
            if (isone)
            {
                _data = new int[] { result_ };
                isone = false;
            }
            else
            {
                _data = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    _data[i] = ZhanJiData_[i];
                }
                _data[ZhanJiData_.Length] = result_;
            }
            ZhanJiData_ = _data;
            // The forecast buttons stay blocked until the 3-second tween below completes.
            isinput = false;
            // The colour tween only moves alpha from 0.99 to 1, so its main effect is to run the
            // callback after PBBjlResult_.time seconds.
            RoomID_Text.color = new Color(1.0f, 1.0f, 1.0f, 0.99f);
            RoomID_Text.DOColor(Color.white, PBBjlResult_.time).OnComplete(() =>
            {
                InitText();

                // Only the local user's entry in showPlayerResult is used, and its value is passed
                // as gold; if the user has no entry, OnCollectingChips is not called for this
                // round.
                for (int i = 0; i < PBBjlResult_.showPlayerResult.Length; i++)
                {
                    if (PBBjlResult_.showPlayerResult[i].key == CommonManager.UserId)
                    {
                        OnCollectingChips(Roomid, CommonManager.UserId, result_, PBBjlResult_.showPlayerResult[i].value);
                        break;
                    }
                }

                InitCountDown(GameSingle<GameUIManager>.Instance.gametime);
                StartSetTime(GameSingle<GameUIManager>.Instance.gametime);
                // The roads are redrawn from the new history's ones digits without forecast.
                // Twinkle gets the full result with IsSettlement true, so the flashing bead stays
                // on the plate afterwards.
                SetData(GetNumS(_data, 1), false);
                SetTxts(GetNumS(_data, 1));
                if (m_TwinkleRoutine != null) { StopCoroutine(m_TwinkleRoutine); }
                m_TwinkleRoutine = StartCoroutine(Twinkle(PBBjlResult_.result, true));
                GameSingle<GameUIManager>.Instance.IsInput = true;
                if (GameSingle<GameUIManager>.Instance.ChipPanel_ != null)
                {
                    // OnCollectingChips divides gold by 1000 before it is shown, so the gold text
                    // is scaled back by 1000 before the chip buttons are refreshed; float.Parse
                    // throws if the text is not a number.
                    GameSingle<GameUIManager>.Instance.ChipPanel_.RefreshBtnIsOn(float.Parse(GameSingle<GameUIManager>.Instance.RoomPanel_.GoldText.text) * 1000);
                }
                PlayAmt();
            });
            // Its OnComplete runs after 3 seconds and sets isinput again.
            RoomID_Text.transform.DOScale(Vector3.one, 3f).OnComplete(() =>
            {
                isinput = true;
            });
        }

        /// <summary>
        /// 基础数据
        /// </summary>
        public void SetRoomData(int roomid, string roomrule, int time_, int state, int[] data = null)
        {
            Roomid = roomid;
            RoomID_Text.text = "批量" + roomid.ToString();
            Roomrule.text = roomrule;
            if (state == 2)
            {
                InitCountDown(0);
                StartSetTime(0);
                RoomID_Text.transform.DOScale(Vector3.one, time_).OnComplete(() =>
                {
                    InitCountDown(GameSingle<GameUIManager>.Instance.gametime);
                    StartSetTime(GameSingle<GameUIManager>.Instance.gametime);
                });
            }
            else
            {
                InitCountDown(time_);
                StartSetTime(time_);
            }
            // When there is history, DuiziData keeps the pair digits, the roads are drawn from the
            // outcome digits, and the bead plate gets the full values so it can show both.
            if (data != null)
            {
                DuiziData = GetNumS(data, 2);
                SetData(GetNumS(data, 1), false);
                SetZPL(data, false);
            }
            // The chip animation plays only when the remaining time equals a full round, that is,
            // at the start of a betting period.
            if (time_ == GameSingle<GameUIManager>.Instance.gametime)
            {
                PlayAmt();
            }
        }

        /// <summary>
        /// Creates fresh road state and dictionaries, subscribes the bet and forecast buttons, and
        /// takes 24 big-road cells and 12 cells for each other road from the pool.
        /// RefreshChildData_ calls it before any drawing, because SetData and the Get methods need
        /// m_BJLShort and the dictionaries.
        /// </summary>
        public void Init()
        {
            m_BJLShort = new BJLShort();
            DL_Dictionary = new Dictionary<int, DLitem>();
            DYZ_Dictionary = new Dictionary<int, DyzYyXlItem>();
            YY_Dictionary = new Dictionary<int, DyzYyXlItem>();
            XL_Dictionary = new Dictionary<int, DyzYyXlItem>();
            for (int i = 0; i < Buttons.Length; i++)
            {
                UGUIEventTriggerListener.Get(Buttons[i]).onClick += OnBets;
            }
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick += OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick += OnForecastHuBtn;
            for (int i = 0; i < 24; i++)
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                obj.transform.localScale = Vector3.one;
                DL_Dictionary.Add(i, obj.GetComponent<DLitem>());
            }

            for (int i = 0; i < 12; i++)
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, DYZContent.transform);
                obj.transform.localScale = Vector3.one;
                DYZ_Dictionary.Add(i, obj.GetComponent<DyzYyXlItem>());
            }

            for (int i = 0; i < 12; i++)
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, YYContent.transform);
                obj.transform.localScale = Vector3.one;
                YY_Dictionary.Add(i, obj.GetComponent<DyzYyXlItem>());
            }

            for (int i = 0; i < 12; i++)
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, XLContent.transform);
                obj.transform.localScale = Vector3.one;
                XL_Dictionary.Add(i, obj.GetComponent<DyzYyXlItem>());
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        public void InitCountDown(float time_ = 15f)
        {
            cooling.value = 1;
            currentTime = SumTime - time_;
            coolingTimer = time_;
            implement = true;
        }
        /// <summary>
        /// 预测龙
        /// </summary>
        private void OnForecastLongBtn(GameObject obg)
        {
            if (isinput)
            {
                int[] _data = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    _data[i] = ZhanJiData_[i];
                }
                _data[ZhanJiData_.Length] = 1;
                SetData(GetNumS(_data, 1), true);

                if (m_TwinkleRoutine != null) { StopCoroutine(m_TwinkleRoutine); }
                m_TwinkleRoutine = StartCoroutine(Twinkle(1));
            }
        }
        /// <summary>
        /// 预测和
        /// </summary>
        private void OnForecastHuBtn(GameObject obg)
        {
            if (isinput)
            {
                int[] _data = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    _data[i] = ZhanJiData_[i];
                }
                _data[ZhanJiData_.Length] = 3;
                SetData(GetNumS(_data, 1), true);

                if (m_TwinkleRoutine != null) { StopCoroutine(m_TwinkleRoutine); }
                m_TwinkleRoutine = StartCoroutine(Twinkle(3));
            }
        }

        /// <summary>
        /// 下注
        /// </summary>
        private void OnBets(GameObject go)
        {
            int _pos= 0;
            if (implement)//发包
            {
                if (go.name == "1")//庄
                {
                    _pos = 1;
                }
                else if (go.name == "2")//和
                {
                    _pos = 2;
                }
                else if (go.name == "3")//闲
                {
                    _pos = 3;
                }
                else if (go.name == "4")//闲对
                {
                    _pos = 4;
                }
                else if (go.name == "5")//庄对
                {
                    _pos = 5;
                }
                GameSingle<GameUIManager>.Instance.SendChip(Roomid, _pos, GameSingle<GameUIManager>.Instance.Btnid);
            }
            else//不发包
            {
                UGUITool.ShowMessageLog("非下注时间",true);
            }
        }

        /// <summary>
        /// 设置大路
        /// </summary>
        private void SetData(int[] _data, bool isForecast)
        {

            int[] _intdata = new int[_data.Length];
            _data.CopyTo(_intdata, 0);
            m_BJLShort.initData(_intdata);
            SetDL(m_BJLShort.DaLuData, isForecast);
            SetTuBiaoData(m_BJLShort.DaYanZaiData, 1, m_DyzYyXlpath, DYZContent, DYZ_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.XiaoLuData, 2, m_DyzYyXlpath, YYContent, YY_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.YaYaData, 3, m_DyzYyXlpath, XLContent, XL_Dictionary, isForecast);
            if (!isForecast)
            {
                SetTxts(_data);
            }
        }

        /// <summary>
        /// 设置珠盘路
        /// </summary>
        private void SetZPL(int[] data_, bool isForecast)
        {
            if (!isone)
            {
                for (int i = 0; i < data_.Length; i++)
                {
                    int _color = GetNum(data_[i], 1);
                    GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(ResourcePath.BJL.Prefab + "Imgitem", Vector3.one, PZLParent.transform);
                    obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    Image _PZLitem_Bg = obj.GetComponent<Image>();
                    _PZLitem_Bg.gameObject.SetActive(true);
                    _PZLitem_Bg.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + _color.ToString());
                    _PZLitem_Bg.SetNativeSize();

                    Image dui = obj.transform.GetChild(0).GetComponent<Image>();
                    int _dui = GetNum(data_[i], 2);
                    if (_dui <= 0)
                    {
                        dui.enabled = false;
                    }
                    else
                    {
                        dui.enabled = true;
                        dui.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + "duizi_" + _dui.ToString());
                        dui.SetNativeSize();
                    }
                }
            }
        }

        /// <summary>
        /// 刷新大路
        /// </summary>
        public void SetDL(List<BJLIntData[]> _data, bool isForecast)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                GetDLGameObject(i).SetData(_data[i], isForecast, i == _data.Count - 1, true, this.implement);
            }
            for (int i = _data.Count; i < DL_Dictionary.Count; i++)
            {
                DLitem _item = GetDLGameObject(i);
                BJLIntData[] _BJLIntData = new BJLIntData[6];
                _item.SetData(_BJLIntData, isForecast, false, true, this.implement);
            }
        }

        /// <summary>
        /// Returns the cell for a slot, taking a new pooled cell when the road has more columns
        /// than existing slots; the dictionary only grows.
        /// </summary>
        public DLitem GetDLGameObject(int _index)
        {
            if (!DL_Dictionary.ContainsKey(_index))
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                obj.transform.localScale = Vector3.one;
                DL_Dictionary.Add(_index, obj.GetComponent<DLitem>());
            }
            return DL_Dictionary[_index];
        }

        /// <summary>
        /// 设置图标数据
        /// </summary>
        public void SetTuBiaoData(List<BJLIntData[]> _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
            BJLIntData[] _BJLIntData = new BJLIntData[6];
            int count = _data.Count;
            bool isOdd = _data.Count % 2 == 1;
            if (isOdd)
            {
                count--;
            }
            int _index = 0;
            for (int i = 0; i < count; i++)
            {
                DyzYyXlItem _item = GetGameObject(_index, path, _parent, _Dictionary);
                if (!isOdd)
                {
                    // _data[++i] moves i to the pair's second column before i == count - 1 is
                    // evaluated, so the flag is true for the last pair; the loop's own i++ then
                    // moves to the next pair.
                    _item.SetData(_data[i], _data[++i], _type, isForecast, i == count - 1, true, this.implement);
                }
                else
                {
                    // In the odd case the paired cells never get the forecast or last flags; only
                    // the single trailing column below does.
                    _item.SetData(_data[i], _data[++i], _type, false, false, true, this.implement);
                }
                _index++;
            }

            if (isOdd)
            {
                GetGameObject(_index, path, _parent, _Dictionary).SetData(_data[count], _BJLIntData, _type, isForecast, true, true, this.implement);
                _index++;
            }

            for (int i = _index; i < _Dictionary.Count; i++)
            {
                GetGameObject(i, path, _parent, _Dictionary).SetData(_BJLIntData, _BJLIntData, _type, false, false, true, this.implement);
            }
        }


        /// <summary>
        /// Same on-demand growth as GetDLGameObject, for whichever dictionary, prefab path and
        /// parent are passed.
        /// </summary>
        public DyzYyXlItem GetGameObject(int _index, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary)
        {
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject obj = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                obj.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, obj.GetComponent<DyzYyXlItem>());
            }
            return _Dictionary[_index];
        }

        /// <summary>
        /// Counts outcomes 1, 3 and 2 into m_Txts[0], [1] and [2]; other values, such as the 0 of
        /// the single-zero history, are not counted.
        /// </summary>
        public void SetTxts(int[] data)
        {
            int _zhuang = 0;
            int _xian = 0;
            int _he = 0;
            foreach (var item in data)
            {
                if (item == 1)
                {
                    _zhuang++;
                }
                else if (item == 3)
                {
                    _xian++;
                }
                else if (item == 2)
                {
                    _he++;
                }
            }
            m_Txts[0].text = _zhuang.ToString();
            m_Txts[1].text = _xian.ToString();
            m_Txts[2].text = _he.ToString();
        }

        private Coroutine m_TimeCoroutine;
        /// <summary>
        /// Stops any running state coroutine first, so only one countdown writes Roomstate.
        /// </summary>
        private void StartSetTime(int time_)
        {
            if (m_TimeCoroutine != null) StopCoroutine(m_TimeCoroutine);
            m_TimeCoroutine = StartCoroutine(SetTime(time_));
        }
        /// <summary>
        /// 时间刷新
        /// </summary>
        private IEnumerator SetTime(int time_)
        {
            while (time_ > 0)
            {
                Roomstate.text = "下注中";
                Roomstate.alignment = TextAnchor.MiddleLeft;
                Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
                Roomstate.transform.GetChild(0).GetComponent<Text>().text = time_.ToString();
                yield return new WaitForSeconds(1);
                time_--;
            }
            if (time_ <= 0)
            {
                Roomstate.text = "结算中";
                Roomstate.alignment = TextAnchor.MiddleRight;
                Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// The bead Twinkle is currently flashing; a new Twinkle pools it first, so an interrupted
        /// preview does not stay on the plate.
        /// </summary>
        private GameObject obj = null;

        private Coroutine m_TwinkleRoutine;

        /// <summary>
        /// Waits for the end of the frame, replaces any bead still held in obj with a fresh pooled
        /// bead, then blinks it. The outcome sprite comes from the ones digit of value and the pair
        /// marker from the tens digit. There are six 0.5-second steps, visible on even steps, so
        /// three seconds in all.
        /// </summary>
        public IEnumerator Twinkle(int value, bool IsSettlement = false)
        {
            yield return new WaitForEndOfFrame();
            if (obj != null)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(obj);
            }
            obj = GameSingle<GamePoolManager>.Instance.GetPool(ResourcePath.BJL.Prefab + "Imgitem", Vector3.one, PZLParent.transform);
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            obj.transform.GetChild(0).GetComponent<Image>().enabled = false;
            Image _Dtitem_Bg = obj.GetComponent<Image>();
            _Dtitem_Bg.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + value % 10);

            Image dui = obj.transform.GetChild(0).GetComponent<Image>();
            int _dui = value / 10 % 10;
            if (_dui != 0 && dui != null)
            {
                dui.enabled = true;
                dui.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + "duizi_" + _dui.ToString());
            }

            int j;
            for (j = 0; j < 6; j++)
            {
                _Dtitem_Bg.enabled = j % 2 == 0;
                if (_dui != 0)
                {
                    dui.enabled = j % 2 == 0;
                }
                yield return new WaitForSeconds(0.5f);
            }
            if (j >= 6)
            {
                // A forecast bead is pooled once the blinking ends; a settlement bead is left
                // fully visible.
                if (!IsSettlement)
                {
                    if (obj != null)
                    {
                        GameSingle<GamePoolManager>.Instance.IntoPool(obj);
                    }
                }
                else
                {
                    _Dtitem_Bg.enabled = true;
                    if (_dui != 0)
                    {
                        dui.enabled = true;
                    }
                }
                // Clearing obj leaves a settlement bead on the plate for good; a coroutine stopped
                // before this point leaves obj set, and the next call pools that bead.
                obj = null;
            }
        }



        /// <summary>
        /// 根据值移动怕珠盘
        /// </summary>
        public void Movepos(int[] data_)
        {
            float _listp = data_.Length / 6f;
            GameDebug.LogGame("数据长度换算成列数" + _listp.ToString());
            if (_listp > 8 && _listp == (int)_listp)
            {
                PZLParent.gameObject.transform.localPosition = new Vector3((((int)_listp - 8) * -29.5f), PZLParent.gameObject.transform.localPosition.y, 0);
            }
            else if (_listp > 8 && _listp < (int)_listp + 1)
            {
                PZLParent.gameObject.transform.localPosition = new Vector3((((int)_listp + 1 - 8) * -29.5f), PZLParent.gameObject.transform.localPosition.y, 0);
            }
        }

        /// <summary>
        /// 取数
        /// </summary>
        private int GetNum(int value, int pos)
        {
            if (pos == 1)
            {
                return value % 10;
            }
            else if (value > 9 && pos == 2)
            {
                return value / 10 % 10;
            }
            else if (value > 99 && pos == 3)
            {
                return value / 100 % 10;
            }
            else if (value > 999 && pos == 4)
            {
                return value / 1000 % 10;
            }
            GameDebug.LogRed("这不是一个正常数:" + value.ToString());
            return -1;
        }

        /// <summary>
        /// 取数
        /// </summary>
        private int[] GetNumS(int[] value, int pos)
        {
            int[] _data = new int[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (pos == 1)
                {
                    _data[i] = value[i] % 10;
                }
                else if (value[i] > 9 && pos == 2)
                {
                    _data[i] = value[i] / 10 % 10;
                }
                else if (value[i] > 99 && pos == 3)
                {
                    _data[i] = value[i] / 100 % 10;
                }
                else if (value[i] > 999 && pos == 4)
                {
                    _data[i] = value[i] / 1000 % 10;
                }
                else
                {
                    GameDebug.LogRed("这不是一个正常数:" + value[i].ToString());
                    return null;
                }
            }
            return _data;
        }

        /// <summary>
        /// 播放筹码变化
        /// </summary>
        public void PlayAmt()
        {
            PlayAmt_img.enabled = true;
            PlayAmt_img.transform.localPosition = new Vector3(-400, 0, 0);
            PlayAmt_img.transform.DOLocalMoveX(0, 0.5f).OnComplete(() =>
            {
                PlayAmt_img.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
                {
                    PlayAmt_img.transform.DOLocalMoveX(400, 0.5f).OnComplete(() =>
                    {
                        PlayAmt_img.enabled = false;
                    });
                });
            });
        }

        /// <summary>
        /// This is called for each bet landing on this table. Position numbers match OnBets. Others'
        /// bets add to the totals only. After an own bet, isbets is false until the next GameStart.
        /// </summary>
        public void SetText(int pos, int value, bool IsMine)
        {
            if (pos == 2)//和
            {
                if (int.Parse(he_text.text) == 0)
                {
                    he_text.text = value.ToString();
                }
                else
                {
                    he_text.text = (int.Parse(he_text.text) + value).ToString();
                }
                if (!IsMine)
                    return;
                this_he_text.transform.parent.setActive(true);
                if (int.Parse(this_he_text.text) == 0)
                {
                    this_he_text.text = value.ToString();
                }
                else
                {
                    this_he_text.text = (int.Parse(this_he_text.text) + value).ToString();
                }
            }
            if (pos == 3)//闲
            {
                if (int.Parse(xian_text.text) == 0)
                {
                    xian_text.text = value.ToString();
                }
                else
                {
                    xian_text.text = (int.Parse(xian_text.text) + value).ToString();
                }
                if (!IsMine)
                    return;
                this_xian_text.transform.parent.setActive(true);
                if (int.Parse(this_xian_text.text) == 0)
                {
                    this_xian_text.text = value.ToString();
                }
                else
                {
                    this_xian_text.text = (int.Parse(this_xian_text.text) + value).ToString();
                }
            }
            if (pos == 4)//闲对
            {
                if (int.Parse(xiandui_text.text) == 0)
                {
                    xiandui_text.text = value.ToString();
                }
                else
                {
                    xiandui_text.text = (int.Parse(xiandui_text.text) + value).ToString();
                }
                if (!IsMine)
                    return;
                this_xiandui_text.transform.parent.setActive(true);
                if (int.Parse(this_xiandui_text.text) == 0)
                {
                    this_xiandui_text.text = value.ToString();
                }
                else
                {
                    this_xiandui_text.text = (int.Parse(this_xiandui_text.text) + value).ToString();
                }
            }
            if (pos == 1)//庄
            {
                if (int.Parse(zhuang_text.text) == 0)
                {
                    zhuang_text.text = value.ToString();
                }
                else
                {
                    zhuang_text.text = (int.Parse(zhuang_text.text) + value).ToString();
                }
                if (!IsMine)
                    return;
                this_zhuang_text.transform.parent.setActive(true);
                if (int.Parse(this_zhuang_text.text) == 0)
                {
                    this_zhuang_text.text = value.ToString();
                }
                else
                {
                    this_zhuang_text.text = (int.Parse(this_zhuang_text.text) + value).ToString();
                }
            }
            if (pos == 5)//庄对
            {
                if (int.Parse(zhuangdui_text.text) == 0)
                {
                    zhuangdui_text.text = value.ToString();
                }
                else
                {
                    zhuangdui_text.text = (int.Parse(zhuangdui_text.text) + value).ToString();
                }
                if (!IsMine)
                    return;
                this_zhuangdui_text.transform.parent.setActive(true);
                if (int.Parse(this_zhuangdui_text.text) == 0)
                {
                    this_zhuangdui_text.text = value.ToString();
                }
                else
                {
                    this_zhuangdui_text.text = (int.Parse(this_zhuangdui_text.text) + value).ToString();
                }
            }
            // Reached only for own bets or for a pos outside 1 to 5, because each matching branch
            // returns early for other players' bets.
            isbets = false;
        }

        /// <summary>
        /// Settles chips after a round. The first half of m_Chips (integer half, so 2 of 5) flies
        /// to the seat of player[4] over m_Shoutime and is pooled on arrival, but only when gold is
        /// at least 1000. Unless reconnecting, the win animation and the player's gold show gold /
        /// 1000, and the room's gold text copies the player's coin text. Returns at once if m_Chips
        /// is null.
        /// </summary>
        public void OnCollectingChips(int roomid, int userid, int result, long gold, bool IsReconnect = false)
        {
            if (m_Chips == null)
            {
                return;
            }
            for (int i = 0; i < m_Chips.Count; i++)
            {
                GameObject _obj = m_Chips[i].gameObject;
                if (i < m_Chips.Count / 2)
                {
                    GameObject _Selfobj = GameSingle<GameUIManager>.Instance.PlayerPanel_.player[4].gameObject;
                    if (gold / 1000 > 0)
                    {
                        m_Chips[i].transform.DOMove(_Selfobj.transform.position, m_Shoutime).OnComplete(() =>
                        {
                            GameSingle<GamePoolManager>.Instance.IntoPool(_obj);
                        });
                    }
                }
            }
            // After one second, every chip that did not fly to the seat is returned to the pool
            // and the list is cleared; the flown chips are pooled when their flight ends.
            base.Invoke("OnCollectingChips_", 1f);

            if (!IsReconnect)
            {
                GameSingle<ADDMoneyAmt>.Instance.PlayAmt(GameSingle<GameUIManager>.Instance.PlayerPanel_.player[4].head_frame.transform, gold / 1000f, 3, null, null);

                Assets.Scripts.Game.BJL.UI.BJLplayeritem bJLplayeritem = GameSingle<GameUIManager>.Instance.PlayerPanel_.GetPlayeritemId(
                    userid);
                if (bJLplayeritem != null)
                {
                    bJLplayeritem.UpdateGold(gold / 1000f);
                    if (GameSingle<GameUIManager>.Instance.RoomPanel_ != null)
                        GameSingle<GameUIManager>.Instance.RoomPanel_.GoldText.text = bJLplayeritem.coin.text;
                }
            }
        }

        /// <summary>
        /// Invoked by name one second after OnCollectingChips; the list is emptied afterwards,
        /// including chips that were skipped.
        /// </summary>
        public void OnCollectingChips_()
        {
            for (int i = 0; i < m_Chips.Count; i++)
            {
                GameObject _obj = m_Chips[i].gameObject;
                if (_obj != null && _obj.activeSelf && !DOTween.IsTweening(_obj.transform))
                {
                    GameSingle<GamePoolManager>.Instance.IntoPool(_obj);
                }
            }
            m_Chips.Clear();
        }

    }
}
