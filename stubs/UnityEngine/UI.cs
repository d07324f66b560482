// Stand-in for the engine's UI and event system types: plain components, no rendering or input.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        public int renderOrder { get; set; }
    }

    public sealed class Camera : Behaviour
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 pScreenPoint, Camera pEventCamera);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public abstract class BaseRaycaster : MonoBehaviour
    {
        public virtual int sortOrderPriority
        {
            get { return int.MinValue; }
        }

        public virtual int renderOrderPriority
        {
            get { return int.MinValue; }
        }
    }

    public class Physics2DRaycaster : BaseRaycaster
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps both priorities at int.MinValue; Unity's GraphicRaycaster takes them from an overlay
    /// canvas.
    /// </summary>
    public class GraphicRaycaster : UnityEngine.EventSystems.BaseRaycaster
    {
    }

    public class Image : MonoBehaviour
    {
    }
}
