/*
 * Recolors a UI graphic's mesh with a vertical gradient: ModifyMesh pulls the vertex stream,
 * ModifyVertices finds the lowest and highest y and blends each vertex from bottomColor to
 * topColor by its height, and the stream is written back as triangles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    private Color32							topColor		= Color.white;
    [SerializeField]
    private Color32							bottomColor		= Color.black;

    public override void					ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        List<UIVertex>						vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void								ModifyVertices(List<UIVertex> vertexList)
    {
        int									count = vertexList.Count;
        if (count == 0)
            return;

        float								bottomY = vertexList[0].position.y;
        float								topY = vertexList[0].position.y;

        // Both bounds start at the first vertex, so bottomY never exceeds topY and one else-if is
        // enough: no y can be above the top and below the bottom at once.
        for (int i = 1; i < count; ++i)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; ++i)
        {
            UIVertex uiVertex = vertexList[i];
            // E.g. y from -10 to 30 gives a height of 40; a vertex at 0 gets 10/40 = 0.25, a
            // quarter of the way to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
