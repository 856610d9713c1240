// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, the bases of the scripts.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        /// <summary>
        /// Any tag string is taken here; Unity throws when setting a tag not defined in the
        /// project.
        /// </summary>
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool live;
        internal bool started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutine(routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopAllCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
