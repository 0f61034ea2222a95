// Stand-in for Unity's UI, events, scene manager and TextMesh Pro text: plain state, no drawing.
// Not Unity.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public sealed class Text : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Loads at the end of the frame: the live objects not kept go, the scene is built, its
        /// Awakes run, then sceneLoaded is raised. An unknown name is logged and nothing loads.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.scenes.ContainsKey(sceneName)) Host.pendingScene = sceneName;
            else Debug.Log("Error: Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }
        internal static void Loaded() { if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = null; }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
