// Stand-in for the Unity engine: GameObject (components, activation, find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep, isPrefab;
        string goName;
        Transform transformField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            goName = name;
            transformField = new Transform();
            Attach(transformField, false);
            Engine.objects.Add(this);
        }

        public override string name { get { return goName; } set { goName = value; } }
        /// <summary>
        /// Any string is taken here, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, whereas Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return transformField; } }

        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformField; t != null; t = t.parentField)
                    if (!t.gameObject.activeSelfField) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) Activate();
            else if (was && !now) Deactivate();
        }

        // Sends Awake/OnEnable down the active part of the tree (this object just became active in hierarchy).
        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (!c.destroyed) c.BecameActive();
            }
            foreach (Transform child in transformField.children.ToArray())
                if (child.gameObject.activeSelfField && activeInHierarchy) child.gameObject.Activate();
        }
        internal void Deactivate()
        {
            foreach (Component c in components.ToArray()) if (!c.destroyed) c.BecameInactive();
            foreach (Transform child in transformField.children.ToArray())
                if (child.gameObject.activeSelfField) child.gameObject.Deactivate();
        }

        internal void Attach(Component c, bool activate)
        {
            c.gameObjectField = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            if (activate && activeInHierarchy) c.BecameActive();
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0 == typeof(Renderer) ? typeof(MeshRenderer) : r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c, true);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        // Unity 4: the component type given by its class name.
        public Component AddComponent(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == className && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
            Debug.LogError("AddComponent: class '" + className + "' not found");
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type) { return Collect(type, false, false); }
        public T[] GetComponents<T>() { return (T[])CollectArray(typeof(T), false, false); }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = Collect(type, true, false);
            return all.Length > 0 ? all[0] : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return (T[])CollectArray(typeof(T), true, false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])CollectArray(typeof(T), true, includeInactive); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformField; t != null; t = t.parentField)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // Arrays come out with the asked element type, so `as T[]` casts work as in Unity.
        Component[] Collect(Type type, bool children, bool includeInactive)
        {
            Array a = CollectArray(type, children, includeInactive);
            if (a is Component[] r) return r;
            r = new Component[a.Length];
            a.CopyTo(r, 0);
            return r;
        }
        internal Array CollectArray(Type type, bool children, bool includeInactive)
        {
            var found = new List<object>();
            Gather(this, type, children, includeInactive, found);
            Array arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return arr;
        }
        static void Gather(GameObject go, Type type, bool children, bool includeInactive, List<object> found)
        {
            if (!includeInactive && children && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            if (!children) return;
            foreach (Transform t in go.transformField.children) Gather(t.gameObject, type, true, includeInactive, found);
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in Engine.objects.ToArray())
                    if (go.transformField.parentField == null && go.name == parts[0] && go.activeInHierarchy && !go.destroyed)
                    {
                        if (parts.Length == 1) return go;
                        Transform t = go.transformField.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= mb.CallMessage(methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }
}
