/*
 * Drives one room tile: it shows the room label, a betting countdown on a slider and a text timer,
 * tallies of three result codes, a bead strip and four trend grids built from the room's result
 * history. RefreshChildData_ is the entry point: Init returns any pooled grid items and rents
 * fresh ones, then SetRoomData starts the countdown and draws the history. GameStart later appends
 * each new result, redraws the grids and restarts the countdown. The forecast buttons redraw the
 * grids with one hypothetical result appended, without storing it. Results are ints whose units
 * digit is the outcome code and whose tens digit is a pair marker, split by GetNum and GetNumS.
 */
using System.Collections.Generic;
using Assets.Scripts.NetWork.BJL;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Tools;
using Assets.Loader.Scripts.UI;
using DG.Tweening;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using System.Collections;
using System;

namespace Assets.Scripts.Game.BJL.UI
{
    public class Roomitem_ : ViewItem
    {
        public int Roomid;
        public Text RoomID_Text;
        public Text Roomrule;
        public Text Roomstate;
        /// <summary>
        /// Seconds counted into the SumTime window; InitCountDown presets it so the slider can
        /// start partly drained.
        /// </summary>
        private float currentTime;
        /// <summary>
        /// True while the slider drains; Update clears it once the slider reaches 0, and its
        /// current value is also passed to every grid item's SetData.
        /// </summary>
        public bool implement = false;
        public Slider cooling;
        public Button BtnGame;

        private int m_roomid;

        private BJLShort m_BJLShort;
        private Dictionary<int, DLitem> DL_Dictionary;
        private Dictionary<int, DyzYyXlItem> DYZ_Dictionary;
        private Dictionary<int, DyzYyXlItem> YY_Dictionary;
        private Dictionary<int, DyzYyXlItem> XL_Dictionary;

        public GameObject PZLParent;
        public GameObject DLContent;
        public GameObject DYZContent;
        public GameObject YYContent;
        public GameObject XLContent;

        private string m_DLpath = ResourcePath.BJL.Prefab + "DLitem_";
        private string m_DyzYyXlpath = ResourcePath.BJL.Prefab + "DyzYyXlItem_";

        public Text[] m_Txts;
        public Image[] ForecastLongImgs;
        public GameObject ForecastLongBtn;
        public Image[] ForecastHuImgs;
        public GameObject ForecastHuBtn;
        private float coolingTimer = 2;
        /// <summary>
        /// Full length in seconds that the slider represents; a countdown shorter than this starts
        /// below full.
        /// </summary>
        private float SumTime = 20f;

        /// <summary>
        /// Result history for this room. It holds rd_.Data as received, tens digits included, until
        /// GameStart replaces it with a copy that appends only a units digit; GetNumS(...,1) strips
        /// tens digits before drawing either way.
        /// </summary>
        public int[] ZhanJiData_;
        private int[] DuiziData;

        /// <summary>
        /// Set when the room arrived without history; ZhanJiData_ then holds a single placeholder 0
        /// that the first GameStart replaces rather than appends to, and SetZPL draws nothing while
        /// it is set.
        /// </summary>
        private bool isone = false;
        /// <summary>
        /// The image currently blinking under PZLParent; Twinkle returns it to the pool before
        /// renting the next one and clears it when a blink ends.
        /// </summary>
        private GameObject obj;
        private Coroutine twinkleCoroutine;

        public override void OnReceived(bool isMine) { }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void RefreshChildData(object data)
        {
        }

        public void RefreshChildData_(object data, int roomid)
        {
            // Init runs first so the grid dictionaries exist before SetRoomData draws into them.
            Init();
            m_roomid = roomid;
            // Removing before adding keeps one OnInput registration on each button when the tile
            // is refreshed again; the tile and its first child both open the room.
            BtnGame.onClick.RemoveListener(OnInput);
            BtnGame.onClick.AddListener(OnInput);
            BtnGame.transform.GetChild(0).GetComponent<Button>().onClick.RemoveListener(OnInput);
            BtnGame.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(OnInput);

            // The cast throws if data is not a RoomitemData_.
            RoomitemData_ rd_ = (RoomitemData_)data;
            if (rd_.Data == null)
            {
                // Both arrays become [0] so the drawing calls below have one entry to work with;
                // the null history is replaced in rd_ as well.
                isone = true;
                ZhanJiData_ = new int[1];
                rd_.Data = new int[1];
            }
            else
            {
                isone = false;
                ZhanJiData_ = rd_.Data;
            }

            SetRoomData(rd_.RoomID, rd_.RoomRule, rd_.Time_, rd_.state, rd_.Data);
            // When this tile is the room last entered, the waiting indicator is closed once its
            // data has been applied.
            if (Roomid == GameSingle<GameUIManager>.Instance.Lastroom)
            {
                UGUITool.StopWaiting(0);
            }
        }

