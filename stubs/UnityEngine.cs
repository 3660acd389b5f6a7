// A plain stand-in for Unity with only the members that src/ and example/ call. It draws by printing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { None, Space, F }
    public enum PrimitiveType { Cube }
    public struct Vector3 { }
    public struct Bounds { public Vector3 center, size; }

    public class Object
    {
        public string name;
        public static void Destroy(Object obj)
        {
            // This stub removes only this object from the scene list at once, so its children stay
            // findable, unlike Unity, which destroys the children too and defers it to the end of
            // the frame.
            GameObject.s_scene.Remove((GameObject)obj);
            Console.WriteLine(obj.name + " destroyed");
        }
        public static void DontDestroyOnLoad(Object target) { }
        /// <summary>
        /// A destroyed object still counts as true here, unlike Unity, where it compares as false.
        /// </summary>
        public static implicit operator bool(Object exists) => exists is not null;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_scene = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        public Transform transform;
        private bool m_active = true;
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            s_scene.Add(this);
        }
        public static GameObject Find(string name) => s_scene.Find(o => o.m_active && o.name == name);
        public static GameObject CreatePrimitive(PrimitiveType type) =>
            new GameObject(type.ToString()).AddComponent<Renderer>().gameObject;
        public void SetActive(bool value)
        {
            m_active = value;
            Console.WriteLine(name + (value ? " shown" : " hidden"));
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            m_components.Add(component);
            return component;
        }
        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// A name no component has is skipped silently here, unlike Unity, which logs an error by
        /// default when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (Component c in m_components)
            {
                c.GetType().GetMethod(methodName, flags)?.Invoke(c, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T[] GetComponentsInChildren<T>() => gameObject.m_components.OfType<T>()
            .Concat(transform.m_children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();
        public Vector3 position, localScale;
        public void SetParent(Transform parent) => parent.m_children.Add(this);
    }

    public class MonoBehaviour : Component { }
    public class Material : Object { }
    public class Collider : Component { public Bounds bounds; }

    public class Renderer : Component
    {
        private Material[] m_materials;
        public Material[] materials
        {
            get => m_materials;
            set
            {
                m_materials = value;
                Console.WriteLine(gameObject.name + ": " + string.Join(", ", value.Select(m => m.name)));
            }
        }
        public Material material { set => materials = new Material[] { value }; }
    }

    public static class Input
    {
        public static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Application { public static void Quit() => Environment.Exit(0); }

    public static class Debug
    {
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }
}

namespace UnityEngine.UI
{
    public class UnityEvent
    {
        private Action m_calls;
        public void AddListener(Action call) => m_calls += call;
        public void RemoveAllListeners() => m_calls = null;
        public void Invoke() => m_calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        private Action<T> m_calls;
        public void AddListener(Action<T> call) => m_calls += call;
        public void Invoke(T arg) => m_calls?.Invoke(arg);
    }

    public class Text : MonoBehaviour { }
    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }

    public class Toggle : MonoBehaviour
    {
        private bool m_isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => m_isOn;
            set { if (value != m_isOn) onValueChanged.Invoke(m_isOn = value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }
    public enum LoadSceneMode { Single }
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>
        /// This stub only raises sceneLoaded at once with a default Scene and keeps every object,
        /// unlike Unity, which replaces the current scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) => sceneLoaded?.Invoke(default, LoadSceneMode.Single);
    }
}
