/*
 * Checks how the two sort raycasters report their priorities and that RaycastIgnore rejects hits.
 * GraphicSortRaycaster reads its sort and render priorities from the Canvas on its own object.
 * Physics2DSortRaycaster returns its serialized m_OrderPriority for both. RaycastIgnore, used as
 * an ICanvasRaycastFilter, answers false.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class RaycasterTests
    {
        [Fact]
        public void PrioritiesComeFromTheCanvasOrTheSerializedValue()
        {
            Engine.Reset();
            GameObject lCanvas = new GameObject("Canvas");
            Canvas lSorting = lCanvas.AddComponent<Canvas>();
            lSorting.sortingOrder = 3;
            lSorting.renderOrder = 5;
            BaseRaycaster lGraphic = lCanvas.AddComponent<GraphicSortRaycaster>();
            BaseRaycaster lPhysics = new GameObject("World").AddComponent<Physics2DSortRaycaster>();
            // Reflection writes the non-public field directly, the way a serialized value would
            // arrive.
            typeof(Physics2DSortRaycaster).GetField("m_OrderPriority", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lPhysics, 7);

            // sortingOrder 3 becomes sortOrderPriority and renderOrder 5 becomes
            // renderOrderPriority.
            Assert.Equal((3, 5), (lGraphic.sortOrderPriority, lGraphic.renderOrderPriority));
            // The single value 7 fills both priorities.
            Assert.Equal((7, 7), (lPhysics.sortOrderPriority, lPhysics.renderOrderPriority));
        }

        [Fact]
        public void IgnoringImageNeverTakesAHit()
        {
            ICanvasRaycastFilter lFilter = new GameObject("Image").AddComponent<RaycastIgnore>();

            // No camera is passed, and even this arbitrary point (10, 20) is rejected.
            Assert.False(lFilter.IsRaycastLocationValid(new Vector2 { x = 10, y = 20 }, null));
        }
    }
}
