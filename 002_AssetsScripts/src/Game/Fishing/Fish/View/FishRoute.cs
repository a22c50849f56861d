/*
 * Moves a fish transform through a list of local-space points, one fixed step at a time. Init
 * builds the route, either from this object's child transforms or from a given list that may be
 * mirrored in Y. It then either drops the fish partway along the path by the distance covered in
 * SpeedTime, or snaps it to the first point. Each FixedUpdate moves the fish toward the current
 * target and picks the next point on arrival. Stepping past the last point calls
 * Fish.DestroyThing. TargetTransform, Fish and FishSpeed must be set before Init, because movement
 * starts as soon as Init sets _isStart.
 */
using Assets.Scripts.Game.Fishing.Fish.Data;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Game.Fishing.Fish.View
{
    public class FishRoute : MonoBehaviour
    {
        public Assets.Scripts.Game.Fishing.Fish.Data.Fish Fish;

        public float FishSpeed;
        int indexRoute;
        public int IndexRoute { get => indexRoute; private set => indexRoute = value; }

        Vector3 directVector3;
        public Vector3 DirectVector3 { get => directVector3; private set => directVector3 = value; }

        public Transform TargetTransform;

        public float SpeedTime;

        protected List<Vector3> ListRoute;

        public Action StartRoute;

        public Action EndRoute;

        public float LastAngle;

        /// <summary>
        /// The point the fish is currently moving toward; it is also used to compute the facing
        /// angle.
        /// </summary>
        Vector3 _nowRouteVector3;
        public Vector3 NowRouteVector3 => _nowRouteVector3;

        private bool _isStart;

        /// <summary>
        /// 反转
        /// </summary>
        private bool IsReverse;

        void Start()
        {
        }

        void FixedUpdate()
        {
            if (!_isStart)
            {
                return;
            }

            MoveToPosition();

            CheckPositonEqualNext();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="nodeList">要移动的轨迹点，默认是RecodePath中的子对象</param>
        public void Init(List<Vector3> nodeList)
        {
            ListRoute = nodeList;


            if (ListRoute == null)
            {
                ListRoute = new List<Vector3>();

                List<Transform> transforms = GetComponentsInChildren<Transform>(true).ToList();

                // GetComponentsInChildren returns this object's own transform first, so it is
                // dropped and only the child nodes become route points; the children are then
                // hidden.
                transforms.RemoveAt(0);
                foreach (var node in transforms)
                {
                    node.gameObject.SetActive(false);
                    ListRoute.Add(node.transform.localPosition);
                }
            }
            else//为吐出下一个坐标看Y轴是否反转
            {
                for (int i = 0; i < ListRoute.Count; i++)
                {
                    var route = ListRoute[i];
                    //假如到达视游玩家坐标不设置反转
                    if (!Fish.myFishView.IsVipShow&&IsReverse)
                    {
                        // Mirrors the point across the X axis, so the route runs upside down.
                        ListRoute[i] = new Vector3(route.x, -route.y, route.z);
                    }
                }

            }

            IndexRoute = 0;
            //当速度为不为0时按轨迹走
            if (Math.Abs(SpeedTime) > 0f)
            {

                // A nonzero SpeedTime means the fish has already been travelling that long, so it
                // is placed along the route instead of at its start.
                AllDistance();

            }
            else
                SetNextLoclPosition();
            if (StartRoute != null)
                StartRoute();
            _isStart = true;
        }

        private void AllDistance()
        {
            // Walks the segments, adding up their lengths until the total reaches SpeedTime *
            // FishSpeed, then interpolates inside that segment. Example: points (0,0), (10,0),
            // (10,10), FishSpeed 2 and SpeedTime 6 give 12. The first segment brings the total to
            // 10, and the second to 20, which reaches 12. So IndexRoute is 2, t = (12 − 10) / 10 =
            // 0.2, and the fish sits at (10,2) facing (10,10) with angle 360°.
            float allDistance = 0f;
            for (int i = 0; i < ListRoute.Count - 1; i++)
            {
                float distance = Vector3.Distance(ListRoute[i], ListRoute[i + 1]);
                allDistance += distance;
            }
            var thisDistance = SpeedTime * FishSpeed;
            float tmp = 0f;
            for (int i = 0; i < ListRoute.Count - 1; i++)
            {
                var distance = Vector3.Distance(ListRoute[i], ListRoute[i + 1]);
                tmp += distance;
                // If the path is shorter than thisDistance no branch runs; the fish is then placed
                // at the last point after the loop so the route ends.
                if (tmp >= thisDistance)
                {
                    IndexRoute = i + 1;

                    var tmpThis = tmp - distance;
                    var t = (thisDistance - tmpThis) / distance;
                    var position = Vector3.Lerp(ListRoute[i], ListRoute[i + 1], t);

                    TargetTransform.localPosition = position;
                    _nowRouteVector3 = ListRoute[IndexRoute];
                    var vector3 = _nowRouteVector3 - TargetTransform.localPosition;
                    var normalized = vector3.normalized;
                    float angle = 360f - Mathf.Atan2(normalized.x, normalized.y) * Mathf.Rad2Deg;
                    DirectVector3 = new Vector3(0, 0, angle % 360);
                    TargetTransform.eulerAngles = new Vector3(0, 0, angle);
                    break;
                }

            }
            if (tmp < thisDistance && ListRoute.Count > 0)
            {
                // At this point the position equals the target, so the next FixedUpdate calls
                // SetNextLoclPosition, which finds the index past the end and ends the route.
                IndexRoute = ListRoute.Count;
                _nowRouteVector3 = ListRoute[ListRoute.Count - 1];
                TargetTransform.localPosition = _nowRouteVector3;
            }
        }


        /// <summary>
        /// 设置下一个坐标
        /// </summary>
        protected virtual void SetNextLoclPosition()
        {
            if (TargetTransform == null)
            {
                throw new Exception("没有添加移动的鱼");
            }
            if (ListRoute == null || ListRoute.Count == 0)
            {
                throw new Exception("这条鱼没有运动轨迹");
            }
            // With no elapsed time this is the first call: the fish snaps to point 0 and faces
            // point 1. The route therefore needs at least two points.
            if (SpeedTime <= 0f && IndexRoute == 0)
            {
                TargetTransform.localPosition = ListRoute[0];
                IndexRoute++;
                _nowRouteVector3 = ListRoute[IndexRoute];
                SetDirect();
                TargetTransform.eulerAngles = DirectVector3;
            }
            if (IndexRoute < ListRoute.Count)
            {
                _nowRouteVector3 = ListRoute[IndexRoute];
                IndexRoute++;
            }
            else
            {
                // Once no points remain, the index is clamped to the last point and the fish is
                // destroyed through MoveEnd.
                IndexRoute = ListRoute.Count - 1;
                MoveEnd();
            }
        }


        /// <summary>
        /// 朝着当前的routePosition移动
        /// </summary>
        protected virtual void MoveToPosition()
        {
            SetDirect();
            // MoveTowards covers at most FishSpeed units per second and never overshoots, so the
            // fish lands exactly on the target and the equality check that follows can succeed.
            TargetTransform.localPosition = Vector3.MoveTowards(TargetTransform.localPosition, _nowRouteVector3, Time.fixedDeltaTime * FishSpeed);
        }

        /// <summary>
        /// 检查移动位置是否已经到达目的地
        /// </summary>
        void CheckPositonEqualNext()
        {
            // Unity's Vector3 == compares with a small tolerance, so tiny float differences still
            // count as arrival.
            if (TargetTransform.localPosition == _nowRouteVector3)
            {
                SetNextLoclPosition();
            }
        }

        /// <summary>
        /// 结束移动
        /// </summary>
        void MoveEnd()
        {
            Fish.DestroyThing();
        }

        void SetDirect()
        {
            // Without a target transform, the direction keeps its previous value.
            if (!TargetTransform)
            {
                return;
            }
            var vector3 = _nowRouteVector3 - TargetTransform.localPosition;
            var normalized = vector3.normalized;
            float angle = 360f - Mathf.Atan2(normalized.x, normalized.y) * Mathf.Rad2Deg;
            // LastAngle keeps the raw value, which lies in (180, 540), while DirectVector3 wraps
            // it modulo 360; moving straight up gives 360 here and 0 in DirectVector3.
            LastAngle = angle;
            DirectVector3 = new Vector3(0, 0, angle % 360);
        }
    }
}
