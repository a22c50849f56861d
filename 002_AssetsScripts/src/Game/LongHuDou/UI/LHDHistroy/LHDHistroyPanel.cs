/*
 * Shows the dragon and tiger result history panel, driving all its views from one array of round
 * results, where 1 is dragon, 3 is tiger and 2 is a tie, as SetTxts labels them, and -1 marks an
 * empty slot. SetData is the single entry point. It fills the bead road from the raw array and
 * hands a copy to LHShort, whose derived lists feed the big road and the three smaller roads. For
 * real data only, it also updates totals, the ratio bar, the last-twenty history strip and the
 * forecast icons. Data comes from the manager's stored messages in SetTime and from the
 * RefreshZoushi event, while the two forecast buttons replay the same path with one extra round
 * appended. Each view reuses pooled items kept in index-keyed dictionaries, pre-filled in InitData
 * and grown on demand.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Common;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.Tools;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    /// <summary>
    /// Lifecycle hooks come from NBasePanel: OnStart wires buttons, pools and the event
    /// subscription, and OnRemove drops that subscription again.
    /// </summary>
    public class LHDHistroyPanel : NBasePanel
    {
        #region   元素

        /// <summary>
        /// Full ratio bar; its x size minus Img's x size is split between LongImg and HuImg in
        /// proportion to the dragon share.
        /// </summary>
        public RectTransform ScoreProbability;    //分数比例 根据当前成功/总次数
        public RectTransform LongImg;    //龙
        public Text LongProbability;
        /// <summary>
        /// Its width is taken off the bar before the split, so LongImg, HuImg and this image
        /// together span ScoreProbability.
        /// </summary>
        public RectTransform Img;
        public RectTransform HuImg;   //虎
        public Text HuProbability;

        #region 历史记录

        public GameObject History;    //历史记录
        /// <summary>
        /// Keys are slot positions starting at 0; values are items parented under History. InitData
        /// creates 20, and GetHistorGameObject adds more when an unseen index is asked for.
        /// </summary>
        private Dictionary<int, HistoryItem> History_Dictionary;   //历史记录对象池

        #endregion

        #region 龙虎走势图

        #region 珠盘路
        public GameObject ZPLContent;    //珠盘路
        /// <summary>
        /// One item per group of six results; index i shows results 6*i to 6*i+5.
        /// </summary>
        private Dictionary<int, PZLitem> ZPL_Dictionary;    //珠盘路对象池
        #endregion

        #region 大路
        public GameObject DLContent;    //大路
        /// <summary>
        /// One item per big road column, in the order LHShort.DaLuData lists them.
        /// </summary>
        private Dictionary<int, DLitem> DL_Dictionary;    //大路对象池
        #endregion

        #region 大眼仔
        public GameObject DYZContent;    //大眼仔
        /// <summary>
        /// Each item draws two consecutive columns of the big eye road, so N columns need about N/2
        /// items.
        /// </summary>
        private Dictionary<int, DyzYyXlItem> DYZ_Dictionary;    //大眼仔对象池
        #endregion

        #region 小路
        public GameObject YYContent;    //小路
        private Dictionary<int, DyzYyXlItem> YY_Dictionary;    //小路对象池
        #endregion

        #region 小老鼠
        public GameObject XLContent;    //小老鼠
        private Dictionary<int, DyzYyXlItem> XL_Dictionary;    //小老鼠对象池
        #endregion

        #endregion

        #region 龙虎预测
        /// <summary>
        /// Indexed 0, 1, 2 as big road, big eye and small road in SetForecast, so it needs at least
        /// as many entries as the forecast array it receives.
        /// </summary>
        public Image[] ForecastLongImgs;    //  龙预测
        public GameObject ForecastLongBtn;
        public Image[] ForecastHuImgs;    //虎预测
        public GameObject ForecastHuBtn;
        #endregion

        #region 龙虎总分

        /// <summary>
        /// Needs four entries, which SetTxts fills with the dragon, tiger and tie counts and the
        /// number of rounds.
        /// </summary>
        public Text[] m_Txts;    //龙虎总分

        #endregion

        public GameObject BtnX;    //关闭按钮
        #endregion
        #region 字段
        private string m_Historypath = "Common/Chip/Prefab/HistoryItem";
        private string m_PZLpath = "Common/Chip/Prefab/PZLitem";
        private string m_DLpath = "Common/Chip/Prefab/DLitem";
        private string m_DyzYyXlpath = "Common/Chip/Prefab/DyzYyXlItem";
        /// <summary>
        /// Re-initialised through initData on every SetData call; its DaLuData, DaYanZaiData,
        /// XiaoLuData and YaYaData lists feed the chart views.
        /// </summary>
        private LHShort m_LHShort;   //短路数据类,
        /// <summary>
        /// Last real result array. The forecast handlers build a new array from it, so a forecast
        /// press never changes it and each press starts from real data.
        /// </summary>
        private int[] ZhanJiData;    //战绩数据
        #endregion

        #region 重写父类方法
        protected override void OnStart()
        {



            // The pool dictionaries must exist before InitData fills them and before any SetData
            // call reaches the Get helpers.
            m_LHShort = new LHShort();
            History_Dictionary = new Dictionary<int, HistoryItem>();
            ZPL_Dictionary = new Dictionary<int, PZLitem>();
            DL_Dictionary = new Dictionary<int, DLitem>();
            DYZ_Dictionary = new Dictionary<int, DyzYyXlItem>();
            YY_Dictionary = new Dictionary<int, DyzYyXlItem>();
            XL_Dictionary = new Dictionary<int, DyzYyXlItem>();

            // UGUIEventTriggerListener.Get attaches click handlers to the close button and the two
            // forecast buttons.
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(ForecastLongBtn).onClick += OnForecastLongBtn;
            UGUIEventTriggerListener.Get(ForecastHuBtn).onClick += OnForecastHuBtn;
            // Pre-creates items before the coroutine's first SetData, so the padding loops have
            // slots to clear from the start.
            InitData();
            // Paired with removeEventListener in OnRemove, so a removed panel no longer receives
            // refreshes.
            GameSingle<LHDManger>.Instance.addEventListener("RefreshZoushi", OnRefreshHistroyScrollData);
            // The coroutine applies stored data now and again one second later.
            StartCoroutine(SetTime());


        }
        //设置数据
        private IEnumerator SetTime()
        {
            //内存数据可能初始化在网络消息之后,这里补加数据
            if (GameSingle<LHDManger>.Instance.PBBankerRoomInfo_ != null)
            {
                // Uses the room info's result_history when it is present and stores it as the
                // current real history.
                ZhanJiData = GameSingle<LHDManger>.Instance.PBBankerRoomInfo_.result_history;
                SetData(ZhanJiData, false);
            }

            // After one second, the dragon result message, if present, wins over the room info
            // because it is applied last.
            yield return new WaitForSeconds(1.0f);
           
            //内存数据可能初始化在网络消息之后,这里补加数据
            if (GameSingle<LHDManger>.Instance.PBDragonResult_ != null)
            {
                ZhanJiData = GameSingle<LHDManger>.Instance.PBDragonResult_.calc_base.result_history;
                SetData(ZhanJiData, false);
            }
        }

        protected override void OnInit()
        {

        }
        //移除时清理监听事件
        protected override void OnRemove()
        {
            // Same event name and handler as in OnStart; both must match for the unsubscribe to
            // take effect.
            GameSingle<LHDManger>.Instance.removeEventListener("RefreshZoushi", OnRefreshHistroyScrollData);
        }
        #endregion
        /// 关闭历史记录
        private void OnBtnX(GameObject obj)
        {
            // Every item of all six views goes back to GamePoolManager before the panel removes
            // itself.
            foreach (var VARIABLE in History_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }
            foreach (var VARIABLE in ZPL_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }
            foreach (var VARIABLE in DL_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }
            foreach (var VARIABLE in DYZ_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }
            foreach (var VARIABLE in YY_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }
            foreach (var VARIABLE in XL_Dictionary)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(VARIABLE.Value.gameObject);
            }

            // Removes this panel, using the null and 0 arguments shown.
            RemoveStaticPanel(null, 0);


        }

        private void OnRefreshHistroyScrollData(EventX x)
        {
            // A direct cast, so the payload must be a PBDragonResult.
            PBDragonResult data = (PBDragonResult)x.mData;
            // Becomes the new real history that the forecast buttons extend.
            ZhanJiData = data.calc_base.result_history;
            SetData(ZhanJiData, false);
        }


        /// isForecast 判断是否为预测数据   为 true 时 不进行add(多次add 会导致一些数据异常  具体表现为 LHDZoushiPanel 中的RefreshVertical 方法赋值的 preitem 赋值错误, 会导致取到反方向的表现形式  以后版本优化后可以删除isForecast这个条件)
        private void SetData(int[] _data, bool isForecast)
        {
            // The copy goes to LHShort.initData, so that call works on its own array while _data
            // stays as passed for the bead road and the real-data calls below.
            int[] m_ZhanJiData = new int[_data.Length];
            _data.CopyTo(m_ZhanJiData, 0);    //保留一份战绩的副本
            SetZPL(_data, isForecast);
            // Must run before SetDL and the three SetTuBiaoData calls, which read the lists it
            // prepares.
            m_LHShort.initData(m_ZhanJiData);
            SetDL(m_LHShort.DaLuData, isForecast);
            // Type 1, 2 and 3 tell DyzYyXlItem which road it draws; all three roads share one
            // prefab path.
            SetTuBiaoData(m_LHShort.DaYanZaiData, 1, m_DyzYyXlpath, DYZContent, DYZ_Dictionary, isForecast);
            SetTuBiaoData(m_LHShort.XiaoLuData, 2, m_DyzYyXlpath, YYContent, YY_Dictionary, isForecast);
            SetTuBiaoData(m_LHShort.YaYaData, 3, m_DyzYyXlpath, XLContent, XL_Dictionary, isForecast);
            // Forecast calls stop here, so totals, the ratio bar, history and forecast icons keep
            // showing real data while the charts show the hypothetical round.
            if (!isForecast)
            {
                SetTxts(_data);
                SetScoreProbability(_data);
                SetHistory(_data);
                // The true call's result feeds the dragon icon row and the false call's result
                // feeds the tiger row.
                SetForecast(m_LHShort.NextISZhuang(_data, true), m_LHShort.NextISZhuang(_data, false));
            }

        }
        //初始化
        private void InitData()
        {
            // These counts set how many slots the padding loops later clear, since those loops run
            // up to each dictionary's Count.
            for (int i = 0; i < 20; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_Historypath, Vector3.one, History.transform);
                item.transform.localScale = Vector3.one;
                History_Dictionary.Add(i, item.GetComponent<HistoryItem>());
            }

            for (int i = 0; i < 8; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                item.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(i, item.GetComponent<PZLitem>());
            }

            for (int i = 0; i < 24; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                item.transform.localScale = Vector3.one;
                DL_Dictionary.Add(i, item.GetComponent<DLitem>());
            }

            for (int i = 0; i < 12; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, DYZContent.transform);
                item.transform.localScale = Vector3.one;
                DYZ_Dictionary.Add(i, item.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, YYContent.transform);
                item.transform.localScale = Vector3.one;
                YY_Dictionary.Add(i, item.GetComponent<DyzYyXlItem>());
            }
            for (int i = 0; i < 12; i++)
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_DyzYyXlpath, Vector3.one, XLContent.transform);
                item.transform.localScale = Vector3.one;
                XL_Dictionary.Add(i, item.GetComponent<DyzYyXlItem>());
            }
        }
        /// <summary> 获取最后二十个数据，  历史记录是最后20个 </summary>  
        private int[] GetTwentyData(int[] _data)
        {
            // Example: 5 results are copied to slots 0 to 4 and slots 5 to 19 get -1; with 25
            // results, indices 5 to 24 are kept.
            int[] data = new int[20];
            if (_data.Length < 20)
            {
                int index;
                for (index = 0; index < _data.Length; index++)
                {
                    data[index] = _data[index];
                }
                for (int i = _data.Length; i < 20; i++)
                {
                    data[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < 20; i++)
                {
                    data[i] = _data[_data.Length - 20 + i];
                }
            }
            return data;
        }

        // 设置分数比例
        private void SetScoreProbability(int[] _data)
        {
            int LongIndex = 0;
            int HuIndex = 0;
            int TotalIndex = 0;
            // Only 1 and 3 are counted, so ties and -1 padding affect neither side. Example: 6
            // dragons and 4 tigers give a total of 10, a score of 0.6, and labels 60% and 40%.
            int[] Data = GetTwentyData(_data);
            foreach (var data in Data)
            {
                if (data == 1)
                {
                    LongIndex++;
                    TotalIndex++;
                }
                else if (data == 3)
                {
                    HuIndex++;
                    TotalIndex++;
                }
            }
            // With no dragon or tiger in the last twenty, the bar falls back to 10 of 20, which is
            // 50% each.
            if (TotalIndex == 0)
            {
                LongIndex = 10;
                HuIndex = 10;
                TotalIndex = 20;
            }
            double LongScore = (float)LongIndex / TotalIndex;
            // Rounding to two decimals makes the labels whole percentages, such as 0.67 becoming
            // 67%.
            LongScore = System.Math.Round(LongScore, 2);
            LongProbability.text = (LongScore * 100).ToString() + "%";
            HuProbability.text = ((1 - LongScore) * 100).ToString() + "%";
            // At 100% or 0% the label of the empty side is cleared, so only one percentage shows.
            if (LongScore == 1)
            {
                HuProbability.text = "";
            }
            else if (LongScore == 0)
            {
                LongProbability.text = "";
            }
            // Example: with a 400 wide bar, a 20 wide Img and a score of 0.6, LongImg gets 228 and
            // HuImg gets 152, keeping their heights.
            LongImg.sizeDelta = new Vector2((ScoreProbability.sizeDelta.x - Img.sizeDelta.x) * (float)LongScore, LongImg.sizeDelta.y);
            HuImg.sizeDelta = new Vector2((ScoreProbability.sizeDelta.x - Img.sizeDelta.x) * (1 - (float)LongScore), HuImg.sizeDelta.y);
        }

        /// <summary> 更具结果从对象池里取对应的物体 </summary>  
        /// <param name="_index"> 位置下标 </param>  
        public HistoryItem GetHistorGameObject(int _index)
        {

            // Creates and registers a pooled item the first time an index is asked for, so callers
            // never get a missing key.
            if (!History_Dictionary.ContainsKey(_index))
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_Historypath, Vector3.one, History.transform);
                item.transform.localScale = Vector3.one;
                History_Dictionary.Add(_index, item.GetComponent<HistoryItem>());
            }
            return History_Dictionary[_index];
        }

        /// <summary> 设置历史记录 </summary>  
        /// <param name="_data"> 所有战绩 </param>  
        public void SetHistory(int[] _data)
        {
            int[] data = GetTwentyData(_data);
            for (int i = 0; i < data.Length; i++)
            {
                // Every one of the 20 slots is set, so -1 padding is passed to the item as well.
                GetHistorGameObject(i).SetData(data[i], true);
            }
        }
        /// <summary>  根据结果从pool里取对应的物体 </summary>  
        /// <param name="_index"> 位置下标 </param>  
        public PZLitem GetZPLGameObject(int _index)
        {

            if (!ZPL_Dictionary.ContainsKey(_index))
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_PZLpath, Vector3.one, ZPLContent.transform);
                item.transform.localScale = Vector3.one;
                ZPL_Dictionary.Add(_index, item.GetComponent<PZLitem>());
            }
            return ZPL_Dictionary[_index];
        }



        /// <summary>  珠盘路：每行6个  </summary>  
        /// <param name="_data"> 所有数据 </param>  
        /// <param name="isForecast"> 预测 </param>  
        private void SetZPL(int[] _data, bool isForecast)
        {
            // Example: 14 results give 14/6 + 1 = 3 groups; 12 results also give 3, the third
            // being all -1.
            int num = _data.Length / 6;
            num++;

            for (int i = 0; i < num; i++)
            {
                // SplitArray takes a 1-based group number, so i + 1 is passed, and only the final
                // group gets the last flag.
                GetZPLGameObject(i).SetData(SplitArray(_data, i + 1, 6), isForecast, i == num - 1);
            }

            // Groups beyond num, filled by longer earlier data or a forecast, are reset to all -1.
            int[] data = new int[] { -1, -1, -1, -1, -1, -1 };
            for (int j = num; j < ZPL_Dictionary.Count; j++)
            {
                GetZPLGameObject(j).SetData(data, isForecast, false);
            }
        }

        /// <summary>  大数组转小数组  </summary>  
        /// <param name="_data"> 大数组数据 </param>  
        /// <param name="_index"> 第几组 </param>  
        /// <param name="_count"> 一组几个数据 </param>  
        private int[] SplitArray(int[] _data, int _index, int _count)
        {
            // Example: group 3 of size 6 gives start 12 and end 17.
            int start = (_index - 1) * _count;
            int end = _index * _count - 1;
            int[] splitdata = new int[_count];
            // When the data ends inside the group, the available values are copied and the rest
            // filled with -1. With 14 results, group 3 copies 2 values and pads 4.
            if (_data.Length < end + 1)
            {
                int num = _data.Length - (start);
                for (int i = 0; i < num; i++)
                {
                    splitdata[i] = _data[start + i];
                }

                for (int i = num; i < _count; i++)
                {
                    splitdata[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < _count; i++)
                {
                    splitdata[i] = _data[start + i];
                }
            }
            return splitdata;
        }

        /// <summary>  根据结果从pool里取对应的物体  </summary>  
        /// <param name="_index"> 位置下标 </param>  
        public DLitem GetDLGameObject(int _index)
        {
            if (!DL_Dictionary.ContainsKey(_index))
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(m_DLpath, Vector3.one, DLContent.transform);
                item.transform.localScale = Vector3.one;
                DL_Dictionary.Add(_index, item.GetComponent<DLitem>());
            }
            return DL_Dictionary[_index];
        }

        /// <summary>  大路 </summary>  
        /// <param name="_data"> 所有数据 </param>  
        ///  <param name="isForecast"> 预测 </param>  
        public void SetDL(List<IntData[]> _data, bool isForecast)
        {
            // Each column gets one pooled item, and only the last is flagged.
            for (int i = 0; i < _data.Count; i++)
            {
                GetDLGameObject(i).SetData(_data[i], isForecast, i == _data.Count - 1);
            }

            // Items past the current column count get a fresh six-element array, so columns left
            // from a longer earlier call are replaced.
            for (int j = _data.Count; j < DL_Dictionary.Count; j++)
            {
                DLitem item = GetDLGameObject(j);
                IntData[] data = new IntData[6];
                item.SetData(data, isForecast, false);
            }
        }

        /// <summary>  根据结果从pool里取对应的物体  </summary>  
        /// <param name="_index"> 位置下标 </param>  
        public DyzYyXlItem GetGameObject(int _index, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary)
        {
            // Shared lookup for the three smaller roads; the path, parent and dictionary passed in
            // decide which view grows.
            if (!_Dictionary.ContainsKey(_index))
            {
                GameObject item = GameSingle<GamePoolManager>.Instance.GetPool(path, Vector3.one, _parent.transform);
                item.transform.localScale = Vector3.one;
                _Dictionary.Add(_index, item.GetComponent<DyzYyXlItem>());
            }
            return _Dictionary[_index];
        }

        /// <summary>  大眼仔 小路 小老鼠：每个物体显示两列  </summary>  
        /// <param name="_data"> 所有数据 </param>  
        /// <param name="_type"></param>
        /// <param name="isForecast"> 预测 </param>  
        public void SetTuBiaoData(List<IntData[]> _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
            // Items take columns in pairs, so an odd count is cut by one and the leftover column
            // handled after the loop. Example: 5 columns give count 4, pairs (0,1) and (2,3), then
            // item 2 shows column 4 beside nulldata.
            IntData[] nulldata = new IntData[6];
            int count = _data.Count;
            bool isOdd = _data.Count % 2 == 1;
            if (isOdd)
            {
                count--;
            }
            int index = 0;
            for (int i = 0; i < count; i++)
            {
                DyzYyXlItem item = GetGameObject(index, path, _parent, _Dictionary);
                if (!isOdd)
                {
                    // ++i takes the second column of the pair inside the call, so the loop moves
                    // two columns per item. Because arguments are evaluated left to right, i ==
                    // count - 1 is tested after the increment and marks the final pair.
                    item.SetData(_data[i], _data[++i], _type, isForecast, i == count - 1);
                }
                else
                {
                    // With an odd count, full pairs get false for both flags, and only the
                    // trailing single column below carries isForecast and the last mark.
                    item.SetData(_data[i], _data[++i], _type, false, false);
                }
                index++;
            }
            if (isOdd)
            {
                // The single leftover column uses slot index and is marked last.
                GetGameObject(index++, path, _parent, _Dictionary).SetData(_data[count], nulldata, _type, isForecast, true);
            }
            // Items beyond those used are cleared with two empty columns.
            for (int j = index; j < _Dictionary.Count; j++)
            {
                GetGameObject(j, path, _parent, _Dictionary).SetData(nulldata, nulldata, _type, false, false);
            }
        }

        public void SetTuBiaoData(int[][] _data, int _type, string path, GameObject _parent, Dictionary<int, DyzYyXlItem> _Dictionary, bool isForecast)
        {
        }
        /// <summary>预测</summary> 
        public void SetForecast(int[] data1, int[] data2)
        {
            // Sprite names in the zhanji atlas; the comments name the road each one stands for.
            string LongZhanJiImg1 = "dl_item_red1";    //龙 大路
            string LongZhanJiImg2 = "corner_ball_red";    //龙 大眼仔
            string LongZhanJiImg3 = "corner_line_red";    //龙 小路
            string HuZhanJiImg1 = "corner_circle_blue1";    //虎 大路
            string HuZhanJiImg2 = "corner_ball_blue";     //虎 大眼仔
            string HuZhanJiImg3 = "corner_line_blue";      //虎 小路

            string _ImgName = string.Empty;
            #region 龙
            for (int i = 0; i < data1.Length; i++)
            {
                // A value of 2 hides that slot's icon instead of loading a sprite.
                if (data1[i] == 2)//和
                {
                    ForecastLongImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    // Index 0, 1 and 2 select the big road, big eye and small road sprite pair. A
                    // value of 1 picks the blue sprite, and any other value except 2 picks the red
                    // one.
                    if (i == 0)//大路
                    {
                        _ImgName = data1[i] == 1 ? HuZhanJiImg1 : LongZhanJiImg1;
                    }
                    else if (i == 1)//大眼仔
                    {
                        _ImgName = data1[i] == 1 ? HuZhanJiImg2 : LongZhanJiImg2;
                    }
                    else if (i == 2)//小路
                    {
                        _ImgName = data1[i] == 1 ? HuZhanJiImg3 : LongZhanJiImg3;
                    }
                    // Loads the chosen sprite from the shared atlas and shows the slot.
                    ForecastLongImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", _ImgName);
                    ForecastLongImgs[i].gameObject.SetActive(true);
                }
            }
            #endregion

            #region 虎
            // Same mapping as the dragon row, applied to the tiger row and its array.
            for (int i = 0; i < data2.Length; i++)
            {

                if (data2[i] == 2)//和
                {
                    ForecastHuImgs[i].gameObject.SetActive(false);
                }
                else
                {
                    if (i == 0)//大路
                    {
                        _ImgName = data2[i] == 1 ? HuZhanJiImg1 : LongZhanJiImg1;
                    }
                    else if (i == 1)//大眼仔
                    {
                        _ImgName = data2[i] == 1 ? HuZhanJiImg2 : LongZhanJiImg2;
                    }
                    else if (i == 2)//小路
                    {
                        _ImgName = data2[i] == 1 ? HuZhanJiImg3 : LongZhanJiImg3;
                    }
                    ForecastHuImgs[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", _ImgName);
                    ForecastHuImgs[i].gameObject.SetActive(true);
                }

            }
            #endregion
        }

        private void OnForecastLongBtn(GameObject obg)
        {
            // Does nothing until real history has arrived from SetTime or the event.
            if (ZhanJiData == null)
            {
                return;
            }
            // Example: with 10 real results, data1 has 11 entries, and index 10 holds the
            // hypothetical dragon result 1.
            int[] data1 = new int[ZhanJiData.Length + 1];
            for (int i = 0; i < ZhanJiData.Length; i++)
            {
                data1[i] = ZhanJiData[i];
            }
            data1[ZhanJiData.Length] = 1;

            SetData(data1, true);
        }

        private void OnForecastHuBtn(GameObject obg)
        {
            if (ZhanJiData == null)
            {
                return;
            }
            int[] data1 = new int[ZhanJiData.Length + 1];
            for (int i = 0; i < ZhanJiData.Length; i++)
            {
                data1[i] = ZhanJiData[i];
            }
            // Same as the dragon button, but the appended round is 3, a tiger result.
            data1[ZhanJiData.Length] = 3;

            SetData(data1, true);
        }
        /// <summary> 设置龙虎个数 </summary>  
        /// <param name="data"></param>  
        public void SetTxts(int[] data)
        {
            int longcount = 0;
            int hucount = 0;
            int hecount = 0;
            // Values other than 1, 2 and 3 are counted in no group, yet the round count below uses
            // the full array length.
            foreach (var VARIABLE in data)
            {
                if (VARIABLE == 1)
                {
                    longcount++;
                }
                else if (VARIABLE == 3)
                {
                    hucount++;
                }
                else if (VARIABLE == 2)
                {
                    hecount++;
                }
            }
            m_Txts[0].text = "龙 " + longcount;
            m_Txts[1].text = "虎 " + hucount;
            m_Txts[2].text = "和 " + hecount;
            m_Txts[3].text = "局数 " + (data.Length);
        }
    }
}
