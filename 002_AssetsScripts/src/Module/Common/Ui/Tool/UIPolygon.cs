/*
 * Makes an Image accept clicks only inside a polygon. IsRaycastLocationValid is overridden so that
 * UI raycasts pass only when the screen point falls inside the required PolygonCollider2D's
 * points. The collider is cached in Awake, and ContainsPoint runs an even-odd crossing test over
 * the vertices.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 多边形按钮
    /// </summary>
    [RequireComponent(typeof(PolygonCollider2D))]
    public class UIPolygon : Image
    {
        /// <summary>
        /// 多边形碰撞盒子
        /// </summary>
        private PolygonCollider2D collider;

        private void Awake()
        {
            collider = GetComponent<PolygonCollider2D>();
        }

        /// <summary>
        /// 判断多边形碰撞器的点是否包含当前所点击的坐标点
        /// </summary>
        /// <param name="sp">碰撞事件点</param>
        /// <param name="eventCamera">事件相机</param>
        /// <returns></returns>
        public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // Returning false lets the click pass through to whatever lies beneath this graphic.
            return ContainsPoint(collider.points, sp);
        }

        /// <summary>
        /// 点是否在多边形内
        /// </summary>
        /// <param name="polyPoints"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
        {
            // j trails i by one vertex, starting at the last one, so each step checks the edge
            // from vertex j to vertex i, wrapping around the polygon.
            var j = polyPoints.Length - 1;
            var inside = false;
            for (var i = 0; i < polyPoints.Length; j = i++)
            {
                // Each vertex is shifted by the transform's world x/y before testing, so the test
                // compares against points offset by the object's position.
                polyPoints[i].x += transform.position.x;
                polyPoints[i].y += transform.position.y;

                // Counts crossings of a horizontal ray going right from p. An edge counts when p.y
                // lies within its y-span (half-open, so shared vertices are not counted twice) and
                // p is left of the edge's x at that height. An odd number of crossings means
                // inside.
                if (((polyPoints[i].y <= p.y && p.y < polyPoints[j].y) ||
                     (polyPoints[j].y <= p.y && p.y < polyPoints[i].y)) &&
                    (p.x < (polyPoints[j].x - polyPoints[i].x) * (p.y - polyPoints[i].y) /
                        (polyPoints[j].y - polyPoints[i].y) + polyPoints[i].x))
                    inside = !inside;
            }

            return inside;
        }
    }
}
