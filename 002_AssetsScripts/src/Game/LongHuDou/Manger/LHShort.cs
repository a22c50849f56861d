/*
 * Builds road grids from a sequence of result codes 1, 2 and 3, where 2 is the code treated as a
 * tie. initData lays the raw sequence into six-row columns with GetDaData and groups the non-tie
 * codes into streaks with shortDataTolie. It feeds those streaks to getdayanzai at offsets 0, 1
 * and 2 to get sequences of 1s and 3s, and lays each of those out with GetDaData too. NextISZhuang
 * repeats the derived steps on a copy with one extra code appended. It then reads one value from
 * each derived grid's last column through GetData.
 */
namespace Assets.Scripts.Game.LongHuDou.Manger
{
    using System.Collections.Generic;
    using XLua;

    // 数据结构，用于存储数据以及数量
    [System.Serializable]
    public class IntData
    {
        /// <summary>
        /// The result code copied from the input; it is 2 only when the whole input is ties.
        /// </summary>
        public int Value;
        /// <summary>
        /// Counts the 2 codes absorbed into this entry: the ties that follow it, plus any ties that
        /// came before the first non-tie result.
        /// </summary>
        public int Count;
    }

    /// <summary>
    /// XLua attribute marking the class for access from Lua.
    /// </summary>
    [LuaCallCSharp]
    public class LHShort
    {
        public int[][] DaData; 
        // 存储转换后的珠盘数值，数据为不定项的数据结构
        int[][] ShortData;

        // 大路数据
        public List<IntData[]> DaLuData;
        // 大眼仔数据
        public List<IntData[]> DaYanZaiData;
        // 小路数据
        public List<IntData[]> XiaoLuData;
        // 牙牙数据
        public List<IntData[]> YaYaData;

        /// <summary>
        /// Runs the derived steps of initData on a copy with 1 appended when IsLong is true and 3
        /// otherwise, and changes no field. It returns the DaYanZai, XiaoLu and YaYa values in that
        /// order, each 1 or 3, or 2 when that road is empty. Example: {1,3} with IsLong gives runs
        /// [[1],[3],[1]], derived sequences {3}, {} and {}, and the result [3,2,2].
        /// </summary>
        public int[] NextISZhuang(int[] _arr, bool IsLong)
        {
            // The copy leaves the caller's array unchanged and makes room for the appended code.
            int[] arrData = new int[_arr.Length+1];
            for (int i = 0; i < _arr.Length; i++)
            {
                arrData[i] = _arr[i];
            }

            if (IsLong)
            {
                arrData[_arr.Length] = 1;
            }
            else
            {
                arrData[_arr.Length] = 3;
            }

            int[][] arr = shortDataTolie(arrData);

            // getdayanzai returns only 1s and 3s, so GetDaData's tie handling never applies here;
            // it only lays the codes into columns.
            List<IntData[]> DaYanZaiDataa = GetDaData(getdayanzai(arr, 0));
            List<IntData[]> XiaoLuDataa = GetDaData(getdayanzai(arr, 1));
            List<IntData[]> YaYaDataa = GetDaData(getdayanzai(arr, 2));
 
            return new int[] { GetData(DaYanZaiDataa), GetData(XiaoLuDataa), GetData(YaYaDataa) };
        }

        /// <summary>
        /// Scans down the last column, skipping empty cells above its first filled one, and returns
        /// the value of the last filled cell before the next empty one. Returns 2 when there are no
        /// columns.
        /// </summary>
        int GetData(List<IntData[]> _YaYaData)
        {
 
            // Using 2 to mean nothing found works because the derived grids hold only 1 and 3.
            int lastValue = 2;
            if (_YaYaData.Count == 0)
            {
                lastValue = 2;
            }
            else
            {
                for (int i = 0; i < _YaYaData[_YaYaData.Count - 1].Length; i++)
                {
                    // Leading nulls occur in a column GetDaData opened for a tail, whose only
                    // value sits at the tail's row.
                    if (_YaYaData[_YaYaData.Count - 1][i] == null)
                    {
                        if (lastValue != 2)
                        {
                            break;
                        }
                        continue;
                    }
                    lastValue = _YaYaData[_YaYaData.Count - 1][i].Value;
                }
            }

            return lastValue;
           
        }

