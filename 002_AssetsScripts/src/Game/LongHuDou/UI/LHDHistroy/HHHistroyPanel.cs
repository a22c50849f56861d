/*
 * Draws a history and trend-road panel from an int array of past results, each reduced to 1 or 3.
 * It fills pooled UI items for a 20-result strip, a bead grid, a big road, three derived roads, a
 * two-part share bar, per-result special items and two rows of forecast icons. OnStart creates the
 * dictionaries and pre-builds the items before any data arrives. A coroutine then loads results
 * from the manager's room info and, one second later, from the latest round result, and the
 * "RefreshZoushi" event redraws on each new result. SetData is the single drawing entry point,
 * with LHShort turning the results into road columns and forecasts; the forecast buttons call it
 * with one hypothetical extra result.
 */
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Tools;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using foundation;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    /// <summary>
    /// Keeps one dictionary per display area, keyed by slot index, so that items taken from
    /// GamePoolManager are created once and reused on every redraw. The Get helpers add an item
    /// whenever an index is missing, so a dictionary only grows.
    /// </summary>
    public class HHHistroyPanel : NBasePanel
    {
        /// <summary>
        /// Prefab paths passed to GamePoolManager.GetPool. The three derived roads share
        /// m_DyzYyXlpath and differ only by parent object, dictionary and the type number given to
        /// SetTuBiaoData.
        /// </summary>
        string m_Historypath = "Common/Chip/Prefab/HistoryItem";
        string m_PZLpath = "Common/Chip/Prefab/PZLitem";
        string m_DLpath = "Common/Chip/Prefab/DLitem";
        string m_DyzYyXlpath = "Common/Chip/Prefab/DyzYyXlItem";

        /// <summary>
        /// Prefab for the items that SetSpecialType fills from the raw, unconverted results.
        /// </summary>
        string m_Tspath = "Game/HH/Prefabs/HHResult";

        /// <summary>
        /// The width of ScoreProbability minus the width of Img is the space that the Long and Hu
        /// bars split between them in SetScoreProbability.
        /// </summary>
        public RectTransform ScoreProbability;
        public RectTransform LongImg;
        public Text LongProbability;
        public RectTransform Img;
        public RectTransform HuImg;
        public Text HuProbability;


        public GameObject History;
        private Dictionary<int, HistoryItem> History_Dictionary;
        /// <summary>
        /// 珍珠路Content
        /// </summary>
        public GameObject ZPLContent;
        private Dictionary<int, PZLitem> ZPL_Dictionary;
        /// <summary>
        /// 大路
        /// </summary>
        public GameObject DLContent;
        private Dictionary<int, DLitem> DL_Dictionary;
        /// <summary>
        /// 大眼仔
        /// </summary>
        public GameObject DYZContent;
        private Dictionary<int, DyzYyXlItem> DYZ_Dictionary;
        /// <summary>
        /// 小路
        /// </summary>
        public GameObject YYContent;
        private Dictionary<int, DyzYyXlItem> YY_Dictionary;
        /// <summary>
        /// 小蟑螂
        /// </summary>
        public GameObject XLContent;
        private Dictionary<int, DyzYyXlItem> XL_Dictionary;


        /// <summary>
        /// 预测龙出发
        /// </summary>
        public Image[] ForecastLongImgs;
        /// <summary>
        /// 预测龙按钮
        /// </summary>
        public GameObject ForecastLongBtn;
        /// <summary>
        /// 预测虎出发
        /// </summary>
        public Image[] ForecastHuImgs;
        /// <summary>
        /// 预测虎按钮
        /// </summary>
        public GameObject ForecastHuBtn;


        //特殊特写
        public GameObject TSContent;
        private Dictionary<int, HHResult> Ts_Dictionary;

        public GameObject BtnX;
        /// <summary>
        /// Road builder. Its initData must run on the current results before DaLuData,
        /// DaYanZaiData, XiaoLuData or YaYaData are read, and SetData keeps that order.
        /// </summary>
        LHShort m_LHShort;

        /// <summary>
        /// Raw results as received, kept because SetSpecialType needs the original values rather
        /// than the 1-or-3 view.
        /// </summary>
        int[] OriginalZhanJiData;
        /// <summary>
        /// 实际开奖结果
        /// </summary>
        int[] ZhanJiData;

        /// <summary>
        /// The dictionaries must exist before InitData adds items and before any event can reach
        /// SetData. For that reason they are created first, and the listener and coroutine start
        /// only after the items are built.
        /// </summary>
        protected override void OnStart()
        {
            m_LHShort = new LHShort();
            History_Dictionary = new Dictionary<int, HistoryItem>();
            ZPL_Dictionary = new Dictionary<int, PZLitem>();
            DL_Dictionary = new Dictionary<int, DLitem>();
            DYZ_Dictionary = new Dictionary<int, DyzYyXlItem>();
            YY_Dictionary = new Dictionary<int, DyzYyXlItem>();
            XL_Dictionary = new Dictionary<int, DyzYyXlItem>();

            Ts_Dictionary = new Dictionary<int, HHResult>(); ;

            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick += OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick += OnForecastHuBtn;
            InitData();
            // Added here and removed in OnRemove, so a removed panel gets no further result
            // events.
            GameSingle<LHDManger>.Instance.addEventListener("RefreshZoushi", OnRefreshHHSettlement, 0);
            StartCoroutine(SetTime());
        }

        protected override void OnInit()
        {
        }


        protected override void OnRemove()
        {
            GameSingle<LHDManger>.Instance.removeEventListener("RefreshZoushi", OnRefreshHHSettlement);
        }
        /// <summary>
        /// Draws the history in the room info at once, if any, and after one second redraws from
        /// the latest round result if one exists. Either source may be null and is then skipped,
        /// leaving the pre-built items as they were.
        /// </summary>
        IEnumerator SetTime()
        {
            if (GameSingle<LHDManger>.Instance.PBBankerRoomInfo_ != null)
            {
                OriginalZhanJiData = GameSingle<LHDManger>.Instance.PBBankerRoomInfo_.result_history;
                ZhanJiData = GetResultHistory(OriginalZhanJiData);
                SetData(ZhanJiData, false);
            }
            yield return new WaitForSeconds(1.0f);
            if (GameSingle<LHDManger>.Instance.PBRedBlackResult_ != null)
            {
                OriginalZhanJiData = GameSingle<LHDManger>.Instance.PBRedBlackResult_.calc_base.result_history;
                ZhanJiData = GetResultHistory(OriginalZhanJiData);
                SetData(ZhanJiData, false);
            }
        }

        void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }
        /// <summary>
        /// The event data is cast to PBRedBlackResult, and the cast throws for any other type. Each
        /// event replaces both stored arrays and redraws every area.
        /// </summary>
        void OnRefreshHHSettlement(EventX x)
        {
            PBRedBlackResult PBRedBlackResult_ = (PBRedBlackResult)x.mData;
            OriginalZhanJiData = PBRedBlackResult_.calc_base.result_history;
            ZhanJiData = GetResultHistory(OriginalZhanJiData);
            SetData(ZhanJiData, false);
        }

        /// <summary>
        /// Maps each raw value by its integer tens digit: a tens digit of 1 gives 1, and any other
        /// gives 3. For example, 12 gives 1, while 25 and 7 both give 3. The output has the same
        /// length as the input, so an empty input yields an empty array.
        /// </summary>
        int[] GetResultHistory(int[] _data)
        {
            int[] ZhanJiData = new int[_data.Length];
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] / 10 == 1) { ZhanJiData[i] = 1; }
                else { ZhanJiData[i] = 3; }
            }
            return ZhanJiData;
        }

        /// <summary>
        /// SetZPL reads the results directly, but the big road and derived roads need
        /// m_LHShort.initData to have run on the same array first. When isForecast is false, the
        /// strip, share bar, special items and forecast icons are also refreshed; a forecast
        /// preview redraws only the roads.
        /// </summary>
        void SetData(int[] _data, bool isForecast)
        {
            SetZPL(_data, isForecast);
            //析出结算的数据
            m_LHShort.initData(_data);
            SetDL(m_LHShort.DaLuData, isForecast);
            SetTuBiaoData(m_LHShort.DaYanZaiData, 1, m_DyzYyXlpath, DYZContent, DYZ_Dictionary, isForecast);
            SetTuBiaoData(m_LHShort.XiaoLuData, 2, m_DyzYyXlpath, YYContent, YY_Dictionary, isForecast);
            SetTuBiaoData(m_LHShort.YaYaData, 3, m_DyzYyXlpath, XLContent, XL_Dictionary, isForecast);

            if (!isForecast)
            {
                SetScoreProbability(_data);
                SetHistory(_data);
                SetSpecialType();
                // NextISZhuang is asked twice, with true for the Long icon row and with false for
                // the Hu icon row.
                SetForecast(m_LHShort.NextISZhuang(_data, true), m_LHShort.NextISZhuang(_data, false));
            }
        }

        //初始化生成
        void InitData()
        {
            //历史记录初始化 
            for (int i = 0; i < 20; i++)
            {
                // Pre-builds 20 history slots, matching the 20 entries that GetTwentyData returns,
                // so SetHistory finds every index already present.
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_Historypath, Vector3.one, History.transform);
                _go.transform.localScale = Vector3.one;
                History_Dictionary.Add(i, _go.GetComponent<HistoryItem>());
            }
            //珠盘路
            for (int i = 0; i < 8; i++)
            {
                // Eight bead columns of six results each are built up front. SetZPL adds more on
                // demand and blanks those beyond the data.
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                _go.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(i, _go.GetComponent<PZLitem>());
            }
            //大路
            for (int i = 0; i < 24; i++)
            {
                // Builds 24 big-road columns up front; SetDL blanks any that the data does not
                // cover.
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                _go.transform.localScale = Vector3.one;
                DL_Dictionary.Add(i, _go.GetComponent<DLitem>());
            }
            //大眼仔
            for (int i = 0; i < 12; i++)
            {
                // Each derived road gets 12 items. Because SetTuBiaoData places two columns in
                // each item, 12 items hold 24 columns before more are added.
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, DYZContent.transform);
                _go.transform.localScale = Vector3.one;
                DYZ_Dictionary.Add(i, _go.GetComponent<DyzYyXlItem>());
            }
            //小路
            for (int i = 0; i < 12; i++)
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, YYContent.transform);
                _go.transform.localScale = Vector3.one;
                YY_Dictionary.Add(i, _go.GetComponent<DyzYyXlItem>());
            }
            //小蟑螂
            for (int i = 0; i < 12; i++)
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, XLContent.transform);
                _go.transform.localScale = Vector3.one;
                XL_Dictionary.Add(i, _go.GetComponent<DyzYyXlItem>());
            }
        }

        /// <summary>
        /// Always returns 20 entries: the last 20 results when there are at least 20, otherwise all
        /// results followed by -1 padding. For example, 25 results give source indices 5 to 24,
        /// while 3 results give those 3 followed by seventeen -1 values.
        /// </summary>
        int[] GetTwentyData(int[] _data)
        {
            int[] _data_ = new int[20];
            if (_data.Length < 20)
            {
                for (int i = 0; i < _data.Length; i++)
                {
                    _data_[i] = _data[i];
                }
                for (int i = _data.Length; i < 20; i++)
                {
                    _data_[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < 20; i++)
                {
                    _data_[i] = _data[_data.Length - 20 + i];
                }
            }
            return _data_;
        }

        /// <summary>
        /// 设置胜负概率
        /// </summary>
        /// <param name="_data">开奖记录</param>
        void SetScoreProbability(int[] _data)
        {
            int[] _data_ = GetTwentyData(_data);
            int LongCount = 0;
            int HuCount = 0;
            int AllCount = 0;

            // Only 1 and 3 are counted, so the -1 padding and any other value add nothing to
            // either side.
            foreach (int i in _data_)
            {
                if (i == 1)
                {
                    LongCount++;
                    AllCount++;
                }
                else if (i == 3)
                {
                    HuCount++;
                    AllCount++;
                }
            }
            // With no counted results, the bar is shown evenly split as 10 against 10, which also
            // avoids dividing by zero.
            if (AllCount == 0)
            {
                LongCount = 10;
                HuCount = 10;
                AllCount = 20;
            }

            // The share is taken over the counted results, not the -1 padding. It is rounded to two
            // decimals so the two labels add up to 100%. For example, 7 of 20 gives 0.35, which
            // shows as 35% and 65%.
            double LongProbability1 = LongCount / (float)AllCount;
            LongProbability1 = System.Math.Round(LongProbability1, 2);

            LongProbability.text = (LongProbability1 * 100).ToString() + "%";
            HuProbability.text = ((1 - LongProbability1) * 100).ToString() + "%";

            // Both bars share the width left after Img in proportion to the rounded Long share, so
            // together they fill exactly that space.
            LongImg.sizeDelta = new Vector2((ScoreProbability.sizeDelta.x - Img.sizeDelta.x) * (float)LongProbability1, LongImg.sizeDelta.y);
            HuImg.sizeDelta = new Vector2((ScoreProbability.sizeDelta.x - Img.sizeDelta.x) * (1f - (float)LongProbability1), HuImg.sizeDelta.y);
        }

        /// <summary>
        /// 获取历史记录指定下标物体
        /// </summary>
        public HistoryItem GetHistorGameObject(int _index)
        {
            // Adds a missing slot under History in the same way InitData does, so indices past 19
            // also work.
            if (!History_Dictionary.ContainsKey(_index))
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_Historypath, Vector3.one, History.transform);
                _go.transform.localScale = Vector3.one;
                History_Dictionary.Add(_index, _go.GetComponent<HistoryItem>());
            }

            return History_Dictionary[_index];
        }

        public void SetHistory(int[] _data)
        {
            // Always writes 20 slots, and each slot past the available results receives -1.
            int[] _data_ = GetTwentyData(_data);
            for (int i = 0; i < _data_.Length; i++)
            {
                GetHistorGameObject(i).SetData(_data_[i]);
            }
        }

        /// <summary>
        /// 获取珍珠路指定下标物体
        /// </summary>
        public PZLitem GetZPLGameObject(int _index)
        {
            if (!ZPL_Dictionary.ContainsKey(_index))
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                _go.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(_index, _go.GetComponent<PZLitem>());
            }

            return ZPL_Dictionary[_index];
        }

        void SetZPL(int[] _data, bool isForecast)
        {
            //计算需要显示的列数
            int _index = _data.Length / 6;
            // The column count is rounded up. For example, 13 results give 2 full columns plus 1,
            // so 3 columns, and the third holds 1 result and 5 padding values.
            if (_data.Length % 6 != 0)
                _index++;

            for (int i = 1; i <= _index; i++)
            {
                // Only the last filled column gets true for the third argument.
                GetZPLGameObject(i - 1).SetData(SplitArray(_data, i, 6), isForecast, i == _index, false);
            }
            int[] DefaultData = new int[] { -1, -1, -1, -1, -1, -1 };
            // Columns after the data, up to the dictionary's current size, get all -1, so values
            // from an earlier, longer draw (such as a forecast preview) are overwritten.
            for (int i = _index; i < ZPL_Dictionary.Count; i++)
            {
                GetZPLGameObject(i).SetData(DefaultData, isForecast, false, false);
            }
        }

        /// <summary>
        /// Returns the 1-based _index-th block of _count values. If the data ends inside the block,
        /// the rest is -1; for 13 values, block 3 covers indices 12 to 17, so it copies index 12
        /// and pads five slots. SetZPL keeps _index within its rounded-up column count, so
        /// StartIndex always falls inside the data.
        /// </summary>
        int[] SplitArray(int[] _data, int _index, int _count)
        {
            int StartIndex = (_index - 1) * _count;
            int EndIndex = _index * _count - 1;

            int[] _data_ = new int[_count];
            if (_data.Length <= EndIndex)
            {

                int _surplusCount = _data.Length - StartIndex;
                for (int i = 0; i < _surplusCount; i++)
                {
                    _data_[i] = _data[StartIndex + i];
                }
                for (int i = _surplusCount; i < _count; i++)
                {
                    _data_[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < _count; i++)
                {
                    _data_[i] = _data[StartIndex + i];
                }
            }
            return _data_;
        }

        /// <summary>
        /// 获取大路指定下标物体
        /// </summary>
        public DLitem GetDLGameObject(int _index)
        {
            if (!DL_Dictionary.ContainsKey(_index))
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                _go.transform.localScale = Vector3.one;
                DL_Dictionary.Add(_index, _go.GetComponent<DLitem>());
            }

            return DL_Dictionary[_index];
        }

        /// <summary>
        /// Draws one column per DaLuData entry and marks only the last one. Remaining existing
        /// columns are reset with a fresh six-element IntData array and the extra flag set to true.
        /// </summary>
        public void SetDL(List<IntData[]> _data, bool isForecast)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                GetDLGameObject(i).SetData(_data[i], isForecast, i == (_data.Count - 1));
            }
            for (int i = _data.Count; i < DL_Dictionary.Count; i++)
            {
                DLitem _dlItem = GetDLGameObject(i);
                IntData[] __data = new IntData[6];
                _dlItem.SetData(__data, isForecast, false, true);
            }
        }


        public DyzYyXlItem GetGameObject(int _index, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary)
        {
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                _go.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, _go.GetComponent<DyzYyXlItem>());
            }

            return _Dictionary[_index];
        }

        /// <summary>
        /// Each item shows two consecutive columns. With an even count, the pairs fill count/2
        /// items and the last pair gets isForecast and the last flag. With an odd count, the pairs
        /// get false for both, and the leftover column goes into one more item next to an empty
        /// array, carrying isForecast and true. For example, 5 columns give pairs (0,1) and (2,3),
        /// then item 2 holds column 4. Items after the data are cleared.
        /// </summary>
        public void SetTuBiaoData(List<IntData[]> _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
            IntData[] _intDatas = new IntData[6];
            int __count = _data.Count;
            bool isJi = _data.Count % 2 == 1;
            if (isJi)
            {
                __count--;
            }
            int _index = 0;
            for (int i = 0; i < __count; i++)
            {
                DyzYyXlItem _dlItem = GetGameObject(_index, path, _parent, _Dictionary);
                if (!isJi)
                {
                    // i is advanced inside the call, so each loop pass uses two columns. Arguments
                    // are evaluated left to right, so the last-pair check sees the advanced i.
                    _dlItem.SetData(_data[i], _data[++i], _type, isForecast, i == __count - 1, true);
                }
                else
                {
                    _dlItem.SetData(_data[i], _data[++i], _type, false, false, true);
                }
                _index++;
            }
            if (isJi)
            {
                // _index is post-incremented, so the clearing loop below starts after this
                // leftover item.
                DyzYyXlItem _dlItem = GetGameObject(_index++, path, _parent, _Dictionary);
                _dlItem.SetData(_data[__count], _intDatas, _type, isForecast, true, true);
            }
            for (int i = _index; i < _Dictionary.Count; i++)
            {
                DyzYyXlItem _dlItem = GetGameObject(i, path, _parent, _Dictionary);
                {
                    _dlItem.SetData(_intDatas, _intDatas, _type, false, false, true);
                }
            }
        }
        /// <summary>
        /// Each array is read by position: index 0 chooses between RedBig and BlackBig, index 1
        /// between RedSmall and BlackSmall, and index 2 between RedEqual and BlackEqual. A value of
        /// 1 picks red and any other value picks black, except that 2 hides that image instead.
        /// Both image arrays need at least as many entries as the data arrays.
        /// </summary>
        public void SetForecast(int[] data1, int[] data2)
        {
            string RedBig = "corner_circle_red";
            string RedSmall = "corner_ball_red";
            string RedEqual = "corner_line_red";

            string BlackBig = "black_circle";
            string BlackSmall = "black_point";
            string BlackEqual = "corner_line_black";
            string SpStr = string.Empty;
            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] == 2)
                {
                    ForecastLongImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    if (i == 0) { SpStr = (data1[i] == 1) ? RedBig : BlackBig; }
                    else if (i == 1) { SpStr = (data1[i] == 1) ? RedSmall : BlackSmall; }
                    else if (i == 2) { SpStr = (data1[i] == 1) ? RedEqual : BlackEqual; }
                    ForecastLongImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", SpStr);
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
                    if (i == 0) { SpStr = (data2[i] == 1) ? RedBig : BlackBig; }
                    else if (i == 1) { SpStr = (data2[i] == 1) ? RedSmall : BlackSmall; }
                    else if (i == 2) { SpStr = (data2[i] == 1) ? RedEqual : BlackEqual; }
                    ForecastHuImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", SpStr); ;
                    ForecastHuImgs[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Previews the roads with one extra result of 1 appended to the current results, as the
        /// Long forecast icons do. ZhanJiData is not changed, and the next real update redraws
        /// everything.
        /// </summary>
        void OnForecastLongBtn(GameObject obg)
        {
            int[] DataTemp = new int[ZhanJiData.Length + 1];
            for (int i = 0; i < ZhanJiData.Length; i++)
            {
                DataTemp[i] = ZhanJiData[i];
            }
            DataTemp[ZhanJiData.Length] = 1;
            SetData(DataTemp, true);
        }
        /// <summary>
        /// Previews the roads with one extra result of 3 appended, leaving ZhanJiData unchanged.
        /// </summary>
        void OnForecastHuBtn(GameObject obg)
        {
            int[] DataTemp = new int[ZhanJiData.Length + 1];
            for (int i = 0; i < ZhanJiData.Length; i++)
            {
                DataTemp[i] = ZhanJiData[i];
            }
            DataTemp[ZhanJiData.Length] = 3;
            SetData(DataTemp, true);
        }


        /// <summary>
        /// Creates missing HHResult items in the same lazy way as the other Get helpers.
        /// </summary>
        public HHResult GetTs_Dictionary(int _index, string path, GameObject _parent, Dictionary<int, HHResult> _Dictionary)
        {
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject _go = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                _go.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, _go.GetComponent<HHResult>());
            }

            return _Dictionary[_index];
        }

        public void SetSpecialType()
        {
            // Uses the raw results, so each item receives its original value. Because padding only
            // follows the real results, index TypeCount - 1 is the newest result, and that item
            // alone is flagged true; padded slots are not touched.
            int[] _datas = GetTwentyData(OriginalZhanJiData);
            int TypeCount = 0;
            for (int i = 0; i < _datas.Length; i++)
            {
                if (_datas[i] != -1) { TypeCount++; };
            }
            for (int i = 0; i < _datas.Length; i++)
            {
                if (_datas[i] != -1)
                {
                    GetTs_Dictionary(i, m_Tspath, TSContent, Ts_Dictionary).SetData(_datas[i], i == (TypeCount - 1), true);
                }
            }
        }
    }
}
