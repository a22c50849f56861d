/*
 * Builds a grid of TGView pins under TgRoot from a column-major int[][] of type ids, animates them
 * into place, and then applies server-sent clears, moves and refills to that grid. CreateMapTg has
 * to run first: it fills AllTgViews, keyed by column index with each list ordered by row, and
 * every other method reads and writes that dictionary. Server messages carry 1-based cell numbers,
 * which are turned into column and row by dividing by the column count. ClearEqualType only
 * animates pins out, and MoveMostPoint and CreateNewTgMoveMap later overwrite their slots.
 * CheckDirect runs a local search that flood-fills same-type neighbours and destroys a group that
 * reaches CheckNumber.
 */
namespace Assets.Scripts.Game.TGPD.View
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.TGPD.Mananger;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.NetWork.TGPD;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 图钉显示的Panel
    /// </summary>
    public class TGMapPanel : NBasePanel
    {
        /// <summary>
        /// 最大列
        /// </summary>
        public int MaxLie { get; private set; }

        /// <summary>
        /// 最大行
        /// </summary>
        public int MaxLieNumber { get; private set; }

        /// <summary>
        /// 首次检测个数
        /// </summary>
        public int CheckNumber { get; private set; }

        /// <summary>
        /// 图钉实例化Root
        /// </summary>
        public GameObject TgRoot;

        /// <summary>
        /// 图钉Root
        /// </summary>
        public GameObject TgOffect;

        /// <summary>
        /// 所有图钉集合
        /// </summary>
        public Dictionary<int, List<TGView>> AllTgViews;

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// 创建地图图钉
        /// </summary>
        /// <param name="map"></param>
        /// <param name="checkNumber"></param>
        public void CreateMapTg(int[][] map, int checkNumber)
        {
            // CheckNumber is stored before the build so that a later CheckDirect uses this map's
            // minimum group size.
            CheckNumber = checkNumber;
            MapOffectAndScale(map); // 调整根节点到最佳位置
            CreateMap(map);
            // Initial pins are created without MoveTarget. This coroutine calls it for each pin,
            // staggered by TGMapMananger's LieSpeed and OneSpeed.
            StartCoroutine(ShowTGAllWhereabouts());
        }

        /// <summary>
        /// 消除操作
        /// </summary>
        /// <param name="mapInts"></param>
        public void ClearEqualType(PBFourInt[] mapInts)
        {
            var logString = "";
            foreach (var item in mapInts)
            {
                // param1 is a 1-based cell number. With 5 columns, param1 = 8 gives position 7,
                // column 7 / 5 = 1 and row 7 % 5 = 2. The column count is used as the row stride,
                // so the lookup treats the grid as square.
                var position = item.param1 - 1;
                var cubeView = AllTgViews[position / AllTgViews.Count][position % AllTgViews.Count];
                logString = logString + "|" + item.param1;
                // TGTS_1 to TGTS_3 only play the clear sound. TGTS_4 also sets IsFreeNext on
                // TGMananger. Other types are animated out with no sound.
                if (cubeView.MyTgType == Mananger.TGTypeEnum.TGTS_1 || cubeView.MyTgType == Mananger.TGTypeEnum.TGTS_2 || cubeView.MyTgType == Mananger.TGTypeEnum.TGTS_3)
                {
                    GameSingle<TGAudioMananger>.Instance.TgAudio(Mananger.TgAudioEnum.LvClear);
                }

                if (cubeView.MyTgType == Mananger.TGTypeEnum.TGTS_4)
                {
                    GameSingle<TGMananger>.Instance.IsFreeNext = true;
                    GameSingle<TGAudioMananger>.Instance.TgAudio(Mananger.TgAudioEnum.LvClear);
                }

                // The view is animated out but stays in AllTgViews. Its slot is replaced only when
                // MoveMostPoint or CreateNewTgMoveMap writes to it.
                cubeView.DestroyAnimation();
            }

            GameDebug.LogGreen("这波消除：" + logString);
        }
        
        /// <summary>
        /// 移动点集合
        /// </summary>
        /// <param name="movePoint"></param>
        /// <returns></returns>
        public IEnumerator MoveMostPoint(List<PBCellMove> movePoint)
        {
            // 可以移动  移动坐标
            foreach (var item in movePoint)
            {
                // pos and moveTo are both 1-based cell numbers, decoded with the same column-count
                // stride as ClearEqualType.
                var position = item.pos - 1;
                var moveTo = item.moveTo - 1;
                var cubeView = AllTgViews[position / AllTgViews.Count][position % AllTgViews.Count];
                var x = moveTo / AllTgViews.Count;
                var y = moveTo % AllTgViews.Count;
                cubeView.MoveTargetToXy(x, y);
                // Only the destination slot is written, and the source slot keeps pointing at the
                // moved view until something overwrites it. Moves apply in list order, so a later
                // entry whose pos equals an earlier moveTo picks up the view placed there.
                AllTgViews[x][y] = cubeView;
                // The 0.075 s gap staggers the moves. The caller must run this as a coroutine, and
                // it finishes only after one wait per entry.
                yield return new WaitForSeconds(0.075f);
            }
        }

        /// <summary>
        /// 创建新点
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public IEnumerator CreateNewTgMoveMap(List<PBFourInt> item)
        {
            for (var i = 0; i < item.Count; i++)
            {
                var newTgData = item[i];
                // param1 is the 1-based cell and param2 is the TGTypeEnum value for the new pin.
                var position = newTgData.param1 - 1;
                var type = newTgData.param2;
                var x = position / AllTgViews.Count;
                var y = position % AllTgViews.Count;
                // CreateOneTg receives the column count as its size argument and starts the pin
                // moving at once.
                AllTgViews[x][y] = CreateOneTg(type, x, y, AllTgViews.Count);
                GameSingle<TGAudioMananger>.Instance.TgAudio(TgAudioEnum.LieBu);
                yield return new WaitForSeconds(0.075f);
            }
        }

        /// <summary>
        /// 淡出移除地图图钉
        /// </summary>
        /// <returns></returns>
        public IEnumerator RemoveTgMap()
        {
            // Every direct child of TgRoot needs an Image component. Each one fades to alpha 0
            // over 0.85 s, and the true flag makes the fade ignore Time.timeScale.
            for (var i = 0; i < TgRoot.transform.childCount; i++)
            {
                var item = TgRoot.transform.GetChild(i).GetComponent<Image>();
                item.CrossFadeAlpha(0, 0.85f, true);
            }

            // Waiting as long as the fade lets a caller that yields on this coroutine resume only
            // after the pins have faded. The views are not destroyed here.
            yield return new WaitForSeconds(0.85f);
        }

        /// <summary>
        /// 地图图钉偏移_缩放
        /// </summary>
        /// <param name="map"></param>
        private void MapOffectAndScale(int[][] map)
        {
            // The offset depends on the column count: 4 and 5 share one offset, and 6 uses
            // another. Any other count keeps the previous localPosition, while the scale is still
            // set to 1.1.
            TgOffect.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            if (map.Length == 4)
            {
                TgOffect.transform.localPosition = new Vector3(70, -45, 0);
            }

            if (map.Length == 5)
            {
                TgOffect.transform.localPosition = new Vector3(70, -45, 0);
            }
            
            if (map.Length == 6)
            {
                TgOffect.transform.localPosition = new Vector3(0, -55, 0);
            }
        }

        /// <summary>
        /// 创建地图的所有图钉
        /// </summary>
        /// <param name="map"></param>
        private void CreateMap(int[][] map)
        {
            // A null map raises an exception. map[0] is read for the row size, so the first
            // column's length becomes MaxLieNumber for the whole grid.
            if (map == null || map.Length < 0 || map[0].Length < 0)
            {
                throw new Exception("数组为空，创建地图失败");
            }

            // A new dictionary replaces any earlier one, so views from a previous build can no
            // longer be reached through AllTgViews.
            AllTgViews = new Dictionary<int, List<TGView>>();
            MaxLie = map.Length;
            MaxLieNumber = map[0].Length;

            for (var count = 0; count < map.Length; count++)
            {
                // Each inner array is one column. Its index becomes both the dictionary key and
                // the pins' x coordinate.
                var tgList = CreateMapTgOneColumn(map[count].ToList(), count);
                AllTgViews[count] = tgList;
            }
        }

        /// <summary>
        /// 创建显示一列的图钉
        /// </summary>
        /// <param name="listTg"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private List<TGView> CreateMapTgOneColumn(List<int> listTg, int index)
        {
            var listView = new List<TGView>();

            for (var i = 0; i < listTg.Count; i++)
            {
                var type = listTg[i];
                var tgView = GameSingle<TGPrefabMananger>.Instance.CreateTg((TGTypeEnum)type, TgRoot.transform);
                // The row index follows the inner array order. SetTgXy gets this column's length
                // here, while CreateOneTg passes the column count; the two values agree only for
                // square maps.
                tgView.SetTgXy(index, i, listTg.Count);
                listView.Add(tgView);
            }

            return listView;
        }

        /// <summary>
        /// 创建一个图钉
        /// </summary>
        /// <param name="type"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="mapCount">所有列数</param>
        /// <returns></returns>
        private TGView CreateOneTg(int type, int x, int y, int mapCount)
        {
            var tgView = GameSingle<TGPrefabMananger>.Instance.CreateTg((TGTypeEnum)type, TgRoot.transform);
            tgView.SetTgXy(x, y, mapCount);
            // Refill pins do not go through ShowTGAllWhereabouts, so MoveTarget is called here to
            // start their movement immediately.
            tgView.MoveTarget();
            return tgView;
        }

        /// <summary>
        /// 显示Cube列表移动
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowTGAllWhereabouts()
        {
            // Both loops run up to the column count, and pass i collects element i of every
            // column, which is one row across the grid. For a 3×3 map, pass 0 gathers [0][0],
            // [1][0] and [2][0].
            for (var i = 0; i < AllTgViews.Count; i++)
            {
                var col = new List<TGView>();
                for (var j = 0; j < AllTgViews.Count; j++)
                {
                    var cubeView = AllTgViews[j][i];
                    col.Add(cubeView);
                }

                // Each row's coroutine runs alongside the ones launched later; only the start of
                // each row is delayed by LieSpeed.
                StartCoroutine(ShowTgOneWhereabouts(col));
                yield return new WaitForSeconds(GameSingle<TGMapMananger>.Instance.LieSpeed); // 一列的行动延迟
            }

            yield return new WaitForEndOfFrame(); // 全部一列行动完成
        }

        /// <summary>
        /// 显示单列列表中Cube移动
        /// </summary>
        /// <param name="listTg">一列图钉</param>
        /// <returns></returns>
        IEnumerator ShowTgOneWhereabouts(List<TGView> listTg)
        {
            // The gathered row is walked from its end, so the pin from the highest column index
            // moves first, and each pin starts OneSpeed after the previous one.
            for (var i = listTg.Count - 1; i >= 0; i--)
            {
                var tgView = listTg[i];
                tgView.MoveTarget();
                yield return new WaitForSeconds(GameSingle<TGMapMananger>.Instance.OneSpeed);
            }

            yield return new WaitForEndOfFrame(); // 一列行动完成
        }

        /// <summary>
        /// 每一个点添加链表关系
        /// </summary>
        private void AddLinkedList()
        {
            // 向上
            for (var i = 0; i < AllTgViews.Count; i++)
            {
                // Up links each pin to index j + 1 in its column, and the last pin in a column
                // gets no Up link.
                var col = AllTgViews[i];
                for (var j = 0; j < col.Count; j++)
                {
                    var cur = col[j];
                    if (j == col.Count - 1)
                    {
                        break;
                    }

                    var next = col[j + 1];
                    cur.SetLinkedDirect(TgViewDirect.Up, next);
                }
            }

            // 向下
            for (var i = AllTgViews.Count - 1; i >= 0; i--)
            {
                // Down links run the other way, from j to j - 1, and leave index 0 unlinked.
                var col = AllTgViews[i];
                for (var j = col.Count - 1; j >= 0; j--)
                {
                    var cur = col[j];
                    if (j == 0)
                    {
                        break;
                    }

                    var next = col[j - 1];
                    cur.SetLinkedDirect(TgViewDirect.Down, next);
                }
            }

            // 向右
            for (var i = 0; i < AllTgViews.Count; i++)
            {
                var col = AllTgViews[i];
                // The stop test compares the column index with the column length. In a square grid
                // that is the last column, which keeps AllTgViews[i + 1] in range.
                if (i == col.Count - 1)
                {
                    break;
                }

                for (var j = 0; j < col.Count; j++)
                {
                    var cur = col[j];
                    var next = AllTgViews[i + 1][j];
                    cur.SetLinkedDirect(TgViewDirect.Right, next);
                }
            }

            // 向左
            for (var i = AllTgViews.Count - 1; i >= 0; i--)
            {
                var col = AllTgViews[i];
                // Left links point to the previous column at the same row, so column 0 gets none.
                if (i == 0)
                {
                    break;
                }

                for (var j = col.Count - 1; j >= 0; j--)
                {
                    var cur = col[j];
                    var next = AllTgViews[i - 1][j];
                    cur.SetLinkedDirect(TgViewDirect.Left, next);
                }
            }
        }

        /// <summary>
        /// 开始检测，匹配等于3个的点
        /// </summary>
        /// <returns></returns>
        IEnumerator RemoveCheck()
        {
            // 等待所有点移动完毕
            yield return new WaitForSeconds(GameSingle<TGMapMananger>.Instance.LieSpeed * AllTgViews.Count);

            // 看清地图
            yield return new WaitForSeconds(GameSingle<TGMapMananger>.Instance.LookTgTime);

            // 检测
            CheckDirect();
        }

        /// <summary>
        /// 开启4方向检测
        /// </summary>
        public void CheckDirect()
        {
            // Every pin is searched, and the result holds groups of at least CheckNumber connected
            // same-type pins. Their destroy animations then run as a coroutine.
            var points = GetCheckPoint();
            var checkTgs = CheckAllPoint(points, CheckNumber);
            StartCoroutine(DestroyAnimation(checkTgs));
        }

        /// <summary>
        /// 获得检查的点
        /// </summary>
        private List<TGView> GetCheckPoint()
        {
            // Pins are flattened in key order 0..Count-1, column by column, so the keys must be
            // contiguous from 0, as CreateMap makes them.
            var backLeft = new List<TGView>();
            for (var i = 0; i < AllTgViews.Count; i++)
            {
                var list = AllTgViews[i];
                foreach (var item in list)
                {
                    backLeft.Add(item);
                }
            }

            return backLeft;
        }

        /// <summary>
        /// 检测所有cubeViews符合消除要求的
        /// </summary>
        /// <param name="tgViews"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        private Dictionary<int, List<TGView>> CheckAllPoint(List<TGView> tgViews, int maxCount)
        {
            // Regions found so far, keyed 0, 1, 2 and so on in the order they were discovered.
            var newCubePoint = new Dictionary<int, List<TGView>>();
            var count = 0;
            for (var i = 0; i < tgViews.Count; i++)
            {
                var isOldPoint = false;
                for (var j = 0; j < newCubePoint.Count; j++)
                {
                    var oldCubeViews = newCubePoint[j];
                    if (isOldPoint)
                    {
                        break;
                    }

                    for (var k = 0; k < oldCubeViews.Count; k++)
                    {
                        // A pin that already sits in an earlier region is skipped, matched by
                        // TgX/TgY rather than by reference, so each connected region is
                        // flood-filled only once.
                        if (tgViews[i].TgX == oldCubeViews[k].TgX && tgViews[i].TgY == oldCubeViews[k].TgY)
                        {
                            isOldPoint = true;
                            break;
                        }
                    }
                }

                if (!isOldPoint)
                {
                    var cubeView = new List<TGView>();
                    CheckOnePointTgViews(tgViews[i], ref cubeView);
                    newCubePoint[count] = cubeView;
                    count++;

                    // Scanning stops at the first region that reaches maxCount, and every earlier
                    // region was smaller. So the filtered result holds at most one group. With
                    // maxCount 3 and region sizes 1, 2, 3, the scan stops and only the size-3
                    // region is returned.
                    if (cubeView.Count >= maxCount)
                    {
                        break;
                    }
                }
            }

            // 最后只需要3个以上的
            var allNewView = new Dictionary<int, List<TGView>>();
            var count2 = 0;

            for (var i = 0; i < newCubePoint.Count; i++)
            {
                var item = newCubePoint[i];

                if (item.Count >= maxCount)
                {
                    // Groups are re-keyed from 0 so that DestroyAnimation can index them by
                    // 0..Count-1.
                    allNewView[count2] = item;
                    count2++;
                }
            }

            return allNewView;
        }

        /// <summary>
        /// 检测一个点上下左右符合条件的Cube
        /// </summary>
        /// <param name="tgViews"></param>
        private void CheckOnePointTgViews(TGView node, ref List<TGView> tgViews)
        {
            // The node is added before recursing, so neighbours that link back to it fail
            // CheckEqualOldNode and the depth-first fill cannot loop.
            tgViews.Add(node);

            // 上
            if (node.CheckNextEqualMine(TgViewDirect.Up) && CheckEqualOldNode(node.UpView, tgViews))
            {
                // A neighbour is followed only when CheckNextEqualMine reports a match in that
                // direction and its coordinates are not yet in the list. Recursion depth can grow
                // to the size of the region.
                CheckOnePointTgViews(node.UpView, ref tgViews);
            }

            // 下
            if (node.CheckNextEqualMine(TgViewDirect.Down) && CheckEqualOldNode(node.DownView, tgViews))
            {
                CheckOnePointTgViews(node.DownView, ref tgViews);
            }

            // 左
            if (node.CheckNextEqualMine(TgViewDirect.Left) && CheckEqualOldNode(node.LeftView, tgViews))
            {
                CheckOnePointTgViews(node.LeftView, ref tgViews);
            }

            // 右
            if (node.CheckNextEqualMine(TgViewDirect.Right) && CheckEqualOldNode(node.RightView, tgViews))
            {
                CheckOnePointTgViews(node.RightView, ref tgViews);
            }
        }

        /// <summary>
        /// 检查是否包含过同一个点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="tgViews"></param>
        /// <returns></returns>
        bool CheckEqualOldNode(TGView node, List<TGView> tgViews)
        {
            // Returns true when no entry shares node's TgX and TgY, meaning the node has not been
            // visited yet. Each call is a linear scan of the list.
            for (var i = 0; i < tgViews.Count; i++)
            {
                if (node.TgX == tgViews[i].TgX && node.TgY == tgViews[i].TgY)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 销毁需要的图钉
        /// </summary>
        /// <param name="dicTgView"></param>
        /// <returns></returns>
        IEnumerator DestroyAnimation(Dictionary<int, List<TGView>> dicTgView)
        {
            // Groups are destroyed in key order, one group at a time, with a wait of
            // NextDestroyTime after each group, including the last.
            for (var i = 0; i < dicTgView.Count; i++)
            {
                var cells = dicTgView[i];
                foreach (var item in cells)
                {
                    item.DestroyAnimation();
                }

                yield return new WaitForSeconds(GameSingle<TGMapMananger>.Instance.NextDestroyTime);
            }
        }

        /// <summary>
        /// 行踪
        /// </summary>
        private void Whereabouts()
        {
        }
    }
}