        /// <summary>
        /// The order matters: GetDaData(arr) runs first and may rewrite arr in place.
        /// shortDataTolie ignores 2s, and that rewrite keeps the order of the non-tie codes, so
        /// ShortData comes out the same. Each call replaces all four lists and ShortData.
        /// </summary>
        public void initData(int[] arr)
        {
            // 大路数据
            DaLuData = GetDaData(arr);
            // 转换成珠盘数据
            ShortData = shortDataTolie(arr);
            // 大眼仔数据
            DaYanZaiData = GetDaData(getdayanzai(ShortData, 0));
            // 小路数据
            XiaoLuData = GetDaData(getdayanzai(ShortData, 1));
            // 牙牙数据
            YaYaData = GetDaData(getdayanzai(ShortData, 2));
        }
             
        // 转换成大路数据
        private List<IntData[]> GetDaData(int[] _arr)
        {
            // 分列 
            List<IntData> wData = new List<IntData>();
            // Set only when ties come before the first non-tie code; it stays -1 if arr starts
            // with a non-tie or holds only ties.
            int indexLou = -1;
            for (int j = 0; j < _arr.Length; j++)
            {
                if (_arr[j] != 2) // 不是和
                {
                    if (j == 0) // 数组第一位无和，就不用登录位置变和了
                    {
                        break;
                    }
                    else
                    {
                        indexLou = j;
                        break;
                    }
                }
            }

            if (indexLou != -1)
            {
                // Moves the first result to slot 0 and turns its old slot into a tie, so leading
                // ties are counted on that result. This writes into the caller's array: {2,2,1,3}
                // becomes {1,2,2,3}.
                _arr[0] = _arr[indexLou];
                _arr[indexLou] = 2;
            }

            for (int j = 0; j < _arr.Length; j++)
            {
                // Slot 0 always opens an entry, so an all-tie input becomes one entry with Value 2
                // and a Count of length minus 1.
                if (j == 0 || _arr[j] != 2) // 第一次 或者不是和
                {
                    IntData newData = new IntData() { Value = _arr[j], Count = 0 };
                    wData.Add(newData);
                }
                else// 是和
                {
                    wData[wData.Count - 1].Count++;
                }
            } 
            
            // Each column is an IntData[6] in which null means an empty cell. sameIndex is the
            // column where the current streak started, and haddleIndex is the row last filled by a
            // downward placement.
            List<IntData[]> solitData = new List<IntData[]>();
            int sameIndex = 0;
            int haddleIndex = 0;
            for (int j = 0; j < wData.Count; j++)
            {
                if (j == 0)
                {
                    // 添加第一项
                    IntData[] daArr = new IntData[6];
                    daArr[0] = wData[j];
                    solitData.Add(daArr);
                }
                else
                {
                    // 上一列不相同
                    if (wData[j].Value != wData[j - 1].Value)
                    {
                        // A new streak goes to the leftmost column in the trailing run of columns
                        // whose row 0 is empty (columns opened by a tail); if there is none, it
                        // gets a new column. Example: seven 1s then a 3 give column 0 full of 1s
                        // and column 1 with a 1 at row 5. The 3 then lands at column 1, row 0.
                        int maxKong = 0;
                        // 从最后一列反着找
                        for (int i = solitData.Count - 1; i >= 0; i--)
                        {
                            // 如果不为空 ，退出
                            if (solitData[i][0] != null)
                            {
                                break;
                            }
                            else
                            {
                                maxKong = i;
                            }
                        }
                        // 在新列找到的空位
                        if (maxKong != 0)
                        {
                            solitData[maxKong][0] = wData[j];
                            sameIndex = maxKong;
                            haddleIndex = 0;
                        }
                        else 
                        {
                            // 新建列 
                            IntData[] daArr = new IntData[6];
                            daArr[0] = wData[j];
                            solitData.Add(daArr);
                            sameIndex = solitData.Count - 1;
                            haddleIndex = 0;
                        }

                    }
                    else
                    {
                        // The same code as the previous entry takes the first empty row of the
                        // streak's start column. If that column is full, the entry moves right
                        // along row haddleIndex to the first column free at that row, and opens a
                        // new column with only that row set when none is free.
                        bool isJump = false;
                        // 同一列的话，先一列一列往下看
                        for (int i = 0; i < 6; i++)
                        {
                            if (solitData[sameIndex][i] == null)
                            {
                                solitData[sameIndex][i] = wData[j];
                                haddleIndex = i;
                                isJump = true;
                                break;
                            }
                        }

                        if (!isJump)
                        {
                            int max = sameIndex;
                            while (!isJump)
                            {
                                max++;
                                if (solitData.Count == max)
                                {
                                    IntData[] daArr = new IntData[6];
                                    daArr[haddleIndex] = wData[j];
                                    solitData.Add(daArr);
                                    isJump = true;
                                }
                                else if (solitData[max][haddleIndex] == null)
                                {
                                    solitData[max][haddleIndex] = wData[j];
                                    isJump = true;
                                }

                            }
                        }

                    }
                }
            }

            // Columns are listed left to right; empty input gives an empty list.
            return solitData;
        }

