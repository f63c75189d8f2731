// Stand-in for the Unity engine's scene objects and player loop: only what the game's scripts, the
// example and the tests call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Only GameObjects are copied: a copy with its components and children, active and in the loop.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects are handled: any other Object gives null from the as cast and then
            // a NullReferenceException, whereas Unity also copies a component with its object. The
            // clone is always made active, unlike Unity, where a copy of an inactive object stays
            // inactive.
            GameObject copy = (original as GameObject).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.activeSelf = false;
            copy.SetActive(true);
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            (copy as GameObject).transform.position = position;
            (copy as GameObject).transform.rotation = rotation;
            return copy;
        }

        // Components on active objects, in the scene's order.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once and only for GameObjects, unlike Unity, which also destroys
            // components and defers destruction to the end of the frame.
            GameObject go = obj as GameObject;
            go.SetActive(false);
            go.transform.SetParent(null);
            go.RemoveFromScene();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Only RectTransform is taken from the types: it replaces the Transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            scene.Add(this);
        }

        // Active objects only, as in the engine.
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            // A scene file gives every serialized event and curve, even an empty one.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    if (field.FieldType == typeof(UnityEvent)) field.SetValue(component, new UnityEvent());
                    if (field.FieldType == typeof(AnimationCurve)) field.SetValue(component, new AnimationCurve());
                }
            }
            components.Add(component);
            if (activeInHierarchy) component.Activate(true);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy) Activate(value);
        }

        // Awake, OnEnable or OnDisable for this object and its active children.
        private void Activate(bool on)
        {
            foreach (Component component in components.ToArray()) component.Activate(on);
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate(on);
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, transform.GetType()) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component copied = component.Copy();
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void RemoveFromScene()
        {
            scene.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.RemoveFromScene();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.GetComponent<T>();
                if (component != null) return component;
            }
            return default(T);
        }

        internal virtual void Activate(bool on) { }

        // Field values copied; a copied behaviour wakes and starts anew.
        internal Component Copy()
        {
            // A shallow copy: fields that point at objects in the copied hierarchy, and events,
            // still point at the original's. Unity instead remaps references inside the copy to
            // their cloned counterparts.
            Component copy = (Component)MemberwiseClone();
            if (copy is Behaviour behaviour) behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// A plain field: moving a parent moves none of its children, unlike Unity, where a child's
        /// world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Activate(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (isEnabled) Send(on ? "OnEnable" : "OnDisable");
        }

        // Messages are found by name, private methods too.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(call => call.target == this);
        }
    }

    // The host's side of the stand-in, in place of the engine's player loop and scene files.
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        // One frame: the time, then due Invoke calls, then Start and Update.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            foreach (var call in invokes.Where(call => call.time <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (GameObject.scene.Contains(call.target.gameObject)) call.target.Send(call.method);
            }
            Behaviour[] running = GameObject.scene.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.enabled).ToArray();
            foreach (Behaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            // Only Start and Update are sent; LateUpdate and FixedUpdate never run, unlike in
            // Unity's loop.
            foreach (Behaviour behaviour in running.Where(b => b.enabled && b.gameObject.activeInHierarchy)) behaviour.Send("Update");
        }

        public static void Clear()
        {
            GameObject.scene.Clear();
            invokes.Clear();
            Time.time = 0;
            EventSystem.current = null;
        }

        // Sets a serialized field by name, as a scene file does.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