        private void Update()
        {
            if (implement)
            {
                // The Slider clamps value to its range, so once 1 - currentTime/SumTime falls
                // below 0 it reads exactly 0 and the next frame stops the countdown.
                if (cooling.value != 0)
                {
                    currentTime += Time.deltaTime;
                    cooling.value = 1 - (currentTime / SumTime);
                }
                else
                {
                    implement = false;
                }
            }
        }

        /// <summary>
        /// Applies a finished round's PBBjlResult: the units digit is appended to the history, the
        /// tallies and grids are redrawn and the full result blinks. It returns early if the tile
        /// is inactive, so a hidden tile's history is not advanced. With room true the countdown
        /// restarts at once; otherwise it restarts after a 5 s delay together with a chip panel
        /// refresh.
        /// </summary>
        public void GameStart(object PBBjlResult_m, bool room = false)
        {
            GameDebug.LogYellow("測試遊戲開始囉！！！！");
            if (gameObject == null)
            {
                return;
            }

            if (!gameObject.activeSelf)
            {
                return;
            }

            PBBjlResult m_PBBjlResult = (PBBjlResult)PBBjlResult_m;
            // Only the units digit enters the history; the full value, tens digit included, goes
            // to Twinkle for the pair overlay. Example: result 12 stores 2 and blinks with pair
            // marker 1.
            int result = m_PBBjlResult.result % 10;

            int[] datas;
            if (isone)
            {
                datas = new int[] { result };
                isone = false;
            }
            else
            {
                // Example: history [1,3] and result 2 give [1,3,2]; a new array is built each time
                // and then replaces ZhanJiData_.
                datas = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    datas[i] = ZhanJiData_[i];
                }
                datas[ZhanJiData_.Length] = result;
            }

            ZhanJiData_ = datas;

            // Forecast clicks are ignored from here until the delay tween below completes.
            isinput = false;
            SetData(GetNumS(datas, 1), false);

            SetTxts(GetNumS(datas, 1));
            // StopCoroutine is given the handle of the running blink, so an earlier blink is
            // stopped first. Twinkle then returns its previous obj to the pool.
            if (twinkleCoroutine != null) StopCoroutine(twinkleCoroutine);
            twinkleCoroutine = StartCoroutine(Twinkle(m_PBBjlResult.result, true));
            if (room)
            {

                InitCountDown(GameSingle<GameUIManager>.Instance.gametime);
                StartSetTime(GameSingle<GameUIManager>.Instance.gametime);
                // DOScale to Vector3.one serves only as a timer: the tween runs its full duration,
                // and OnComplete re-enables the forecast buttons after 3 s.
                RoomID_Text.transform.DOScale(Vector3.one, 3f).OnComplete(() =>
                {
                    isinput = true;
                });
                return;
            }
            else
            {
                // On this path the countdown restarts after 5 s, and execution continues to the 3
                // s tween below, so the buttons come back before the countdown does.
                RoomID_Text.transform.DOScale(Vector3.one, 5f).OnComplete(() =>
                {
                    InitCountDown(GameSingle<GameUIManager>.Instance.gametime);
                    StartSetTime(GameSingle<GameUIManager>.Instance.gametime);
                    // float.Parse throws on text that is not a number; the displayed coin amount
                    // is scaled by 1000 before the chip buttons are re-evaluated, e.g. "1.5" gives
                    // 1500.
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null && GameSingle<GameUIManager>.Instance.ChipPanel_ != null)
                    {
                        //刷新一遍筹码面板
                        GameSingle<GameUIManager>.Instance.ChipPanel_.RefreshBtnIsOn(float.Parse(GameSingle<GameUIManager>.Instance.PlayerPanel_.player[4].coin.text) * 1000);
                    }
                });
            }