        /// <summary>
        /// 通过珠盘数据计算
        /// </summary>
        /// <param name="arr">输入数据1:龙，2:和，3:虎</param>
        /// <returns></returns>
        static int[][] shortData(int[] arr)
        {
            if (arr == null)
            {
                return new int[0][];
            }

            if (arr.Length < 0)
            {
                return null;
            }

            List<int[]> current = new List<int[]>(); ;

            for (int i = 0; i < arr.Length; i++)
            {
                if (i == 0)
                {
                    int[] column = new int[] { arr[0], 0, 0, 0, 0, 0 };
                    current.Add(column);
                }
                else if (arr[i] == 2)
                {
                    // 当不为0，则重构计算后面的结果
                    int oldnum = 0;
                    oldnum >>= 3;
                    int newnum = arr[i - 1] & 7;
                    arr[i - 1] = (oldnum + 1) << 3 | newnum;
                }
                else if (arr[i] == arr[i - 1])
                {
                    for (int j = current.Count - 1; j > -1; j--)
                    {
                        if (current[j][0] != 0)
                        {
                            if ((current[j][0] & 7) == arr[i])
                            {
                                int newIndex = 6;
                                bool isFindAddValue = false;
                                for (int k = 0; k < 6; k++)
                                {
                                    // 纵向找空
                                    if ((current[j][k] & 7) != arr[i])
                                    {
                                        if (current[j][k] == 0)
                                        {
                                            current[j][k] = arr[i];
                                            isFindAddValue = true;
                                            break;
                                        }
                                        else
                                        {
                                            newIndex = k - 1;
                                            break;
                                        }

                                    }
                                }

                                if (isFindAddValue)
                                {
                                    break;
                                }

                                for (int k = 1; true; k++)
                                {
                                    // 横向找空,如果不够找，插入一列最后数据
                                    if ((j + k) > current.Count - 1)
                                    {
                                        int[] column = new int[] { arr[i], 0, 0, 0, 0, 0 };
                                        current.Add(column);
                                        break;
                                    }

                                    if (current[j + k][newIndex] == 0)
                                    {
                                        current[j + k][newIndex] = arr[i];
                                        break;
                                    }
                                }
                            }

                            // 同列不符合插入规则，坑位被占用
                        }
                    }
                }
                else
                {
                    // 和前一位不同，横向排比,
                    for (int j = current.Count - 1; j > -1; j--)
                    {
                        // 空数组不统计
                        if (current[j][0] != 0)
                        {
                            // 插入的值，是不是最后了，不是的话插入后面一个数据，是的话插入最后一列的后面
                            if (j + 1 > current.Count - 1)
                            {
                                int[] column = new int[] { arr[i], 0, 0, 0, 0, 0 };
                                current.Add(column);
                            }
                            else
                            {
                                current[j + 1][0] = arr[i];
                            }
                            break;
                        }
                    }
                }
            }

            return current.ToArray();
        }

