// Stand-in for the Unity engine: the player loop. It keeps the live objects, runs their message
// methods frame by frame at a fixed step, clones and destroys objects, and loads the scenes and
// resources that the host registers in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        public const float FrameStep = 0.02f;

        static readonly List<GameObject> _live = new List<GameObject>();
        static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, LoadSceneMode>> _sceneQueue = new List<KeyValuePair<string, LoadSceneMode>>();
        static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> _resourceBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly List<string> _loadedScenes = new List<string>();
        static string _buildingScene;
        static bool _buildingAsset;
        static float _fixedAccumulator;

        /// <summary>Scenes loaded now, the active one first.</summary>
        public static IList<string> LoadedScenes
        {
            get { return _loadedScenes.AsReadOnly(); }
        }

        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers the code that builds a scene's objects when it is loaded.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            _sceneBuilders[name] = builder;
        }

        public static bool HasScene(string name)
        {
            return _sceneBuilders.ContainsKey(name);
        }

        /// <summary>Registers the code that builds a resource (an asset, never live) on its first load.</summary>
        public static void RegisterResource(string path, Func<Object> builder)
        {
            _resourceBuilders[path] = builder;
            _resources.Remove(path);
        }

        /// <summary>Builds an asset: objects made inside stay out of every scene and never run.</summary>
        public static T BuildAsset<T>(Func<T> builder)
        {
            bool was = _buildingAsset;
            _buildingAsset = true;
            try
            {
                return builder();
            }
            finally
            {
                _buildingAsset = was;
            }
        }

        internal static Object LoadResource(string path)
        {
            Object o;
            if (_resources.TryGetValue(path, out o))
                return o;
            Func<Object> builder;
            if (!_resourceBuilders.TryGetValue(path, out builder))
                return null;
            o = BuildAsset(builder);
            _resources[path] = o;
            return o;
        }

        /// <summary>Destroys every object and forgets every scene, resource, queued work and the clock (for tests).</summary>
        public static void Reset()
        {
            DestroyAll();
            _live.Clear();
            _pendingStart.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            _sceneQueue.Clear();
            _sceneBuilders.Clear();
            _resourceBuilders.Clear();
            _resources.Clear();
            _loadedScenes.Clear();
            _fixedAccumulator = 0f;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        /// <summary>Destroys every object at once (OnDisable, then OnDestroy), as the engine does when the application quits.</summary>
        internal static void DestroyAll()
        {
            foreach (GameObject go in _live.ToArray())
                if (!go._destroyed && go._transform._parent == null)
                    DestroyNow(go);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return _live.ToArray();
        }

        internal static void Register(GameObject go)
        {
            if (_buildingAsset)
            {
                go._asset = true;
                return;
            }
            go._scene = _buildingScene ?? (_loadedScenes.Count > 0 ? _loadedScenes[0] : "");
            _live.Add(go);
        }

        /// <summary>Loads the first scene at once, as the player does at start.</summary>
        public static void LoadFirstScene(string name)
        {
            _sceneQueue.Add(new KeyValuePair<string, LoadSceneMode>(name, LoadSceneMode.Single));
            ProcessSceneLoads();
        }

        internal static void QueueSceneLoad(string name, LoadSceneMode mode)
        {
            _sceneQueue.Add(new KeyValuePair<string, LoadSceneMode>(name, mode));
        }

        static void ProcessSceneLoads()
        {
            while (_sceneQueue.Count > 0)
            {
                var load = _sceneQueue[0];
                _sceneQueue.RemoveAt(0);
                Action builder;
                if (!_sceneBuilders.TryGetValue(load.Key, out builder))
                {
                    Debug.LogError("Scene '" + load.Key + "' couldn't be loaded because it has not been added to the build settings");
                    continue;
                }
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject go in _live.ToArray())
                        if (go._transform._parent == null && go._scene != DontDestroyScene && !go._destroyed)
                            DestroyNow(go);
                    _loadedScenes.Clear();
                }
                _loadedScenes.Add(load.Key);
                int first = _live.Count;
                string was = _buildingScene;
                _buildingScene = load.Key;
                try
                {
                    builder();
                }
                finally
                {
                    _buildingScene = was;
                }
                foreach (GameObject go in _live.Skip(first).ToArray())
                    if (go._transform._parent == null && go.activeInHierarchy)
                        ActivationChanged(go, true);
            }
        }

        /// <summary>Runs one frame: starts, fixed steps and physics, updates, coroutines, late updates, destroys, scene loads.</summary>
        public static void RunFrame()
        {
            ProcessSceneLoads();
            Time.BeginFrame();
            RunStarts();
            _fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && _fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time._inFixed = true;
                CallAll("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time._inFixed = false;
            }
            CallAll("Update");
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            ProcessSceneLoads();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                MonoBehaviour[] starts = _pendingStart.ToArray();
                _pendingStart.Clear();
                foreach (MonoBehaviour mb in starts)
                {
                    if (mb._started || !mb.isActiveAndEnabled)
                        continue;
                    mb._started = true;
                    Call(mb, "Start", null, false);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (GameObject go in _live.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go._components.ToArray())
                    if (c is MonoBehaviour mb && mb._started && mb.isActiveAndEnabled)
                        Call(mb, message, null, false);
            }
        }

        /// <summary>Sends a message to every live MonoBehaviour, as the engine does for application events.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (GameObject go in _live.ToArray())
                if (!go._destroyed && go.activeInHierarchy)
                    foreach (Component c in go._components.ToArray())
                        if (c is MonoBehaviour mb && !mb._destroyed)
                            Call(mb, message, arg, true);
        }

        static MethodInfo Find(Type type, string message)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_methods.TryGetValue(type, out byName))
                _methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(message, out m))
            {
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                byName[message] = m;
            }
            return m;
        }

        /// <summary>Calls a message method if the behaviour has one; an exception is logged, as the engine does.</summary>
        internal static bool Call(MonoBehaviour mb, string message, object arg, bool withArg)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { withArg ? arg : null });
                if (result is IEnumerator routine)
                    StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void ComponentAdded(Component c)
        {
            if (_buildingScene != null || c._gameObject._asset || !c._gameObject.activeInHierarchy)
                return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c._awoken)
            {
                c._awoken = true;
                if (c is MonoBehaviour mb)
                    Call(mb, "Awake", null, false);
            }
            if (c is Behaviour b && b._enabled && !c._destroyed && c._gameObject.activeInHierarchy)
                EnabledChanged(b, true);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb))
                return;
            Call(mb, enabled ? "OnEnable" : "OnDisable", null, false);
            if (enabled && !mb._started)
                _pendingStart.Add(mb);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go._asset || (_buildingScene != null && go._scene == _buildingScene))
                return;
            foreach (Component c in go._components.ToArray())
            {
                if (c._destroyed || go.activeInHierarchy != active)
                    continue;
                if (active)
                    Wake(c);
                else if (c is Behaviour b && b._enabled && c._awoken)
                    EnabledChanged(b, false);
            }
            foreach (Transform child in go._transform._children.ToArray())
                if (child._gameObject._activeSelf)
                    ActivationChanged(child._gameObject, active);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
                return;
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            foreach (var pending in _destroyQueue.ToArray())
            {
                if (pending.Value > Time.time + 1e-5f)
                    continue;
                _destroyQueue.Remove(pending);
                if (!Object.IsNull(pending.Key))
                    DestroyNow(pending.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform child in go._transform._children.ToArray())
                    DestroyNow(child._gameObject);
                Component[] components = go._components.ToArray();
                foreach (Component c in components)
                    DestroyComponent(c, active);
                foreach (Component c in components)
                    c._destroyed = true;
                go._destroyed = true;
                if (go._transform._parent != null)
                    go._transform._parent._children.Remove(go._transform);
                _live.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored here without a message. Unity also keeps the
                // Transform, but it logs an error.
                if (c is Transform)
                    return;
                DestroyComponent(c, c._gameObject.activeInHierarchy);
                c._destroyed = true;
                c._gameObject._components.Remove(c);
            }
            else
                obj._destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c._destroyed)
                return;
            if (active && c is Behaviour b && b._enabled && c._awoken)
                EnabledChanged(b, false);
            if (c._awoken && c is MonoBehaviour mb)
                Call(mb, "OnDestroy", null, false);
            StopCoroutines(c as MonoBehaviour);
        }

        /// <summary>
        /// The routine is stepped at once even when the owner's object is inactive, and the next
        /// pass of RunCoroutines then drops it. Unity refuses to start a coroutine on an inactive
        /// object and logs an error.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { _owner = owner };
            co._stack.Push(routine);
            Step(co);
            if (!co._done)
                _coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines)
                if (co._owner == (object)owner)
                    co._stopped = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._stopped || co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
                {
                    co._done = true;
                    _coroutines.Remove(co);
                    continue;
                }
                if ((co._waitFor is WaitForEndOfFrame) != endOfFrame || !Ready(co))
                    continue;
                Step(co);
                if (co._done)
                    _coroutines.Remove(co);
            }
        }

        /// <summary>
        /// Anything not matched below, WaitForFixedUpdate included, counts as ready at once. Such a
        /// coroutine therefore resumes in the Update pass, not after the next fixed step as in
        /// Unity.
        /// </summary>
        static bool Ready(Coroutine co)
        {
            object w = co._waitFor;
            if (w is WaitForSeconds || w is WaitForSecondsRealtime)
                return (co._realtime ? Time.unscaledTime : Time.time) >= co._resumeAt - 1e-5f;
            if (w is Coroutine inner)
                return inner._done;
            if (w is WWW www)
                www.Wait();
            return true;
        }

        static void Step(Coroutine co)
        {
            while (co._stack.Count > 0)
            {
                IEnumerator top = co._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co._stack.Clear();
                    break;
                }
                if (!more)
                {
                    co._stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co._stack.Push(nested);
                    continue;
                }
                co._waitFor = y;
                if (y is WaitForSeconds wfs)
                {
                    co._resumeAt = Time.time + wfs._seconds;
                    co._realtime = false;
                }
                else if (y is WaitForSecondsRealtime wfr)
                {
                    co._resumeAt = Time.unscaledTime + wfr._seconds;
                    co._realtime = true;
                }
                return;
            }
            co._done = true;
        }

        /// <summary>Clones an object with its hierarchy and components; references inside the clone point at the clone.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same
            // reference. Unity returns a new copy of such an asset.
            if (source == null)
                return original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneObjects(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            Transform t = copy._transform;
            t._localPosition = position ?? source._transform.position;
            t._localRotation = rotation ?? source._transform.rotation;
            t._localScale = source._transform._localScale;
            if (parent != null)
                t.SetParent(parent, position.HasValue);
            if (copy.activeInHierarchy)
                ActivationChanged(copy, true);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneObjects(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go._activeSelf = source._activeSelf;
            map[source] = go;
            Transform t = go._transform;
            map[source._transform] = t;
            t._localPosition = source._transform._localPosition;
            t._localRotation = source._transform._localRotation;
            t._localScale = source._transform._localScale;
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed)
                    continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone._gameObject = go;
                if (c is Behaviour b)
                    ((Behaviour)clone)._enabled = b._enabled;
                go._components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source._transform._children)
            {
                GameObject childCopy = CloneObjects(child._gameObject, map);
                childCopy._transform._parent = t;
                t._children.Add(childCopy._transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type type = from.GetType(); type != null && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    // Fields declared by types in this assembly are copied even when they are
                    // private and not marked SerializeField. Unity's serializer skips such script
                    // fields.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || stub || type.Assembly == typeof(Engine).Assembly;
                    if (serialized && Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Every struct counts as serializable here, and so does every .NET type marked
            // serializable, a Dictionary for one. Unity's serializer skips dictionaries and needs
            // [Serializable] on custom structs.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType)
                return true;
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !t.IsInterface && !t.IsAbstract;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            // Through the map, a plain object reached twice stays shared within the clone, and a
            // null field stays null. Unity's default serialization copies each reference
            // separately and fills a null serializable-class field with a new instance.
            object plain;
            if (map.TryGetValue(value, out plain))
                return plain;
            Type type = value.GetType();
            plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            map[value] = plain;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Engine).Assembly) && Serializable(f.FieldType))
                        f.SetValue(plain, CopyValue(f.GetValue(value), map));
            return plain;
        }
    }
}
