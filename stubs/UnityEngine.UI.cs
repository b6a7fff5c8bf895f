// A plain stand-in for the Unity engine's UI, event system and scene manager.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        // Taps are touches of finger 0; the mouse (-1) is never over the UI.
        public bool IsPointerOverGameObject(int pointerId = -1) => Engine.overUI && pointerId == 0;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
