// Stand-in for the Unity engine (not Unity): the few UI, event-system, scene and event types the scripts name.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by a using directive only.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Events
{
    /// <summary>Named by a using directive only.</summary>
    public class UnityEvent
    {
    }
}
