// Stand-in for the Unity engine (UnityEngine.dll): the members that the scripts call, and the frame
// loop (EngineLoop) that a host drives. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this class doesn't overload ==, so a destroyed object is still not
    /// equal to null here.
    /// </summary>
    public class Object
    {
        static int count;
        int instanceID = ++count;
        public string name;

        public int GetInstanceID() => instanceID;

        /// <summary>Clones the original's hierarchy; references inside it point at the clones.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            foreach (GameObject go in source.transform.Hierarchy())
            {
                var copy = (GameObject)go.MemberwiseClone();
                copy.instanceID = ++count;
                copy.components = go.components.Select(c => (Component)c.MemberwiseClone()).ToList();
                map[go] = copy;
                for (int i = 0; i < go.components.Count; i++) map[go.components[i]] = copy.components[i];
                EngineLoop.objects.Add(copy);
            }
            foreach (Component c in map.Values.OfType<Component>()) c.Cloned(map);
            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.SetParent(parent);
            EngineLoop.Activate(root);
            return (T)map[original];
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineLoop.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // A new GameObject gets a RectTransform here, where Unity gives it a plain Transform.
            AddComponent<RectTransform>();
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component here doesn't call its Awake or OnEnable at once;
            // they wait for the next frame's activation pass or a SetActive(true).
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable here, unlike Unity; only the OnEnable flags are
            // reset.
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) EngineLoop.Activate(this);
            else foreach (GameObject go in transform.Hierarchy())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) b.enabledCalled = false;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void Cloned(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object o && map.TryGetValue(o, out Object clone)) field.SetValue(this, clone);
                    else if (value is UnityEvent e) field.SetValue(this, e.Copy());
                }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<GameObject> Hierarchy() => children.SelectMany(c => c.Hierarchy()).Prepend(gameObject);

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            base.Cloned(map);
            children = children.Select(c => (Transform)map[c]).ToList();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledCalled, started;
        List<Stack<IEnumerator>> routines = new List<Stack<IEnumerator>>();
        List<(float time, string method)> invokes = new List<(float, string)>();

        /// <summary>
        /// This returns nothing, where Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            routines.Add(stack);
            Step(stack);
        }

        public void StopAllCoroutines() => routines.Clear();

        public void Invoke(string methodName, float time) => invokes.Add((EngineLoop.time + time, methodName));

        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) EngineLoop.Call(() => method.Invoke(this, null));
        }

        internal void RunTimers()
        {
            foreach (var invoke in invokes.Where(i => i.time <= EngineLoop.time).ToList())
            {
                invokes.Remove(invoke);
                Send(invoke.method);
            }
            foreach (var stack in routines.ToList().Where(routines.Contains)) Step(stack);
        }

        /// <summary>Runs a coroutine until it waits: a frame, a YieldInstruction, or a nested IEnumerator.</summary>
        void Step(Stack<IEnumerator> stack)
        {
            bool waiting = EngineLoop.Call(() =>
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (top.Current is YieldInstruction instruction && instruction.Waiting) return true;
                    if (!top.MoveNext()) stack.Pop();
                    else if (top.Current is IEnumerator nested) stack.Push(nested);
                    else return true;
                }
                return false;
            });
            if (!waiting) routines.Remove(stack);
        }

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            base.Cloned(map);
            awoken = enabledCalled = started = false;
            routines = new List<Stack<IEnumerator>>();
            invokes = new List<(float, string)>();
        }
    }

    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static float time;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null);

        /// <summary>Awake and OnEnable for what became active, Start, Update, Invoke timers and coroutines.</summary>
        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            Roots.ToList().ForEach(Activate);
            foreach (MonoBehaviour b in Active().Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Active()) b.Send("Update");
            foreach (MonoBehaviour b in Active()) b.RunTimers();
            foreach (GameObject go in destroyed.SelectMany(d => d.transform.Hierarchy()).ToList())
            {
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            destroyed.Clear();
            Input.down.Clear();
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.down.Add(key);

        /// <summary>An exception is printed and the frame goes on, as in Unity.</summary>
        public static T Call<T>(Func<T> call)
        {
            try { return call(); }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
                return default;
            }
        }

        public static void Call(Action call) => Call(() => { call(); return 0; });

        static List<MonoBehaviour> Active() => Roots.SelectMany(r => r.transform.Hierarchy()).Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
                if (!b.enabledCalled) { b.enabledCalled = true; b.Send("OnEnable"); }
            }
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }
    }
}
