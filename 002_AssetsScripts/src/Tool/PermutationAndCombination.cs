/*
 * Generic helpers that list the permutations and combinations of an array's elements, returning
 * each result as a new array. Combinations come from a recursive walk that fills an index array
 * from its last slot downward. Permutations come from swapping elements in place, copying the
 * array at each leaf and swapping back. GetPermutation(t, n) chains the two: it takes every
 * n-element combination and then permutes each one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Tool
{
    public class PermutationAndCombination<T>
    {
        public static void Swap(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        /// <param name="list">排列结果存放的点</param>

        /// <param name="t">被取值的数组</param>

        /// <param name="n">第一位的取值范围0->n-1</param>

        /// <param name="m">组合元素的数量</param>

        /// <param name="b">辅助数组，用于存储每次组合时，元素在数组中的具体位置</param>

        /// <param name="M">这个m是不变的数据，m会变化</param>

        private static void GetCombination(ref List<T[]> list, T[] t, int n, int m, int[] b, int M)
        {
            // i stops at m so that the lower slots still have at least m - 1 smaller indices to
            // use. Indices in b therefore rise strictly, and each combination keeps the array's
            // order. For [A,B,C] with m = 2, the results are [B,C], [A,C], [A,B].
            for (int i = n; i >= m; i--)
            {

                //这种取值方式保证每次结果当中第一位都是不同的值

                b[m - 1] = i - 1;

                // Each recursion fills the next lower slot using only indices below i - 1.
                if (m > 1)
                {
                    GetCombination(ref list, t, i - 1, m - 1, b, M);
                }
                else
                {
                    if (list == null)
                        list = new List<T[]>();

                    T[] tArray = new T[M];

                    // b.Length equals M, because the public GetCombination creates b with n slots
                    // and passes n as M.
                    for (int j = 0; j < b.Length; j++)
                        tArray[j] = t[b[j]];

                    list.Add(tArray);
                }
            }
        }

        private static void GetPermutation(ref List<T[]> list, T[] t, int startIndex, int endIndex)
        {
            if (startIndex == endIndex)
            {
                if (list == null)
                {
                    list = new List<T[]>();
                }

                T[] temp = new T[t.Length];

                t.CopyTo(temp, 0);

                list.Add(temp);
            }
            else
            {
                for (int i = startIndex; i <= endIndex; i++)
                {
                    // Fixing each element in turn at startIndex and recursing on the rest yields
                    // every order. For example, [1,2,3] gives 6 arrays.
                    Swap(ref t[startIndex], ref t[i]);

                    GetPermutation(ref list, t, startIndex + 1, endIndex);

                    // The swap back restores t, so the next i starts from the same arrangement and
                    // t ends in its original order.
                    Swap(ref t[startIndex], ref t[i]);
                }
            }
        }

        /// <summary>

        /// 取得数组的全排列

        /// </summary>

        /// <param name="t">数组</param>

        /// <param name="startIndex">开始索引</param>

        /// <param name="endIndex">结束索引</param>

        public static List<T[]> GetPermutation(T[] t, int startIndex, int endIndex)
        {
            // This returns null when the indices fall outside the array. If startIndex is greater
            // than endIndex, the result is an empty list instead; for example, an empty array
            // gives the range 0 to -1.
            if (startIndex < 0 || endIndex > t.Length - 1)
            {
                return null;
            }

            List<T[]> list = new List<T[]>();

            GetPermutation(ref list, t, startIndex, endIndex);

            return list;
        }

        public static List<T[]> GetPermutation(T[] t)
        {
            return GetPermutation(t, 0, t.Length - 1);
        }

        //全排列 从n个中取m个,

        public static List<T[]> GetPermutation(T[] t, int n)
        {
            if (n > t.Length)
                return null;

            List<T[]> list = new List<T[]>();

            List<T[]> combinationlist = GetCombination(t, n);

            // Each combination of n elements yields n! orders, so 4 elements with n = 2 give 6 × 2
            // = 12 arrays.
            for (int i = 0; i < combinationlist.Count; i++)
            {
                List<T[]> pulist = new List<T[]>();

                GetPermutation(ref pulist, combinationlist[i], 0, n - 1);

                list.AddRange(pulist);
            }

            return list;
        }

        //把数组里的组合取出来

        public static List<T[]> GetCombination(T[] t, int n)
        {
            // This returns null when more elements are requested than the array holds.
            if (t.Length < n)
                return null;

            int[] b = new int[n];

            List<T[]> list = new List<T[]>();

            GetCombination(ref list, t, t.Length, n, b, n);

            return list;
        }
    }
}
