// Stand-in for the Unity engine: events, pointer handlers and scene loading.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke() => _listeners.ToList().ForEach(call => call());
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

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>
    /// The scenes are not here: loading one takes the current objects out of play, logs the scene
    /// and records it, so the host can build it.
    /// </summary>
    public static class SceneManager
    {
        private static Scene _active = new Scene { buildIndex = -1 };

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => Load(new Scene { name = sceneName, buildIndex = -1 });

        public static void LoadScene(int sceneBuildIndex) => Load(new Scene { buildIndex = sceneBuildIndex });

        private static void Load(Scene scene)
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            _active = scene;
            Debug.Log("Scene loaded: " + (scene.name ?? "build index " + scene.buildIndex));
        }
    }
}
