using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implementation of the GraphicRaycaster that uses the Canvas sortOrder and renderOrder properties. 
/// </summary>
public class GraphicSortRaycaster : GraphicRaycaster
{
    //Local cache of the Canvas component. 
    Canvas m_CanvasCache;
    private Canvas canvas
    {
        get
        {
            // Fetched lazily; Unity's null check is also true for a destroyed component, so it is
            // fetched again.
            if (m_CanvasCache == null)
                m_CanvasCache = GetComponent<Canvas>();
            return m_CanvasCache;
        }
    }

    /// <summary>
    /// EventSystem ranks raycast hits from this canvas by its sortingOrder, then renderOrder.
    /// </summary>
    public override int sortOrderPriority
    {
        get { return canvas.sortingOrder; }
    }

    public override int renderOrderPriority
    {
        get { return canvas.renderOrder; }
    }
}
