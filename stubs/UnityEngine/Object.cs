// Stand-in for the Unity engine, which can't run here: objects and the components they hold,
// written from what the game's scripts, the host and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes a whole object out of the scene at once, or a component off its object.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                Engine.objects.Remove(gameObject);
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        // The components of type T on every shown object, in the order the objects were made.
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        // Hiding the parent hides this object too.
        public GameObject parent;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // T may be an interface that the component implements.
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The first shown object of that name, or null.
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Calls the named method once that much frame time has passed, unless the object is gone.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }

        // Sends a message as Unity does: the script's own method of that name, private or not.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }
}
