// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and MonoBehaviour with
// coroutines and invokes. Own code written from the game's calls; PlayerLoop.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool _destroyed;
        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            return PlayerLoop.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            PlayerLoop.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.Components().OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true;
        internal bool _prefab;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            PlayerLoop.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active != value)
            {
                bool was = activeInHierarchy;
                _active = value;
                PlayerLoop.OnActivation(this, was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach((Component)Activator.CreateInstance(typeof(T)));
            PlayerLoop.Serialize(component);
            PlayerLoop.Wake(component);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the method on every component that has it, private ones included; inactive objects
        /// get nothing.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
            {
                foreach (Component component in _components.ToArray())
                {
                    PlayerLoop.Call(component, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (this is MonoBehaviour behaviour && behaviour._awake && gameObject.activeInHierarchy)
                    {
                        PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Setting it keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                localScale = Divide(worldScale, value == null ? Vector3.one : value.lossyScale);
                PlayerLoop.OnActivation(gameObject, was);
            }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get
            {
                return _parent == null ? localPosition
                    : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            }
            set
            {
                localPosition = _parent == null ? value
                    : Divide(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
            }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private class Routine
        {
            public IEnumerator body;
            public int frame;
            public float time;
        }

        private class Invocation
        {
            public string method;
            public float time;
            public float repeatRate;
        }

        internal bool _awake;
        internal bool _started;
        private readonly List<Routine> _routines = new List<Routine>();
        private readonly List<Invocation> _invocations = new List<Invocation>();

        /// <summary>
        /// Runs the routine up to its first yield at once; an inactive object starts nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity's StartCoroutine returns a Coroutine and logs an error on an inactive object;
            // this one returns nothing and gives no sign that the routine did not start.
            if (gameObject.activeInHierarchy)
            {
                var entry = new Routine { body = routine };
                _routines.Add(entry);
                Step(entry);
            }
        }

        public void StopAllCoroutines()
        {
            _routines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _invocations.Add(new Invocation { method = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            _invocations.Clear();
        }

        public bool IsInvoking()
        {
            return _invocations.Count > 0;
        }

        private void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                _routines.Remove(routine);
                return;
            }

            // Only WaitForSeconds delays by time here. Any other yielded value, a nested
            // IEnumerator included, just resumes the routine next frame, whereas Unity runs a
            // yielded IEnumerator to its end before resuming.
            var wait = routine.body.Current as WaitForSeconds;
            routine.frame = Time.frameCount + 1;
            routine.time = Time.time + (wait == null ? 0f : wait._seconds);
        }

        /// <summary>
        /// Resumes the routines and fires the invokes that are due, once a frame after Update.
        /// </summary>
        internal void Tick()
        {
            foreach (Routine routine in _routines.ToArray())
            {
                if (_routines.Contains(routine) && Time.frameCount >= routine.frame && Time.time >= routine.time)
                {
                    Step(routine);
                }
            }

            foreach (Invocation invocation in _invocations.ToArray())
            {
                if (_invocations.Contains(invocation) && Time.time >= invocation.time)
                {
                    if (invocation.repeatRate > 0f)
                    {
                        invocation.time += invocation.repeatRate;
                    }
                    else
                    {
                        _invocations.Remove(invocation);
                    }

                    PlayerLoop.Call(this, invocation.method);
                }
            }
        }
    }
}
