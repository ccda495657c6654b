// Stand-in for the Unity engine, not Unity: its object model and the frame loop that calls the
// game's scripts as Unity would, with only the members that the scripts call. A host builds the
// scene in code and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's == : a destroyed object equals null.
        public static bool operator ==(Object a, Object b) =>
            (object)a == null ? (object)b == null || b.destroyed : (object)b == null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        /// <summary>
        /// The cast to GameObject makes a component argument throw here, while Unity keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original as GameObject, parent, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original as GameObject, null, position, rotation);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public Transform transform { get; private set; }

        /// <summary>A RectTransform among the types replaces the Transform, as in Unity.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on the
            // object's enabled scripts.
            if (!was) Engine.Enable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && !Engine.loading) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only a whole name matches here; Unity's GameObject.Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method by name after the delay, on scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        /// <summary>Runs to the first yield now, then one step a frame (yield return null).</summary>
        public void StartCoroutine(string methodName)
        {
            // Any yielded value, WaitForSeconds too, waits just one frame here, unlike Unity.
            IEnumerator routine = (IEnumerator)Engine.Call(this, methodName);
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; parentTransform?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.Point(localPosition);
            // Setting position undoes only the parent's rotation, not its scale, unlike Unity,
            // which allows for a scaled parent.
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        Vector3 Point(Vector3 local)
        {
            local = localPosition + localRotation * Vector3.Scale(localScale, local);
            return parentTransform == null ? local : parentTransform.Point(local);
        }

        /// <summary>Moves in local space.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        /// <summary>
        /// Only direct children are searched here; Unity's Transform.Find also takes a path.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    /// <summary>The host sets the pointer and whether button 0 went down this frame or is held.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown, buttonHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
    }

    /// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// This takes the first active camera, while Unity's Camera.main takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public float orthographicSize = 5;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            return transform.position + transform.rotation * new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
        }
    }

    /// <summary>The frame loop, driven by the host at 60 frames a second.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool loading;
        internal static int? nextScene;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static float fixedTime;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A new launch: every object is gone, kept ones too, and PlayerPrefs are read again.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            nextScene = null;
            Time.timeScale = 1;
            PlayerPrefs.prefs = null;
        }

        /// <summary>A scene load: build makes every object and sets its fields, then Awake and OnEnable run.</summary>
        public static void Load(Action build)
        {
            int first = objects.Count;
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in objects.GetRange(first, objects.Count - first))
                if (g.transform.parent == null) Enable(g);
        }

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour m in Live())
                    if (!m.started && Runs(m)) { m.started = any = true; Call(m, "Start"); }
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (var r in routines.ToList())
                if (!Runs(r.owner) || !r.routine.MoveNext()) routines.Remove(r);
            foreach (var i in invokes.ToList())
                if (i.time <= Time.time) { invokes.Remove(i); if (!i.owner.destroyed) Call(i.owner, i.method); }
            Each("LateUpdate");
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
            doomed.Clear();
            if (nextScene is int scene)
            {
                nextScene = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
                Load(SceneManagement.SceneManager.scenes[scene]);
            }
        }

        /// <summary>A Rigidbody's sphere that starts to overlap another sends OnTriggerEnter to both objects.</summary>
        static void Physics()
        {
            // Only spheres are tested. OnTriggerEnter is sent even when neither collider is a
            // trigger, and separating sends no OnTriggerExit, unlike Unity.
            List<SphereCollider> spheres = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<SphereCollider>().ToList();
            foreach (SphereCollider a in spheres.Where(s => s.GetComponent<Rigidbody>() != null))
                foreach (SphereCollider b in spheres.Where(s => s.gameObject != a.gameObject))
                {
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) touching.Remove((a, b));
                    else if (touching.Add((a, b))) { Send(a.gameObject, b); Send(b.gameObject, a); }
                }
        }

        static void Send(GameObject g, Collider other)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", other);
        }

        static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.awoken).ToList();
        static bool Runs(MonoBehaviour m) => !m.destroyed && m.gameObject.activeInHierarchy;

        static void Each(string method)
        {
            foreach (MonoBehaviour m in Live())
                if (m.started && Runs(m)) Call(m, method);
        }

        /// <summary>
        /// Destroying sends neither OnDisable nor OnDestroy here, unlike Unity.
        /// </summary>
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent = null;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
        }

        internal static void Enable(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList()) Wake(c);
            foreach (Transform t in g.transform.children.ToList()) Enable(t.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            Call(m, "OnEnable");
        }

        /// <summary>Calls a method by name, private ones too, as Unity finds its messages.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Instantiate: copies the hierarchy and the fields as Unity's serializer does.</summary>
        internal static Object Clone(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            void Collect(GameObject g)
            {
                map[g] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (Component c in g.components) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
                foreach (Transform t in g.transform.children) Collect(t.gameObject);
            }
            Collect(original);
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            GameObject copy = (GameObject)map[original];
            objects.AddRange(map.Values.OfType<GameObject>());
            copy.transform.parent = parent;
            if (position != null) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation; }
            Enable(copy);
            return copy;
        }

        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, Copy(f.GetValue(source), map));
        }

        // References into the copied hierarchy point at the copies; lists, arrays, materials (as each
        // renderer's own) and [Serializable] classes are copied; other objects and assets are shared.
        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value is Object && !(value is Material)) return map.TryGetValue(value, out object copy) ? copy : value;
            if (value is IList list)
            {
                IList copied = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                    if (value is Array) copied[i] = Copy(list[i], map); else copied.Add(Copy(list[i], map));
                return copied;
            }
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType || !value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            object made = RuntimeHelpers.GetUninitializedObject(value.GetType());
            CopyFields(value, made, map);
            return made;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builder of each scene by build index, registered by the host.</summary>
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>At the end of the frame every root object not kept by DontDestroyOnLoad is destroyed, and the scene is built again.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}
