// Stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectField;

        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField?.transform; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

        public Renderer renderer { get { return gameObjectField.renderer; } }
        public Collider collider { get { return gameObjectField.collider; } }
        public Rigidbody rigidbody { get { return gameObjectField.rigidbody; } }
        public Animation animation { get { return gameObjectField.animation; } }
        public AudioSource audio { get { return gameObjectField.GetComponent<AudioSource>(); } }
        public Camera camera { get { return gameObjectField.GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return gameObjectField.particleSystem; } }

        public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObjectField.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }

        // Engine hooks: the object became active / inactive in the hierarchy, was cloned, is being destroyed.
        internal virtual void BecameActive() { }
        internal virtual void BecameInactive() { }
        internal virtual void AfterClone(Component source) { }
        internal virtual void Destroyed() { }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (gameObjectField != null && gameObjectField.activeInHierarchy) EnabledChanged(value);
            }
        }
        internal virtual void EnabledChanged(bool nowEnabled) { }
        // Unity 4: a Behaviour is enabled and its object active.
        internal bool isActiveAndEnabled { get { return enabledField && !destroyed && gameObjectField != null && gameObjectField.activeInHierarchy; } }
    }
}
