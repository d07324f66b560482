/*
 * A 2D physics raycaster whose sort order priority and render order priority both return one
 * serialized value set in the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Physics2DSortRaycaster : Physics2DRaycaster
{
    [SerializeField]
    private int m_OrderPriority;

    public override int sortOrderPriority
    {
        get { return m_OrderPriority; }
    }

    public override int renderOrderPriority
    {
        get { return m_OrderPriority; }
    }
}
