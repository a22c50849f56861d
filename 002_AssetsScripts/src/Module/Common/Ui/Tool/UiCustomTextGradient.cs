/*
 * Colours a UI mesh by height: one pass finds the lowest and highest vertex y, and a second lerps
 * each vertex from BottomColor to TopColor by its share of that span.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 文字渐变: vertex colours run from BottomColor at the lowest vertex to TopColor at the highest.
    /// </summary>
    public class UiCustomTextGradient : BaseMeshEffect
    {
        public Color32 TopColor = new Color32(255, 255, 255, 255);

        public Color32 BottomColor = new Color32(255, 255, 255, 255);

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
            {
                return;
            }
            var vertex = new UIVertex();
            float top = float.MinValue;
            float bottom = float.MaxValue;
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vertex, i);
                top = Mathf.Max(top, vertex.position.y);
                bottom = Mathf.Min(bottom, vertex.position.y);
            }
            float height = top - bottom;
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vertex, i);
                // E.g. bottom -10 and top 30 give height 40, so a vertex at y 10 gets t 0.5; a
                // flat mesh (height 0) gets TopColor instead of dividing by zero.
                vertex.color = Color32.Lerp(BottomColor, TopColor, height > 0 ? (vertex.position.y - bottom) / height : 1f);
                vh.SetUIVertex(vertex, i);
            }
        }
    }
}
