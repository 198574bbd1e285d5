/*
 * A UI Graphic that draws nothing: the mesh is emptied and material and vertex dirty marks are
 * ignored, so it never rebuilds, yet it stays a Graphic for UI raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }
    

    protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
    {
        vh.Clear();
    }
}