        /// <summary>
        /// 珠盘转多维数组
        /// </summary>
        /// <param name="arr"></param>
        /// <returns>返回两位数组</returns>
        public static int[][] shortDataTolie(int[] arr)
        {
            // Drops every 2 and groups consecutive equal codes into runs, one array per run with
            // no six-row limit. A tie does not end a run because oldvalue survives it:
            // {1,2,1,3,3,1} gives [[1,1],[3,3],[1]]. Empty or all-tie input gives an empty array.
            List<List<int>> current = new List<List<int>>();
            int oldvalue = -1;
            // 统计各个相同的数量
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != 2)
                {
                    if (arr[i] == oldvalue)
                    {
                        current[current.Count - 1].Add(arr[i]);
                    }
                    else
                    {
                        oldvalue = arr[i];
                        List<int> data = new List<int>();
                        data.Add(oldvalue);
                        current.Add(data);
                    }
                }
            }
            // 转二维
            List<int[]> singchuang = new List<int[]>();
            foreach (var item in current)
            {
                singchuang.Add(item.ToArray());
            }
            return singchuang.ToArray();
        }

           
        /// <summary>
        /// lin 0, 1 or 2 sets how many runs back the comparisons reach. Runs up to index lin, and
        /// the first cell of run lin+1, add nothing, which also keeps the indexes below from going
        /// negative.
        /// </summary>
        public static int[] getdayanzai(int[][] arr, int lin = 0)
        {
            List<int> red = new List<int>();
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 0; j < arr[i].Length; j++)
                {
                    // lin的含义，要统计那一位的路数据，大眼仔(0)，小路(1)，牙牙(2)
                    // 如果大于大眼仔，需要两个数据判定，第一列不统计，第一列第二位是空则不统计,上一条如果不使用数组进行统计，该用什么方式统计
                    if (i > lin)
                    {
                        if (i != lin + 1 || j != 0)
                        {
                            // 如果第二位是空的，需要判断前一列和前(2+lin)列的长度是否相同
                            if (j == 0)
                            {
                                // At the top of a run, compare the previous run's length with the
                                // length of the run 2+lin back: equal adds 3, different adds 1.
                                // With lin 0 and run lengths 2,2,1, run 2 compares 2 with 2 and
                                // adds 3.
                                if (arr[i - 1].Length == arr[i - (2 + lin)].Length)
                                {
                                    red.Add(3);
                                }
                                else
                                {
                                    red.Add(1);
                                }
                            }
                            // 如果当前位合上次的位置数据比大于1红色，小于1蓝色
                            else if (arr[i - (1 + lin)].Length - (j + 1) >= 0)
                            {
                                // Lower cells compare row j with the run 1+lin back: if that run
                                // reaches row j, this adds 3.
                                red.Add(3);
                            }
                            else if (((j + 1) - arr[i - (1 + lin)].Length) > 1)
                            {
                                // Two or more rows past that run's end also adds 3, and exactly
                                // one row past adds 1. With lengths 2,2,1 and lin 0, run 1 row 1
                                // sees a run of length 2 and adds 3, so the whole output is {3,3}.
                                red.Add(3);
                            }
                            else
                            {
                                red.Add(1);
                            }
                        }
                    }
                }
            }
            return red.ToArray();
        } 
    }
}
