/*
 * Drives one room entry in a scrolled list: RefreshChildData casts its data and calls Init, which
 * returns the previous chart items to GamePoolManager and pools fresh ones. SetRoomData then fills
 * the labels, restarts the slider drain that Update advances and the once-per-second SetTime
 * coroutine, and splits each result value into its units digit (drawn) and tens digit (handed to
 * the ZPL columns). SetData passes the units digits to a BJLShort, whose derived lists fill the DL
 * columns and three paired-column icon grids, then updates the counts and forecast icons. The two
 * forecast buttons append one value to ZhanJiData_ and redraw with isForecast set, which leaves
 * counts and forecast icons unchanged. Chart items live in dictionaries keyed by column index and
 * grow on demand, so columns beyond the current data are blanked rather than removed.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.BJL;
using Assets.Scripts.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class Roomitem : ViewItem
    {
        #region GM
        /// <summary>
        /// Length in seconds of the slider drain that Update runs; InitCountDown overwrites it with
        /// the room's time before each drain.
        /// </summary>
        public float coolingTimer = 2f;
        #endregion
        [HotFix]
        public override void OnReceived(bool isMine)
        {
        }

        [HotFix]
        protected override void OnStart()
        {
        }
        [HotFix]
        protected override void OnInit()
        {
        }
        [HotFix]
        protected override void OnRemove()
        {
        }

        [HotFix]
        void Awake()
        {
        }
        public Text RoomID;
        public Text Roomrule;
        public Text Roomstate;
        /// <summary>
        /// Seconds elapsed in the current drain, reset to 0 by InitCountDown and advanced by
        /// Update.
        /// </summary>
        private float currentTime = 0;
        /// <summary>
        /// Handle of the running SetTime countdown, kept so SetRoomData can stop it before starting
        /// another; two live countdowns would both write Roomstate.
        /// </summary>
        private Coroutine m_TimeCoroutine;

        /// <summary>
        /// 倒计时器
        /// 冷却倒计时
        /// </summary>
        public bool implement = false;
        public Slider cooling;
        public Button BtnGame;
        /// <summary>
        /// Recreated by Init on each refresh; SetData feeds it the units digits and reads its
        /// DaLuData, DaYanZaiData, XiaoLuData and YaYaData lists and NextISZhuang results.
        /// </summary>
        private BJLShort m_BJLShort;
        /// <summary>
        /// Each dictionary maps a column index to its pooled item; the Get...GameObject helpers add
        /// an entry when an index is missing, and Init returns all of them to the pool.
        /// </summary>
        private Dictionary<int, HistoryItem> History_Dictionary;
        private Dictionary<int, ZPLitem> ZPL_Dictionary;
        private Dictionary<int, DLitem> DL_Dictionary;
        private Dictionary<int, DyzYyXlItem> DYZ_Dictionary;
        private Dictionary<int, DyzYyXlItem> YY_Dictionary;
        private Dictionary<int, DyzYyXlItem> XL_Dictionary;
        /// <summary>
        /// Prefab paths passed to GamePoolManager.GetPool; DYZ, YY and XL all use the same prefab.
        /// </summary>
        private string m_Historypath = "Common/Chip/Prefab/HistoryItem";
        private string m_PZLpath = "BJL/Prefabs/PZLitem";
        private string m_DLpath = "BJL/Prefabs/DLitem";
        private string m_DyzYyXlpath = "BJL/Prefabs/DyzYyXlItem";

        public GameObject History;
        public GameObject ZPLContent;
        public GameObject DLContent;
        public GameObject DYZContent;
        public GameObject YYContent;
        public GameObject XLContent;

        /// <summary>
        /// SetTxts writes entries 0, 1 and 2, so at least three labels must be assigned.
        /// </summary>
        public Text[] m_Txts;

        /// <summary>
        /// SetForecast indexes these by the position in its data arrays, so each needs as many
        /// images as NextISZhuang returns entries.
        /// </summary>
        public Image[] ForecastLongImgs;
        public GameObject ForecastLongBtn;
        public Image[] ForecastHuImgs;
        public GameObject ForecastHuBtn;

        /// <summary>
        /// Raw result values as received, before digit splitting; the forecast buttons copy this
        /// array and append one value to it.
        /// </summary>
        public int[] ZhanJiData_;
        /// <summary>
        /// Tens digits of the results, passed unchanged to every ZPL column; GetNumS returns null
        /// if any value is 9 or less.
        /// </summary>
        private int[] DuiziData;


        /// <summary>
        /// Entry point for new room data; Init must run before SetRoomData because SetData draws
        /// into the dictionaries Init creates.
        /// </summary>
        [HotFix]
        protected override void RefreshChildData(object data)
        {
            GameDebug.Log("调用");
            Init();
            BtnGame.onClick.AddListener(OnInput);
            BtnGame.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(OnInput);
            // The cast throws if data is not a RoomitemData.
            RoomitemData roomitemdData = (RoomitemData)data;

            ZhanJiData_ = roomitemdData.ZhanJiData_;
            SetRoomData(roomitemdData.RoomID, roomitemdData.RoomRule, roomitemdData.Time_, roomitemdData.ZhanJiData_);
        }
       
        /// <summary>
        /// Drains the cooling slider from 1 to 0 over coolingTimer seconds; with coolingTimer 15,
        /// after 3 s the value is 1 - 3/15 = 0.8.
        /// </summary>
        [HotFix]
        void Update()
        {
            if (implement)
            {
                if (currentTime < coolingTimer)
                {
                    currentTime += Time.deltaTime;
                    cooling.value = 1 - currentTime / coolingTimer;
                }
                else
                {
                    // Once the elapsed time reaches the duration the drain stops and the slider
                    // keeps its last value; with a duration of 0 this happens on the first frame
                    // and the slider stays at 1.
                    implement = false;
                }
            }
        }

        /// <summary>
        /// Shows the room labels, restarts both countdowns and draws all charts from the packed
        /// result values.
        /// </summary>
        [HotFix]
        public void SetRoomData(string roomid, string roomrule, int time_, int[] data)
        {
            RoomID.text = roomid;
            Roomrule.text = roomrule;
            // The slider drain in Update and the SetTime coroutine both use time_ but run
            // separately.
            InitCountDown(time_);
            if (m_TimeCoroutine != null) StopCoroutine(m_TimeCoroutine);
            m_TimeCoroutine = StartCoroutine(SetTime(time_));
            // Tens digits go to DuiziData before SetData runs, because SetZPL passes them to each
            // column; for a value of 21 the tens digit is 2 and the units digit is 1.
            DuiziData = GetNumS(data, 2);
            SetData(GetNumS(data, 1));
        }
        [HotFix]
        void OnInput()
        {
            GameDebug.LogGreen("点击生效，进入游戏");
        }

        /// <summary>
        /// Resets the item for new data: pooled objects from the previous refresh go back, empty
        /// dictionaries replace the old ones, and a starting set of columns is taken.
        /// </summary>
        [HotFix]
        public void Init()
        {
            m_BJLShort = new BJLShort();
            // The items of an earlier refresh go back to the pool before new ones are taken.
            if (History_Dictionary != null)
            {
                foreach (HistoryItem item in History_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
            if (ZPL_Dictionary != null)
            {
                foreach (ZPLitem item in ZPL_Dictionary.Values) GameSingle<GamePoolManager>.Instance.IntoPool(item.gameObject);
            }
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
            // New dictionaries are created only after the old items have gone back to the pool, so
            // no item is lost or handed back twice.
            History_Dictionary = new Dictionary<int, HistoryItem>();
            ZPL_Dictionary = new Dictionary<int, ZPLitem>();
            DL_Dictionary = new Dictionary<int, DLitem>();
            DYZ_Dictionary = new Dictionary<int, DyzYyXlItem>();
            YY_Dictionary = new Dictionary<int, DyzYyXlItem>();
            XL_Dictionary = new Dictionary<int, DyzYyXlItem>();
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick += OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick += OnForecastHuBtn;
            // Pre-creates 8 ZPL columns; more are added by GetZPLGameObject when the data needs
            // them.
            for (int i = 0; i < 8; i++)
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(i, GameObjects.GetComponent<ZPLitem>());
            }
            // Pre-creates 24 DL columns; GetDLGameObject adds more on demand.
            for (int i = 0; i < 24; i++)
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                DL_Dictionary.Add(i, GameObjects.GetComponent<DLitem>());
            }
            // Twelve paired-column items for each of the three icon grids; GetGameObject adds more
            // on demand.
            for (int i = 0; i < 12; i++)
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, DYZContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                DYZ_Dictionary.Add(i, GameObjects.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, YYContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                YY_Dictionary.Add(i, GameObjects.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, XLContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                XL_Dictionary.Add(i, GameObjects.GetComponent<DyzYyXlItem>());
            }
        }
        /// <summary>
        /// Resets the slider to full and restarts the drain that Update performs, with time_ as its
        /// length in seconds.
        /// </summary>
        [HotFix]
        public void InitCountDown(float time_ = 15)
        {
            cooling.value = 1;
            currentTime = 0;
            coolingTimer = time_;
            implement = true;
        }
        /// <summary>
        /// Redraws every chart as if the next result were value 1 (the Hu button uses 3), without
        /// changing ZhanJiData_; isForecast keeps counts and forecast icons as they were.
        /// </summary>
        [HotFix]
        private void OnForecastLongBtn(GameObject obg)
        {
            int[] data = new int[ZhanJiData_.Length + 1];
            for (int i = 0; i < ZhanJiData_.Length; i++)
            {
                data[i] = ZhanJiData_[i];
            }
            // The appended entry goes in the last slot of the copy, so it becomes the newest
            // column entry in each chart.
            data[ZhanJiData_.Length] = 1;
            SetData(GetNumS(data, 1), true);
        }
        [HotFix]
        private void OnForecastHuBtn(GameObject obg)
        {
            int[] data = new int[ZhanJiData_.Length + 1];
            for (int i = 0; i < ZhanJiData_.Length; i++)
            {
                data[i] = ZhanJiData_[i];
            }
            data[ZhanJiData_.Length] = 3;
            SetData(GetNumS(data, 1), true);
        }
        /// <summary>
        /// Draws all charts from units digits: the ZPL grid straight from _data, the DL and three
        /// icon grids from the lists BJLShort derives.
        /// </summary>
        [HotFix]
        private void SetData(int[] _data, bool isForecast = false)
        {
            // initData gets its own copy, so nothing it does to that array reaches _data, which
            // SetZPL, SetTxts and NextISZhuang still read.
            int[] data = new int[_data.Length];
            _data.CopyTo(data, 0);
            SetZPL(_data, isForecast);
            m_BJLShort.initData(data);
            SetDL(m_BJLShort.DaLuData, isForecast);
            // Each icon grid gets its own list, type code (1, 2, 3), container and dictionary, but
            // all share one prefab.
            SetTuBiaoData(m_BJLShort.DaYanZaiData, 1, m_DyzYyXlpath, DYZContent, DYZ_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.XiaoLuData, 2, m_DyzYyXlpath, YYContent, YY_Dictionary, isForecast);
            SetTuBiaoData(m_BJLShort.YaYaData, 3, m_DyzYyXlpath, XLContent, XL_Dictionary, isForecast);
            // Counts and forecast icons describe real results only, so a forecast redraw leaves
            // them as they were.
            if (!isForecast)
            {
                SetTxts(_data);
                SetForecast(m_BJLShort.NextISZhuang(_data, true), m_BJLShort.NextISZhuang(_data, false));
            }
        }
        /// <summary>
        /// Fills columns of six results in order, with one column past the full ones always drawn
        /// and flagged as last.
        /// </summary>
        [HotFix]
        private void SetZPL(int[] _data, bool isForecast)
        {
            // For 14 results, 14 / 6 = 2, plus 1 gives 3 columns, the third holding results 12 and
            // 13 and four -1 slots; for exactly 12 results the third column is all -1.
            int _num = _data.Length / 6;
            _num++;
            for (int i = 0; i < _num; i++)
            {
                GetZPLGameObject(i).SetData(SplitArray(_data, i + 1, 6), isForecast, i == _num - 1, DuiziData);
            }
            // Columns left from earlier, longer data get six -1 slots instead of being removed.
            int[] data = new int[] { -1, -1, -1, -1, -1, -1 };
            for (int i = _num; i < ZPL_Dictionary.Count; i++)
            {
                GetZPLGameObject(i).SetData(data, isForecast, false, DuiziData);
            }
        }
        /// <summary>
        /// Returns the ZPL column at _index, taking a new one from the pool if the dictionary has
        /// none.
        /// </summary>
        [HotFix]
        public ZPLitem GetZPLGameObject(int _index)
        {
            if (!ZPL_Dictionary.ContainsKey(_index))
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(_index, GameObjects.GetComponent<ZPLitem>());
            }
            return ZPL_Dictionary[_index];
        }
        /// <summary>
        /// Returns the _index-th block (1-based) of _count values, padding with -1 past the end of
        /// _data; for _index 3 and _count 6 it reads positions 12 to 17.
        /// </summary>
        [HotFix]
        private int[] SplitArray(int[] _data, int _index, int _count)
        {
            int startindex = (_index - 1) * _count;
            int endindex = (_index) * _count - 1;
            int[] data = new int[_count];
            // Partial block: for a 14-value array and _index 3, _num = 14 - 12 = 2, so slots 0 and
            // 1 are copied and slots 2 to 5 become -1.
            if (_data.Length < endindex + 1)
            {
                int _num = _data.Length - startindex;
                for (int i = 0; i < _num; i++)
                {
                    data[i] = _data[startindex + i];
                }
                for (int i = _num; i < _count; i++)
                {
                    data[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < _count; i++)
                {
                    data[i] = _data[startindex + i];
                }
            }
            return data;

        }
        /// <summary>
        /// Draws one DL item per list entry, flags the last one, and blanks any extra pooled items;
        /// implement passes on whether the slider drain is still running.
        /// </summary>
        [HotFix]
        public void SetDL(List<BJLIntData[]> _data, bool isForecast)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                GetDLGameObject(i).SetData(_data[i], isForecast, i == _data.Count - 1, true, implement);
            }
            for (int i = _data.Count; i < DL_Dictionary.Count; i++)
            {
                DLitem Data_ = GetDLGameObject(i);
                // A fresh six-element array left at its default values blanks a column left from
                // earlier data.
                BJLIntData[] data = new BJLIntData[6];
                Data_.SetData(data, isForecast, false, true, implement);

            }
        }
        /// <summary>
        /// Returns the DL column at _index, taking a new one from the pool if missing.
        /// </summary>
        [HotFix]
        public DLitem GetDLGameObject(int _index)
        {
            if (!DL_Dictionary.ContainsKey(_index))
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                GameObjects.transform.localScale = Vector3.one;
                DL_Dictionary.Add(_index, GameObjects.GetComponent<DLitem>());
            }
            return DL_Dictionary[_index];
        }
        /// <summary>
        /// Puts two consecutive columns of _data in each item, and a trailing odd column is paired
        /// with an empty array; for 5 columns, items 0 and 1 hold columns 0-1 and 2-3 and item 2
        /// holds column 4.
        /// </summary>
        [HotFix]
        public void SetTuBiaoData(List<BJLIntData[]> _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
            BJLIntData[] data_ = new BJLIntData[6];
            int c_ = _data.Count;
            // With an odd count the loop runs over the even part only and the last column is
            // handled after it.
            bool isOdd = _data.Count % 2 == 1;
            if (isOdd)
            {
                c_--;
            }
            int _index = 0;
            // The loop advances i by two: once in the loop header and once inside the SetData
            // arguments.
            for (int i = 0; i < c_; i++)
            {
                DyzYyXlItem Data_ = GetGameObject(_index, path, _parent, _Dictionary);
                if (!isOdd)
                {
                    // Arguments evaluate left to right, so ++i runs before the i == c_ - 1 check;
                    // with 4 columns the check sees 1 and then 3, flagging only the second item.
                    Data_.SetData(_data[i], _data[++i], _type, isForecast, i == c_ - 1, true, implement);
                }
                else
                {
                    // When a lone column follows, the full pairs get neither the forecast flag nor
                    // the last flag; only the lone item below carries them.
                    Data_.SetData(_data[i], _data[i += 1], _type, false, false, true, implement);
                }
                _index++;
            }
            // With one column, c_ is 0, the loop does nothing and item 0 gets column 0 beside an
            // empty array.
            if (isOdd) GetGameObject(_index++, path, _parent, _Dictionary).SetData(_data[c_], data_, _type, isForecast, true, true, implement);
            // Pooled items past the data are blanked with two empty arrays.
            for (int i = _index; i < _Dictionary.Count; i++)
            {
                GetGameObject(i, path, _parent, _Dictionary).SetData(data_, data_, _type, false, false, true, implement);
            }
        }
        /// <summary>
        /// Shared on-demand lookup for the three icon grids; path and _parent decide where a new
        /// pooled item is placed.
        /// </summary>
        [HotFix]
        public DyzYyXlItem GetGameObject(int _index, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary)
        {
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                GameObjects.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, GameObjects.GetComponent<DyzYyXlItem>());
            }
            return _Dictionary[_index];
        }
        /// <summary>
        /// Counts the values 1, 3 and 2 into the three labels; any other value, such as -1 or 0, is
        /// not counted.
        /// </summary>
        [HotFix]
        public void SetTxts(int[] data)
        {
            int zys = 0;
            int xzs = 0;
            int hzs = 0;
            foreach (int data_ in data)
            {
                if (data_ == 1)
                {
                    zys++;
                    continue;
                }
                if (data_ == 3)
                {
                    xzs++;
                    continue;
                }
                if (data_ == 2)
                {
                    hzs++;
                    continue;
                }
            }
            m_Txts[0].text = "庄 " + zys;
            m_Txts[1].text = "闲 " + xzs;
            m_Txts[2].text = "和 " + hzs;
        }
        /// <summary>
        /// Draws the newest 20 values of _data into 20 history items.
        /// </summary>
        [HotFix]
        public void SetHistory(int[] _data)
        {
            int[] data = GetTwentyData(_data);
            for (int i = 0; i < data.Length; i++)
            {
                GetHistorGameObject(i).SetData(data[i], true);
            }
        }
        /// <summary>
        /// Returns exactly 20 values: the last 20 of a longer array, or all of a shorter one padded
        /// with -1.
        /// </summary>
        [HotFix]
        private int[] GetTwentyData(int[] _data)
        {
            int[] data = new int[20];
            if (_data.Length < 20)
            {
                for (int i = 0; i < _data.Length; i++)
                {
                    data[i] = _data[i];
                }
                for (int i = _data.Length; i < 20; i++)
                {
                    data[i] = -1;
                }
                return data;
            }
            // For 25 values this copies positions 5 to 24, keeping order from oldest to newest.
            for (int i = 0; i < 20; i++)
            {
                data[i] = _data[_data.Length - 20 + i];
            }
            return data;
        }
        /// <summary>
        /// Returns the history item at _index, taking a new one from the pool if missing.
        /// </summary>
        [HotFix]
        public HistoryItem GetHistorGameObject(int _index)
        {
            if (!History_Dictionary.ContainsKey(_index))
            {
                GameObject GameObjects = GameSingle<GamePoolManager>.Instance.GetPool(m_Historypath, Vector3.one, History.transform);
                GameObjects.transform.localScale = Vector3.one;
                History_Dictionary.Add(_index, GameObjects.GetComponent<HistoryItem>());
            }
            return History_Dictionary[_index];
        }
        /// <summary>
        /// Sets the two forecast icon rows from NextISZhuang results: a value of 2 hides the icon,
        /// 1 picks the blue sprite, and anything else picks the red one.
        /// </summary>
        [HotFix]
        public void SetForecast(int[] data1, int[] data2)
        {
            string red_long_moren = "dl_item_red1";
            string ball_moren_ = "corner_ball_red";
            string line_moren_ = "corner_line_red";
            string long_blue = "corner_circle_blue1";
            string ball_blue = "corner_ball_blue";
            string line_blue = "corner_line_blue";
            string sprite_name = string.Empty;
            string tips = string.Empty;

            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] == 2)
                {
                    ForecastLongImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    // Position 0 uses the circle sprite, 1 the ball and 2 the line; a position
                    // above 2 keeps the sprite name chosen for the previous position.
                    if (i == 0)
                    {
                        sprite_name = data1[i] == 1 ? long_blue : red_long_moren;
                    }
                    else if (i == 1)
                    {
                        sprite_name = data1[i] == 1 ? ball_blue : ball_moren_;
                    }
                    else if (i == 2)
                    {
                        sprite_name = data1[i] == 1 ? line_blue : line_moren_;
                    }
                    // Sprites come from the zhanji atlas by name, so each name here must exist in
                    // that atlas.
                    ForecastLongImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", sprite_name);
                    ForecastLongImgs[i].gameObject.SetActive(true);
                }
            }
            // Same mapping as above, applied to the second row of images.
            for (int i = 0; i < data2.Length; i++)
            {
                if (data2[i] == 2)
                {
                    ForecastHuImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    if (i == 0)
                    {
                        sprite_name = data2[i] == 1 ? long_blue : red_long_moren;
                    }
                    else if (i == 1)
                    {
                        sprite_name = data2[i] == 1 ? ball_blue : ball_moren_;
                    }
                    else if (i == 2)
                    {
                        sprite_name = data2[i] == 1 ? line_blue : line_moren_;
                    }
                    ForecastHuImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", sprite_name);
                    ForecastHuImgs[i].gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Returns one decimal digit of value, counted from the right starting at 1; for 213,
        /// position 1 gives 0 because a units digit of 3 maps to 0, and position 2 gives 1.
        /// </summary>
        [HotFix]
        private int GetNum(int value, int pos)
        {
            if (pos == 1)
            {
                if (value % 10 == 3) return 0;
                return value % 10;
            }
            // A higher position is read only if value has that many digits; otherwise the call
            // logs value and returns -1.
            if (value > 9 && pos == 2)
            {
                return value / 10 % 10;
            }
            if (value > 99 && pos == 3)
            {
                return value / 100 % 10;
            }
            if (value > 999 && pos == 4)
            {
                return value / 1000 % 10;
            }
            GameDebug.LogRed("这不是一个正常数:" + value);
            return -1;
        }
        /// <summary>
        /// Splits every element into the digit at pos; unlike GetNum, position 1 keeps a units
        /// digit of 3 as 3.
        /// </summary>
        [HotFix]
        private int[] GetNumS(int[] value, int pos)
        {
            int[] outs = new int[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                if (pos == 1)
                {
                    outs[i] = value[i] % 10;
                }
                else if (value[i] > 9 && pos == 2)
                {
                    outs[i] = value[i] / 10 % 10;
                }
                else if (value[i] > 99 && pos == 3)
                {
                    outs[i] = value[i] / 100 % 10;
                }
                else if (value[i] > 999 && pos == 4)
                {
                    outs[i] = value[i] / 1000 % 10;
                }
                else
                {
                    // One element without enough digits makes the whole result null; for pos 2,
                    // [12, 21] gives [1, 2] but [12, 3] gives null.
                    GameDebug.LogRed("这不是一个正常数:" + value[i]);
                    return null;
                }
            }
            return outs;
        }

        /// <summary>
        /// Shows the betting label with the remaining seconds once per second, then switches to the
        /// settling label.
        /// </summary>
        [HotFix]
        IEnumerator SetTime(int time_)
        {
            // A time_ of 0 or less skips the loop and shows the settling state at once.
            while (time_ > 0)
            {
                Roomstate.text = "下注中";
                Roomstate.alignment = TextAnchor.MiddleLeft;
                // Child 0 shows the remaining seconds; it is scaled to one while counting and to
                // zero when the countdown ends.
                Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
                Roomstate.transform.GetChild(0).GetComponent<Text>().text = time_.ToString();
                yield return new WaitForSeconds(1f);
                time_--;
            }
            if (time_ <= 0)
            {
                Roomstate.text = "结算中";
                Roomstate.alignment = TextAnchor.MiddleRight;
                Roomstate.transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Plain holder for one room's result values, ID, rule, time, state and chip information.
    /// </summary>
    public class RoomitemData_
    {
        public int[] Data;
        public int RoomID;
        public string RoomRule;
        public int Time_;
        public int state;
        public ChipInfo[] ChipInfo_;
    }
}
