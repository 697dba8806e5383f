// Stand-in for the Unity engine, which can't run here: the frame loop that sends the scripts'
// messages, and the scene loading that the start's registered builders take the place of scene
// files in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;

        // One frame: Start for each new component, then Update, then the Invokes that are due,
        // then a scene load asked for during the frame.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.enabled && objects.Contains(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy)
                    behaviour.Send("Update");
            }
            time += deltaTime;
            foreach (var call in invokes.Where(c => c.due <= time).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.target.gameObject))
                    call.target.Send(call.method);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        // Empties the engine, as a new start of the program would.
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            time = 0;
            Application.quitRequested = false;
            SceneManagement.SceneManager.pending = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Stand-in only: what builds each scene, registered by the start.
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string pending;
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Engine.objects.RemoveAll(o => !o.kept);
            int kept = Engine.objects.Count;
            active.name = pending;
            pending = null;
            sceneBuilders[active.name]();
            foreach (var behaviour in Engine.objects.Skip(kept).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                behaviour.Send("Awake");
        }
    }
}
