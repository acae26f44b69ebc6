// Stand-in for the Unity player: holds the scene, wakes and starts the scripts, copies and destroys
// objects, and runs frames (Start, FixedUpdate, physics, Update, coroutines and invokes, OnGUI).
// The host (the example) builds the scene, calls Load, then Frame or Tap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Each Frame is one step of this length and runs FixedUpdate exactly once; Unity runs
        /// FixedUpdate on its own timestep, 0.02 seconds by default, zero or more times per frame.
        /// </summary>
        public const float FRAME_TIME = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loading = true;

        /// <summary>
        /// The scene's objects, in the order they were made; prefabs are not in it.
        /// </summary>
        public static IEnumerable<GameObject> Scene
        {
            get { return Objects.Where(o => !o._prefab).ToArray(); }
        }

        /// <summary>
        /// Marks an object and its children as a prefab: outside the scene, never woken, found or hit.
        /// </summary>
        public static void MakePrefab(GameObject root)
        {
            root._prefab = true;
            foreach (Transform child in root.transform)
            {
                MakePrefab(child.gameObject);
            }
        }

        /// <summary>
        /// Ends the building of the scene: Awake and OnEnable for every active object, in order.
        /// </summary>
        public static void Load()
        {
            _loading = false;
            foreach (GameObject gameObject in Scene)
            {
                foreach (Component component in gameObject._components.ToArray())
                {
                    Wake(component);
                }
            }
        }

        /// <summary>
        /// Destroys every object, so that a new scene can be built.
        /// </summary>
        public static void Unload()
        {
            foreach (GameObject gameObject in Objects.ToArray())
            {
                Destroy(gameObject);
            }

            Physics2D.Contacts.Clear();
            _loading = true;
        }

        public static void Frame()
        {
            Time.deltaTime = FRAME_TIME;
            Time.time += FRAME_TIME;
            Time.frameCount++;

            MonoBehaviour[] behaviours = Components().OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour._started && Runs(behaviour, false))
                {
                    behaviour._started = true;
                    Call(behaviour, "Start");
                }
            }

            Each(behaviours, "FixedUpdate");
            Physics2D.Simulate(FRAME_TIME);
            // No LateUpdate is sent in this stub, unlike Unity, which calls it every frame after
            // Update and the coroutines.
            Each(behaviours, "Update");

            foreach (MonoBehaviour behaviour in Objects.SelectMany(o => o._components).OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour._destroyed && !behaviour.gameObject._prefab)
                {
                    behaviour.Tick();
                }
            }

            GUI.Labels.Clear();
            // OnGUI is called once per frame here; Unity calls it once or more per frame, once for
            // each GUI event, such as layout and repaint.
            Each(behaviours, "OnGUI");
            Input.Release();
        }

        /// <summary>
        /// A touch at a screen pixel (origin bottom left), then one frame.
        /// </summary>
        public static void Tap(Vector2 screenPoint)
        {
            Input.Press(screenPoint);
            Frame();
        }

        public static void Pause(bool paused)
        {
            foreach (Component component in Components().ToArray())
            {
                Call(component, "OnApplicationPause", paused);
            }
        }

        internal static IEnumerable<Component> Components()
        {
            return Objects.Where(o => !o._prefab && o.activeInHierarchy).SelectMany(o => o._components);
        }

        private static bool Runs(MonoBehaviour behaviour, bool started)
        {
            return !behaviour._destroyed && behaviour._enabled && behaviour._started == started
                && behaviour.gameObject.activeInHierarchy;
        }

        private static void Each(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Runs(behaviour, true))
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Call(Component component, string message, object value = null)
        {
            if (!(component is MonoBehaviour) || component._destroyed)
            {
                return;
            }

            Type type = component.GetType();
            if (!Methods.TryGetValue((type, message), out MethodInfo method))
            {
                // The most derived declaration wins; private methods of base classes are found too.
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }

                Methods[(type, message)] = method;
            }

            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour behaviour && !_loading && !behaviour.gameObject._prefab
                && behaviour.gameObject.activeInHierarchy)
            {
                if (!behaviour._awake)
                {
                    behaviour._awake = true;
                    Call(behaviour, "Awake");
                }

                if (behaviour._enabled && behaviour.gameObject.activeInHierarchy && !behaviour._destroyed)
                {
                    Call(behaviour, "OnEnable");
                }
            }
        }

        internal static void OnActivation(GameObject gameObject, bool was)
        {
            if (!_loading && !gameObject._prefab && gameObject.activeInHierarchy != was)
            {
                Activate(gameObject, !was);
            }
        }

        private static void Activate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject._components.ToArray())
            {
                if (active)
                {
                    Wake(component);
                }
                else if (component is MonoBehaviour behaviour)
                {
                    if (behaviour._enabled && behaviour._awake)
                    {
                        Call(behaviour, "OnDisable");
                    }

                    // Deactivation stops the coroutines, as in Unity; invokes go on.
                    behaviour.StopAllCoroutines();
                }
            }

            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject._active)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        /// <summary>
        /// Serialized strings start empty and arrays empty, as Unity's serializer leaves them.
        /// </summary>
        internal static void Serialize(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(PlayerLoop).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Null lists and fields of serializable classes stay null here, whereas
                    // Unity's serializer fills them with empty instances.
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }

                    Type type = field.FieldType;
                    object value = field.GetValue(target);
                    if (type == typeof(string) && value == null)
                    {
                        field.SetValue(target, string.Empty);
                    }
                    else if (type.IsArray && value == null)
                    {
                        field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type.IsValueType && !type.IsEnum && !type.IsPrimitive && type.Assembly != typeof(PlayerLoop).Assembly)
                    {
                        Serialize(value);
                        field.SetValue(target, value);
                    }
                }
            }
        }

        /// <summary>
        /// Deep copy of the object's hierarchy; references into the copied hierarchy point to the copy.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;

            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    {
                        // Every field is copied here, private unserialized ones too, while Unity's
                        // Instantiate carries over only serialized fields and leaves the rest at
                        // their initial values.
                        foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(from), map));
                        }
                    }

                    if (from is Behaviour behaviour)
                    {
                        ((Behaviour)pair.Value)._enabled = behaviour._enabled;
                    }
                }
            }

            if (!_loading && copy.activeInHierarchy)
            {
                Activate(copy, true);
            }

            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, _active = source._active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform._parent = parent;
            parent?._children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;

            foreach (Component component in source._components.Where(c => !(c is Transform)))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }

            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }

            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object reference)
            {
                return reference != null && map.TryGetValue(reference, out Object copy) ? copy : value;
            }

            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }

                return copy;
            }

            return value;
        }

        /// <summary>
        /// Destruction is immediate in this stub and sends neither OnDisable nor OnDestroy; Unity's
        /// Destroy waits until the end of the current frame and sends those messages first.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Destroy(child.gameObject);
                }

                gameObject.transform._parent?._children.Remove(gameObject.transform);
                foreach (Component component in gameObject._components.ToArray())
                {
                    component._destroyed = true;
                }

                Objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject._components.Remove(component);
            }

            obj._destroyed = true;
        }
    }
}
