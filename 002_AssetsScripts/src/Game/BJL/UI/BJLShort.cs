/*
 * Turns a list of round results into road grids: 1 and 3 are the two outcomes, and a 2 after the
 * first entry is counted on the entry before it instead of getting its own cell. initData lays the
 * raw list out with GetDaData, groups it into runs of equal outcomes with shortDataTolie, derives
 * three mark lists from those runs with getdayanzai at offsets 0, 1 and 2, and lays each of them
 * out with GetDaData again. NextISZhuang repeats the run and mark steps on a copy with one extra
 * outcome and returns only the last marks. Both write ShortData, so it holds the runs of whichever
 * call ran last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.BJL.UI
{
    public class BJLShort
    {
        public int[][] DaData;

        private int[][] ShortData;

        //大路数据
        public List<BJLIntData[]> DaLuData;

        //大眼仔数据
        public List<BJLIntData[]> DaYanZaiData;

        //小路数据
        public List<BJLIntData[]> XiaoLuData;

        //小强数据
        public List<BJLIntData[]> YaYaData;

        /// <summary>
        /// Previews the next mark of each derived road if outcome 1 (IsLong) or 3 came next. It
        /// returns the last mark at offsets 0, 1 and 2 in that order, with 2 for a road that has no
        /// mark yet. The extra outcome goes into a copy, so _arr is not changed.
        /// </summary>
        public int[] NextISZhuang(int[] _arr, bool IsLong)
        {
            var arr = new int[_arr.Length + 1];
            for (var i = 0; i < _arr.Length; i++)
            {
                arr[i] = _arr[i];
            }

            arr[_arr.Length] = IsLong ? 1 : 3;
            ShortData = shortDataTolie(arr);
            var m_DaYanZaiDatas = getdayanzai(ShortData, 0);
            var m_XiaoLuDatas = getdayanzai(ShortData, 1);
            var m_YaYaDatas = getdayanzai(ShortData, 2);

            return new[] {LastMark(m_DaYanZaiDatas), LastMark(m_XiaoLuDatas), LastMark(m_YaYaDatas)};
        }

        private static int LastMark(int[] marks)
        {
            // getdayanzai only emits 1 or 3, so 2 stands apart as "no mark".
            return marks.Length == 0 ? 2 : marks[marks.Length - 1];
        }

        /// <summary>
        /// Returns the Value of the last cell of the last column, reading rows top-down until the
        /// first null; 2 for an empty list or an empty top cell.
        /// </summary>
        private int GetData(List<BJLIntData[]> _YaYaData)
        {
            var value = 2;
            if (_YaYaData.Count == 0)
            {
                value = 2;
            }
            else
            {
                for (var j = 0; j < _YaYaData[_YaYaData.Count - 1].Length; j++)
                {
                    if (_YaYaData[_YaYaData.Count - 1][j] == null) break;
                    value = _YaYaData[_YaYaData.Count - 1][j].Value;
                }
            }

            return value;
        }

        /// <summary>
        /// GetDaData may move a leading run of 2s inside arr itself, and shortDataTolie reads arr
        /// afterwards; because it skips 2s, the runs match those of the unmodified list.
        /// </summary>
        public void initData(int[] arr)
        {
            DaLuData = GetDaData(arr);
            ShortData = shortDataTolie(arr);
            DaYanZaiData = GetDaData(getdayanzai(ShortData, 0));
            XiaoLuData = GetDaData(getdayanzai(ShortData, 1));
            YaYaData = GetDaData(getdayanzai(ShortData, 2));
        }

        /// <summary>
        /// Lays values into six-row columns: 2s become the Count of the entry before them, each
        /// change of value opens a column, and equal values stack downward, turning right along the
        /// last row once a column is full. Empty input gives an empty list.
        /// </summary>
        private List<BJLIntData[]> GetDaData(int[] _arr)
        {
            var arrs = new List<BJLIntData>();
            var pos = -1;
            for (var i = 0; i < _arr.Length; i++)
            {
                if (_arr[i] != 2)
                {
                    if (i == 0)
                    {
                        break;
                    }
                    else
                    {
                        pos = i;
                        break;
                    }
                }
            }

            // Leading 2s are moved behind the first outcome, so [2,2,1,3] becomes [1,2,2,3] in the
            // caller's array; pos stays -1 when index 0 is already an outcome or every entry is 2.
            if (pos != -1)
            {
                _arr[0] = _arr[pos];
                _arr[pos] = 2;
            }


            for (var i = 0; i < _arr.Length; i++)
            {
                // Index 0 always opens an entry, even a 2, so all-2 input gives one entry with
                // Value 2; later 2s only raise the previous Count. The example above yields 1 with
                // Count 2, then 3 with Count 0.
                if (i == 0 || _arr[i] != 2)
                {
                    arrs.Add(new BJLIntData() {Value = _arr[i], Count = 0});
                }
                else
                {
                    arrs[arrs.Count - 1].Count += 1;
                }
            }

            var DaLuDatas = new List<BJLIntData[]>();
            var clum = 0; //当前第几列
            var row = 0; //当前第几行
            for (var i = 0; i < arrs.Count; i++)
            {
                if (i == 0)
                {
                    var arr = new BJLIntData[6];
                    arr[0] = arrs[i];
                    DaLuDatas.Add(arr);
                }
                else if (arrs[i].Value != arrs[i - 1].Value)
                {
                    // _index ends at the leftmost of the trailing columns with an empty top, which
                    // exist only after a full column spilled right; column 0 always has a top, so
                    // 0 means none. Example: seven equal values fill column 0 and put the seventh
                    // at column 1 row 5; a different value then takes column 1 row 0 instead of a
                    // new column.
                    var _index = 0;
                    for (var j = DaLuDatas.Count - 1; j >= 0; j--)
                    {
                        if (DaLuDatas[j][0] != null)
                            break;

                        _index = j;
                    }

                    if (_index != 0)
                    {
                        DaLuDatas[_index][0] = arrs[i];
                        clum = _index;
                        row = 0;
                    }
                    else
                    {
                        var arr = new BJLIntData[6];
                        arr[0] = arrs[i];
                        DaLuDatas.Add(arr);
                        clum = DaLuDatas.Count - 1;
                        row = 0;
                    }
                }
                else
                {
                    var isOk = false;
                    for (var j = 0; j < 6; j++)
                    {
                        if (DaLuDatas[clum][j] == null)
                        {
                            DaLuDatas[clum][j] = arrs[i];
                            row = j;
                            isOk = true;
                            break;
                        }
                    }

                    // Column full: walk right along the last row used to the first empty cell, or
                    // append a column holding only that row. clum stays put, so every further
                    // equal value repeats the walk from the same column.
                    if (!isOk)
                    {
                        var clum_ = clum;
                        while (!isOk)
                        {
                            clum_++;
                            if (DaLuDatas.Count == clum_)
                            {
                                var arr = new BJLIntData[6];
                                arr[row] = arrs[i];
                                DaLuDatas.Add(arr);
                                isOk = true;
                            }
                            else if (DaLuDatas[clum_][row] == null)
                            {
                                DaLuDatas[clum_][row] = arrs[i];
                                isOk = true;
                            }
                        }
                    }
                }
            }

            return DaLuDatas;
        }

        /// <summary>
        /// 获取大路，大眼仔小路，大强
        /// </summary>
        private static int[][] shortData(int[] arr)
        {
            // Packs results into six-int columns where 0 is empty and the low three bits hold the
            // value; null gives an empty array, and arr itself is rewritten wherever a 2 follows
            // an entry.
            if (arr == null)
            {
                return new int[0][];
            }

            if (arr.Length < 0)
                return null;
            var arrData = new List<int[]>();
            for (var i = 0; i < arr.Length; i++)
            {
                if (i == 0)
                {
                    var _arr = new int[] {arr[0], 0, 0, 0, 0, 0};
                    arrData.Add(_arr);
                }
                else if (arr[i] == 2)
                {
                    // clum is always 0 here, so the entry before a 2 becomes 8 | its low three
                    // bits.
                    var clum = 0;
                    clum = clum >> 3;
                    var row = arr[i - 1] & 7;
                    arr[i - 1] = (clum + 1) << 3 | row;
                }
                else if (arr[i] == arr[i - 1])
                {
                    // Equal to the previous entry: from the right, find a column topped with this
                    // value and fill its first empty cell; if a cell with another value comes
                    // first, the value goes right along the row above that cell to the first free
                    // column or a new one.
                    for (var j = arrData.Count - 1; j > -1; j--)
                    {
                        //找最近的列
                        if (arrData[j][0] != 0 && (arrData[j][0] & 7) == arr[i])
                        {
                            var row = 6;
                            var isOk = false;
                            for (var a = 0; a < 6; a++)
                            {
                                if ((arrData[j][a] & 7) != arr[i])
                                {
                                    if (arrData[j][a] == 0)
                                    {
                                        arrData[j][a] = arr[i];
                                        isOk = true;
                                        break;
                                    }
                                    else
                                    {
                                        row = a - 1;
                                        break;
                                    }
                                }
                            }

                            if (isOk)
                            {
                                break;
                            }
                            else
                            {
                                var clum = 1;
                                while (true)
                                {
                                    if (j + clum > arrData.Count - 1)
                                    {
                                        var new_arr = new int[] {arr[i], 0, 0, 0, 0, 0};
                                        arrData.Add(new_arr);
                                        break;
                                    }
                                    else
                                    {
                                        if (arrData[j + clum][row] == 0)
                                        {
                                            arrData[j + clum][row] = arr[i];
                                            break;
                                        }
                                        else
                                        {
                                            clum++;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A new value goes to the top of the column right of the rightmost filled top,
                    // appending a column if there is none.
                    for (var j = arrData.Count - 1; j > -1; j--)
                    {
                        //找最近的列
                        if (arrData[j][0] != 0)
                        {
                            if (j + 1 > arrData.Count - 1)
                            {
                                var new_arr = new int[] {arr[i], 0, 0, 0, 0, 0};
                                arrData.Add(new_arr);
                                break;
                            }
                            arrData[j + 1][0] = arr[i];
                            break;
                        }
                    }
                }
            }

            return arrData.ToArray();
        }

        /// <summary>
        /// Groups non-2 values into runs of consecutive equal values; 2s are skipped and do not
        /// break a run. Example: [1,1,2,1,3] gives [[1,1,1],[3]], and empty or all-2 input gives no
        /// runs.
        /// </summary>
        public static int[][] shortDataTolie(int[] arr)
        {
            var arrData = new List<List<int>>();
            var Curvalue = -1;
            for (var i = 0; i < arr.Length; i++)
            {
                if (arr[i] != 2)
                {
                    if (arr[i] == Curvalue)
                    {
                        arrData[arrData.Count - 1].Add(arr[i]);
                    }
                    else
                    {
                        Curvalue = arr[i];
                        var _arr = new List<int>();
                        _arr.Add(Curvalue);
                        arrData.Add(_arr);
                    }
                }
            }

            var list = new List<int[]>();
            foreach (var item in arrData)
            {
                list.Add(item.ToArray());
            }

            return list.ToArray();
        }

        /// <summary>
        /// Marks each entry of each run by comparing run lengths at distance lin; every mark is 1
        /// or 3. Example with lin 0 and run lengths 2, 3, 1: run 1 gives 3 and 1 for its second and
        /// third entries, and run 2 gives 1 because lengths 3 and 2 differ, so the result is [3, 1,
        /// 1].
        /// </summary>
        public static int[] getdayanzai(int[][] arr, int lin = 0)
        {
            var arrData = new List<int>();
            for (var i = 0; i < arr.Length; i++)
            {
                for (var j = 0; j < arr[i].Length; j++)
                {
                    if (i > lin)
                    {
                        // Runs up to lin add nothing, and the first entry of run lin + 1 is
                        // skipped because its comparison would read run index -1.
                        if (i == lin + 1 && j == 0)
                        {
                        }
                        else
                        {
                            // First mark of a new run: 3 only when the previous run and the run
                            // 2 + lin back have the same length, else 1.
                            if (j == 0)
                            {
                                //大眼仔询问前一对就行。
                                if (arr[i - 1].Length == arr[i - (2 + lin)].Length)
                                {
                                    arrData.Add(3);
                                }
                                else
                                {
                                    arrData.Add(1);
                                }
                            }
                            else
                            {
                                // Later entries (j ≥ 1) get 3 when the run lin + 1 back has at
                                // least j + 1 entries or at most j - 1, and 1 when it has exactly
                                // j.
                                if ((arr[i - (1 + lin)].Length - (j + 1)) >= 0)
                                {
                                    arrData.Add(3);
                                }
                                else if ((j + 1 - arr[i - (1 + lin)].Length) > 1)
                                {
                                    arrData.Add(3);
                                }
                                else
                                {
                                    arrData.Add(1);
                                }
                            }
                        }
                    }
                }
            }

            return arrData.ToArray();
        }
    }
}
