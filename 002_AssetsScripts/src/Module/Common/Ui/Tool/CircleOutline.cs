using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 圆形描边: like Outline, but the copies sit at evenly spaced points of the ellipse whose radii
    /// are effectDistance.x and effectDistance.y, so the edge looks round.
    /// </summary>
    public class CircleOutline : Shadow
    {
        /// <summary>
        /// 描边份数
        /// </summary>
        private const int CircleCount = 8;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            // ApplyShadow turns the given range into the shadow copy and appends the originals, so
            // each pass works on the vertices the previous pass appended.
            int start = 0;
            for (int i = 0; i < CircleCount; i++)
            {
                double angle = 2 * Math.PI * i / CircleCount;
                int end = verts.Count;
                ApplyShadow(verts, effectColor, start, end, effectDistance.x * (float)Math.Cos(angle),
                    effectDistance.y * (float)Math.Sin(angle));
                start = end;
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