            RoomID_Text.transform.DOScale(Vector3.one, 3f).OnComplete(() =>
            {
                isinput = true;
            });
        }
        /// <summary>
        /// Applies static room info and starts the round timer. In state 2 the tile starts with a
        /// zero countdown and waits time_ seconds before opening betting; in any other state it
        /// counts down time_ directly. When data is given, the grids and the bead strip are drawn
        /// from it.
        /// </summary>
        public void SetRoomData(int roomid, string roomrule, int time_, int state, int[] data = null)
        {
            Roomid = roomid;
            RoomID_Text.text = "无咪牌" + roomid.ToString();
            Roomrule.text = roomrule;
            if (state== 2)
            {
                InitCountDown(0);
                StartSetTime(0);
                // Tween used as a time_-second delay. On completion betting is opened on the desk
                // panel if one exists, with the start sound 0.5 s after the alert, and a full
                // gametime countdown begins whether or not a desk panel exists.
                RoomID_Text.transform.DOScale(Vector3.one, time_).OnComplete(() =>
                {
                    
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                    {
                        if (GameSingle<GameUIManager>.Instance.ChipPanel_ != null)
                        {
                            //刷新一遍筹码面板
                            GameSingle<GameUIManager>.Instance.ChipPanel_.RefreshBtnIsOn(GameSingle<GameUIManager>.Instance.ThisMoney);
                        }
                        GameSingle<GameUIManager>.Instance.IsInput = true;
                        GameSingle<GameUIManager>.Instance.DeskPanel_.Waitfor.SetActive(false);
                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.alert);
                        RoomID_Text.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.start);
                        });

                    }
                    InitCountDown(GameSingle<GameUIManager>.Instance.gametime);
                    StartSetTime(GameSingle<GameUIManager>.Instance.gametime);
                });
            }
            else
            {
                InitCountDown(time_);
                StartSetTime(time_);
            }
            
            if (data != null)
            {
                // Tens digits go to DuiziData and units digits to the grids; SetZPL receives the
                // raw values because it splits both digits of each entry itself.
                DuiziData = GetNumS(data, 2);
                SetData(GetNumS(data, 1), false);
                SetZPL(data, false);
            }
        }
        private Coroutine m_TimeCoroutine;
        private void StartSetTime(int time_)
        {
            // Stopping the running countdown first keeps two loops from writing Roomstate at once.
            // The desk panel timer started inside SetTime is a separate coroutine and is not
            // stopped here.
            if (m_TimeCoroutine != null) StopCoroutine(m_TimeCoroutine);
            m_TimeCoroutine = StartCoroutine(SetTime(time_));
        }
        private IEnumerator SetTime(int time_)
        {
            if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
            {
                StartCoroutine(GameSingle<GameUIManager>.Instance.DeskPanel_.SetTimer(time_));
            }
            Roomstate.text = "下注中";
            Roomstate.alignment = TextAnchor.LowerLeft;
            Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
            Roomstate.transform.GetChild(0).GetComponent<Text>().text = time_.ToString();
            // One tick per second. With time_ 10, the countdown sound plays at 5, 4, 3, 2 and 1
            // (only when a desk panel exists), each before its one-second wait, and the label
            // reads 0 when the loop ends.
            while (time_ > 00)
            {
                if(time_ <= 5)
                {
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                    {
                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.countdown);
                    }
                }
                yield return new WaitForSeconds(1);
                time_--;
                Roomstate.transform.GetChild(0).GetComponent<Text>().text = time_.ToString();
            }
            // The loop exits only at 0 or below, and a non-positive start skips it, so the tile
            // always switches to the settlement label and hides the number.
            if (time_ <= 0)
            {
                Roomstate.text = "结算中";
                Roomstate.alignment = TextAnchor.LowerRight;
                Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
            }
        }
        /// <summary>
        /// Shared click handler for the tile and its child button: it requests the table for
        /// Roomid, the id set by SetRoomData, and plays the click sound.
        /// </summary>
        private void OnInput()
        {
            GameSingle<GameUIManager>.Instance.SendTable(Roomid);
            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.click);
        }

        #region Hotfix
        /// <summary>
        /// Rebuilds all grid slots. Items held from a previous call go back to the pool and fresh
        /// dictionaries are made. Then 24 DLitem slots and 12 DyzYyXlItem slots for each of the
        /// three other grids are rented. m_BJLShort is replaced too, so no derived data carries
        /// over.
        /// </summary>
        public void Init()
        {
            m_BJLShort = new BJLShort();
            if (DL_Dictionary != null)
            {
                foreach (DLitem item in DL_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
            if (DYZ_Dictionary != null)
            {
                foreach (DyzYyXlItem item in DYZ_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
            if (YY_Dictionary != null)
            {
                foreach (DyzYyXlItem item in YY_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
            if (XL_Dictionary != null)
            {
                foreach (DyzYyXlItem item in XL_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
            DL_Dictionary = new Dictionary<int, DLitem>();
            DYZ_Dictionary = new Dictionary<int, DyzYyXlItem>();
            YY_Dictionary = new Dictionary<int, DyzYyXlItem>();
            XL_Dictionary = new Dictionary<int, DyzYyXlItem>();

            // Each handler is removed before it is added, so repeated RefreshChildData_ calls
            // keep a single registration.
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick -= OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick += OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick -= OnForecastHuBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick += OnForecastHuBtn;

            // These are starting slot counts; GetDLGameObject and GetGameObject add more when a
            // history needs more columns.
            for (int i = 0; i < 24; i++)
            {
                GameObject DL_obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                DL_obj.transform.localScale = Vector3.one;
                DL_Dictionary.Add(i, DL_obj.GetComponent<DLitem>());
            }

            for (int i = 0; i < 12; i++)
            {
                GameObject DYZ_obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, DYZContent.transform);
                DYZ_obj.transform.localScale = Vector3.one;
                DYZ_Dictionary.Add(i, DYZ_obj.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject YY_obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, YYContent.transform);
                YY_obj.transform.localScale = Vector3.one;
                YY_Dictionary.Add(i, YY_obj.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject XL_obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, XLContent.transform);
                XL_obj.transform.localScale = Vector3.one;
                XL_Dictionary.Add(i, XL_obj.GetComponent<DyzYyXlItem>());
            }

        }
        /// <summary>
        /// Setting the slider to 1 lets Update's non-zero check pass. Example with SumTime 20 and
        /// time_ 15: currentTime starts at 5, so the first Update sets the slider to about 0.75,
        /// and it reaches 0 after 15 s. time_ 0 empties it on the next frame; time_ 25 holds it
        /// full for 5 s first.
        /// </summary>
        public void InitCountDown(float time_ = 15)
        {
            cooling.value = 1;
            currentTime = SumTime - time_;
            coolingTimer = time_;
            implement = true;
        }

        /// <summary>
        /// Previews code 1 as the next result: a copy of the history with 1 appended is drawn with
        /// isForecast true and blinked for 3 s. ZhanJiData_ itself is untouched, so the next real
        /// redraw discards the preview. Ignored while isinput is false.
        /// </summary>
        private void OnForecastLongBtn(GameObject obg)
        {
            if (isinput)
            {
                int[] datas;
                datas = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    datas[i] = ZhanJiData_[i];
                }
                datas[ZhanJiData_.Length] = 1;

                if (datas != null)
                {
                    SetData(GetNumS(datas, 1), true);
                    if (twinkleCoroutine != null) StopCoroutine(twinkleCoroutine);
                    twinkleCoroutine = StartCoroutine(Twinkle(1));
                }
            }
        }
        /// <summary>
        /// Same as OnForecastLongBtn, with code 3 appended and blinked instead.
        /// </summary>
        private void OnForecastHuBtn(GameObject obg)
        {
            if (isinput)
            {
                int[] datas;
                datas = new int[ZhanJiData_.Length + 1];
                for (int i = 0; i < ZhanJiData_.Length; i++)
                {
                    datas[i] = ZhanJiData_[i];
                }
                datas[ZhanJiData_.Length] = 3;
                if (datas != null)
                {
                    SetData(GetNumS(datas, 1), true);
                    if (twinkleCoroutine != null) StopCoroutine(twinkleCoroutine);
                    twinkleCoroutine = StartCoroutine(Twinkle(3));
                }
            }
        }
        /// <summary>
        /// Feeds the units-digit history through m_BJLShort, which derives the four grid layouts,
        /// and then draws each one. A copy is handed over, so _data is not shared with m_BJLShort.
        /// Previews skip the tally texts, so those keep showing real counts.
        /// </summary>
        private void SetData(int[] _data, bool isForecast)
        {
            int[] data = new int[_data.Length];
            _data.CopyTo(data, 0);
            m_BJLShort.initData(data);

            SetDL(m_BJLShort.DaLuData, isForecast);
            // Each derived list goes to its own container and dictionary with type codes 1, 2 and
            // 3, paired exactly as written here.
            SetTuBiaoData(m_BJLShort.DaYanZaiData, 1, m_DyzYyXlpath, DYZContent, DYZ_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.XiaoLuData, 2, m_DyzYyXlpath, YYContent, YY_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.YaYaData, 3, m_DyzYyXlpath, XLContent, XL_Dictionary, isForecast);

            if (!isForecast)
            {
                SetTxts(_data);
            }
        }

        /// <summary>
        /// Adds one Imgitem per history entry under PZLParent, with the units digit choosing the
        /// sprite and the tens digit the pair overlay. It then shifts the strip so the newest
        /// entries stay in view.
        /// </summary>
        private void SetZPL(int[] data_, bool isForecast)
        {
            if (!isone)
            {
                for (int i = 0; i < data_.Length; i++)
                {
                    int value = GetNum(data_[i], 1);

                    GameObject obg = GameSingle<GamePoolManager>.Instance.GetPool(ResourcePath.BJL.Prefab + "Imgitem", Vector3.one, PZLParent.transform);
                    obg.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    Image img = obg.GetComponent<Image>();
                    img.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + value);
                    img.SetNativeSize();

                    Image texiaoimg = obg.transform.GetChild(0).GetComponent<Image>();

                    int duizi = GetNum(data_[i], 2);
                    // GetNum returns -1 for a value under 10 at pos 2 and 0 for a zero tens digit;
                    // both hide the overlay.
                    if (duizi <= 0)
                    {
                        texiaoimg.enabled = false;
                    }
                    else
                    {
                        texiaoimg.enabled = true;
                        texiaoimg.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + "duizi_" + duizi);
                        texiaoimg.SetNativeSize();
                    }

                }
                Movepos(data_);

            }
        }

        /// <summary>
        /// Draws one DLitem per column of _data, marking only the final column as last. Every
        /// further slot gets an empty six-cell array, so columns from a longer earlier history are
        /// cleared. Example: 30 columns grow the dictionary to 30, and a later 5-column draw blanks
        /// slots 5 to 29.
        /// </summary>
        public void SetDL(List<BJLIntData[]> _data, bool isForecast)
        {

            for (int i = 0; i < _data.Count; i++)
            {

                GetDLGameObject(i).SetData(_data[i], isForecast, i == _data.Count - 1, true, implement);
            }

            for (int i = _data.Count; i < DL_Dictionary.Count; i++)
            {

                DLitem dLitem = GetDLGameObject(i);
                BJLIntData[] _Tdata = new BJLIntData[6];

                dLitem.SetData(_Tdata, isForecast, false, true, implement);
            }


        }
        /// <summary>
        /// Returns the slot at _index, renting and registering a new pooled item if the dictionary
        /// has none yet.
        /// </summary>
        public DLitem GetDLGameObject(int _index)
        {
            if (!DL_Dictionary.ContainsKey(_index))
            {
                GameObject _DL_obj = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                _DL_obj.transform.localScale = Vector3.one;
                DL_Dictionary.Add(_index, _DL_obj.GetComponent<DLitem>());
            }
            return DL_Dictionary[_index];
        }

        /// <summary>
        /// Packs two columns into each DyzYyXlItem. Example with 5 columns: _num becomes 4, items 0
        /// and 1 take columns (0,1) and (2,3) with no last flag, item 2 takes column 4 with an
        /// empty partner and carries the forecast and last flags, and items 3 onward are blanked.
        /// With 4 columns the last flag lands on item 1.
        /// </summary>
        public void SetTuBiaoData(List<BJLIntData[]> _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
            BJLIntData[] _Tdata = new BJLIntData[6];
            int _num = _data.Count;
            bool isok = _data.Count % 2 == 1;
            if (isok)
                _num = _data.Count - 1;
            int num = 0;
            for (int i = 0; i < _num; i++)
            {
                if (!isok)
                    GetGameObject(num++, path, _parent, _Dictionary).SetData(_data[i], _data[++i], _type, isForecast, i == _num - 1, true, implement);
                else
                    GetGameObject(num++, path, _parent, _Dictionary).SetData(_data[i], _data[++i], _type, false, false, true, implement);
            }
            if (isok)
                GetGameObject(num++, path, _parent, _Dictionary).SetData(_data[_num], _Tdata, _type, isForecast, true, true, implement);
            for (int i = num; i < _Dictionary.Count; i++)
            {
                GetGameObject(i, path, _parent, _Dictionary).SetData(_Tdata, _Tdata, _type, false, false, true, implement);
            }
        }

        public DyzYyXlItem GetGameObject(int _index, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary)
        {
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject _obj = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                _obj.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, _obj.GetComponent<DyzYyXlItem>());
            }
            return _Dictionary[_index];
        }

        /// <summary>
        /// Counts codes 1, 3 and 2 into m_Txts[0], [1] and [2]; any other value, such as the 0
        /// placeholder, is not counted. Example: [1,3,1,2,0] shows 2, 1 and 1.
        /// </summary>
        public void SetTxts(int[] data)
        {
            int[] _data = new int[3];
            _data[0] = 0;
            _data[1] = 0;
            _data[2] = 0;
            foreach (int _dt in data)
            {
                if (_dt == 1)
                    _data[0]++;
                else if (_dt == 3)
                    _data[1]++;
                else if (_dt == 2)
                    _data[2]++;
            }
            m_Txts[0].text = "庄 " + _data[0];
            m_Txts[1].text = "闲 " + _data[1];
            m_Txts[2].text = "和 " + _data[2];
        }
        /// <summary>
        /// Sets the two forecast indicator rows. For each index, code 2 hides the image, code 1
        /// picks the blue sprite name and any other code the red one, and indexes 0, 1 and 2 each
        /// select a different name pair from the shared atlas. Each Imgs array must be at least as
        /// long as its data array.
        /// </summary>
        public void SetForecast(int[] data1, int[] data2)
        {
            string huise = "dl_item_red1";
            string huig = "corner_ball_red";
            string hug = "corner_line_red";
            string lansise = "corner_circle_blue1";
            string langs = "corner_ball_blue";
            string lans = "corner_line_blue";

            string _prestr = string.Empty;
            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] == 2)
                {
                    ForecastLongImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    if (i == 0)
                        _prestr = (data1[i] == 1 ? lansise : huise);
                    else if (i == 1)
                        _prestr = (data1[i] == 1 ? langs : huig);
                    else if (i == 2)
                        _prestr = (data1[i] == 1 ? lans : hug);

                    ForecastLongImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", _prestr);
                    ForecastLongImgs[i].gameObject.SetActive(true);

                }
            }
            for (int i = 0; i < data2.Length; i++)
            {
                if (data2[i] == 2)
                {
                    ForecastHuImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    if (i == 0)
                        _prestr = (data2[i] == 1 ? lansise : huise);
                    else if (i == 1)
                        _prestr = (data2[i] == 1 ? langs : huig);
                    else if (i == 2)
                        _prestr = (data2[i] == 1 ? lans : hug);

                    ForecastHuImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", _prestr);
                    ForecastHuImgs[i].gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Shows value as a blinking image at the end of the PZLParent strip. It waits for the end
        /// of the frame, replaces any image still held in obj, and toggles visibility every 0.5 s
        /// for six steps, 3 s in all, ending hidden. A preview image is then returned to the pool;
        /// a settlement image is shown again and kept in the strip.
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
            Image img_ = obj.GetComponent<Image>();

            // Units digit picks the sprite and tens digit the overlay; e.g. value 12 uses sprite 2
            // with pair marker 1.
            img_.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + value % 10);

            Image texiaoimg = obj.transform.GetChild(0).GetComponent<Image>();

            int duizi = value / 10 % 10;
            if (duizi != 0 && texiaoimg != null)
            {
                texiaoimg.enabled = true;
                texiaoimg.sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + "duizi_" + duizi);
            }

            int i;
            for (i = 0; i < 6; i++)
            {
                img_.enabled = (i % 2 == 0);
                if (duizi != 0)
                {
                    texiaoimg.enabled = (i % 2 == 0);
                }

                yield return new WaitForSeconds(0.5f);
            }
            // i is 6 after the loop, so this block runs whenever the blink finishes. A stopped
            // blink leaves obj set, and the next Twinkle pools it.
            if (i >= 6)
            {
                if (!IsSettlement)
                {
                    if (obj != null)
                    {
                        GameSingle<GamePoolManager>.Instance.IntoPool(obj);
                    }
                }
                else
                {
                    img_.enabled = true;
                    if (duizi != 0)
                    {
                        texiaoimg.enabled = true;
                    }
                }
                // Clearing obj means a kept settlement image is no longer touched by later blinks.
                obj = null;
            }
        }

        /// <summary>
        /// Treats the strip as columns of six and shifts PZLParent left 29.5 units for every column
        /// beyond 8, counting a partial column as whole. Example: 54 entries give index 9.0 and x =
        /// -29.5; 55 give about 9.17 and x = -59. With 48 or fewer entries the position is left
        /// unchanged.
        /// </summary>
        public void Movepos(int[] data_)
        {
            float index = (data_.Length / 6f);
            if (index > 8 && index == (int)index)
            {
                PZLParent.gameObject.transform.localPosition = new Vector3(((int)index - 8) * -29.5f, PZLParent.gameObject.transform.localPosition.y, 0);
            }
            else if (index > 8 && index < (int)index + 1)
            {
                PZLParent.gameObject.transform.localPosition = new Vector3(((int)index + 1 - 8) * -29.5f, PZLParent.gameObject.transform.localPosition.y, 0);
            }
        }
        #endregion

        #region 工具
        /// <summary>
        /// If the requested digit is not available, -1 is returned. For example, pos 2 with a value
        /// under 10 returns -1, and SetZPL then treats it as no pair marker.
        /// </summary>
        private int GetNum(int value, int pos)
        {
            if (pos == 1)
                return value % 10;
            else if (value > 9 && pos == 2)
                return value / 10 % 10;
            else if (value > 99 && pos == 3)
                return value / 100 % 10;
            else if (value > 999 && pos == 4)
                return value / 1000 % 10;
            GameDebug.LogRed("这不是一个正常数:" + value);
            return -1;
        }
        /// <summary>
        /// Extracts one digit from every entry. pos 1 yields units and pos 2 tens for every value,
        /// so neither returns null. Unlike GetNum, a value under 10 at pos 2 yields 0. Example:
        /// [12, 3] with pos 2 gives [1, 0].
        /// </summary>
        private int[] GetNumS(int[] value, int pos)
        {
            int[] datas = new int[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (pos == 1)
                    datas[i] = value[i] % 10;
                else if (value[i] > 9 || pos == 2)
                    datas[i] = value[i] / 10 % 10;
                else if (value[i] > 99 || pos == 3)
                    datas[i] = value[i] / 100 % 10;
                else if (value[i] > 999 || pos == 4)
                    datas[i] = value[i] / 1000 % 10;
                else
                {
                    GameDebug.LogRed("这不是一个正常数:" + value[i]);
                    return null;
                }
            }
            return datas;
        }
        #endregion
        /// <summary>
        /// Gates the forecast buttons; GameStart clears it until its delay tween completes.
        /// </summary>
        private bool isinput = true;
    }
}
