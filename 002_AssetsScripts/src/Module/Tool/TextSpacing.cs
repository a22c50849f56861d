/*
 * Widens the gaps between the characters of a UI Text by shifting each character's vertices right
 * by MyTextSpacing times that character's index, writing the results back into the mesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool
{
    [AddComponentMenu("UI/Effects/TextSpacing")]
    public class TextSpacing : BaseMeshEffect
    {

        public float MyTextSpacing = 1f;


        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
            {
                return;
            }
            List<UIVertex> vertexList = new List<UIVertex>();  //存储顶点
            vh.GetUIVertexStream(vertexList);
            int count = vh.currentIndexCount;    //记录总的顶点个数  6 * Text字符长度
            for (int i = 6; i < count; ++i)     //从第6个顶点开始 ，每个字符有6个顶点
            {
                var uiVertex = vertexList[i];   //获取当前顶点
                // The first character (i from 0 to 5) gets no offset; with MyTextSpacing 1, the
                // third character (i from 12 to 17) moves 2 units.
                uiVertex.position = uiVertex.position + new Vector3(MyTextSpacing * (i / 6), 0, 0); //设定当前顶点的偏移量
                vertexList[i] = uiVertex; //写回顶点存储数组
                // The stream has 6 vertices per quad but the helper stores only 4, so slots 0 to 2
                // map to vertices 0 to 2 and slot 4 maps to vertex 3.
                if (i % 6 <= 2)
                    vh.SetUIVertex(uiVertex, (i / 6) * 4 + i % 6); //重新设定到顶点装顶点体里
                if (i % 6 == 4)
                    vh.SetUIVertex(uiVertex, (i / 6) * 4 + (i % 6) - 1); //重新设定到顶点装顶点体里
            }
        }
    }
}
