// Stand-in for Unity: the player loop that the start (example/) and the tests drive in place of the
// Unity player. It registers scenes, runs frames in simulated time and keeps the live objects.
// Not part of Unity's API; nothing in src/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal const string KeptSceneName = "DontDestroyOnLoad";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string activeScene = "";

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool building;
        private static int phase;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;

        /// <summary>
        /// Set by Application.Quit; the start ends its loop when it is set.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Live scene objects, kept ones included, in hierarchy order (roots in creation order,
        /// each followed by its children).
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                var ordered = new List<GameObject>();
                foreach (GameObject gameObject in objects.ToList())
                {
                    if (gameObject.transform.parent == null)
                    {
                        AddTree(gameObject, ordered);
                    }
                }
                return ordered;
            }
        }

        /// <summary>
        /// Registers what a scene holds: the builder creates its objects when the scene loads.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// An object made as an asset (a prefab): it never runs, no Find returns it, a scene load
        /// leaves it, and Instantiate makes live copies of it.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            MakeAsset(prefab);
            return prefab;
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Time advances a fixed 1/60 s per frame, scaled by timeScale, rather than by real
            // elapsed time as in Unity.
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;

            phase = 0;
            InputAction.RaisePresses();

            phase = 1;
            StartPending();

            phase = 2;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }

            phase = 3;
            ResumeCoroutines();

            phase = 4;
            if (Time.timeScale > 0f)
            {
                // Scripts made this frame start before the physics step that can first touch them.
                StartPending();
                // Physics steps once per frame, after Update and coroutines, and FixedUpdate is
                // never sent, whereas Unity steps physics at a fixed rate before Update.
                MoveBodies();
                UpdateContacts();
            }
            FollowCameras();

            phase = 5;
            ResumeCoroutines();

            phase = 6;
            DestroyPending();

            phase = 7;
            if (pendingScene != null)
            {
                LoadPendingScene();
                DestroyPending();
            }
        }

        /// <summary>
        /// Ends every object and listener, as a new run of the player would start.
        /// </summary>
        public static void Reset()
        {
            contacts.Clear();
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(gameObject);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            pendingOperation = null;
            activeScene = "";
            QuitRequested = false;
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            SceneManager.ClearListeners();
            Input.Reset();
            InputAction.DisableAll();
            Random.Reset();
            PlayerPrefs.Forget();
        }

        internal static void RequestLoad(string sceneName, AsyncOperation operation)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = sceneName;
            pendingOperation = operation;
        }

        private static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;

            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && o.sceneName != KeptSceneName).ToList())
            {
                DestroyNow(gameObject);
            }

            activeScene = sceneName;
            int first = objects.Count;
            building = true;
            try
            {
                scenes[sceneName]();
            }
            finally
            {
                building = false;
            }

            foreach (GameObject gameObject in objects.Skip(first).ToList())
            {
                foreach (Component component in gameObject.components.ToList())
                {
                    if (!component.awoken && !component.destroyed && gameObject.activeInHierarchy)
                    {
                        Wake(component);
                    }
                }
            }

            if (operation != null)
            {
                operation.isDone = true;
            }
            try
            {
                SceneManager.RaiseSceneLoaded(new Scene(sceneName));
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        /// <summary>
        /// An exception thrown by a script is logged on one line, and the frame goes on, as in Unity.
        /// </summary>
        public static void LogException(Exception exception)
        {
            // Only the exception's type, message and first stack line are printed, whereas Unity
            // logs the whole trace.
            string where = exception.StackTrace?.Split('\n')[0].Trim();
            Debug.LogError($"{exception.GetType().Name}: {exception.Message} {where}");
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        internal static void MakeAsset(GameObject gameObject)
        {
            gameObject.isAsset = true;
            var tree = new List<GameObject>();
            AddTree(gameObject, tree);
            objects.RemoveAll(tree.Contains);
        }

        internal static bool IsLive(GameObject gameObject)
        {
            return !gameObject.destroyed && !gameObject.Root.isAsset;
        }

        internal static void ComponentAdded(Component component)
        {
            if (!building && IsLive(component.gameObject) && component.gameObject.activeInHierarchy)
            {
                Wake(component);
            }
        }

        internal static void SetActive(GameObject gameObject, bool value)
        {
            if (gameObject.activeFlag == value)
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            gameObject.activeFlag = value;
            if (building || !IsLive(gameObject) || wasActive == gameObject.activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                WakeTree(gameObject);
                return;
            }
            var tree = new List<GameObject>();
            AddTree(gameObject, tree, o => o.activeFlag || o == gameObject);
            EndContacts(c => tree.Contains(c.gameObject));
            foreach (GameObject member in tree)
            {
                foreach (Component component in member.components.ToList())
                {
                    if (component.awoken && component is Behaviour behaviour && behaviour.enabled)
                    {
                        Send(component, "OnDisable");
                    }
                }
                StopCoroutines(c => c.owner.gameObject == member);
            }
        }

        /// <summary>
        /// Wakes every component of an active object and of its active children.
        /// </summary>
        private static void WakeTree(GameObject root)
        {
            var tree = new List<GameObject>();
            AddTree(root, tree, o => o.activeFlag);
            foreach (Component component in tree.SelectMany(o => o.components).ToList())
            {
                if (!component.destroyed)
                {
                    Wake(component);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!building && behaviour.awoken && IsLive(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy)
            {
                if (!behaviour.enabled)
                {
                    EndContacts(c => c == behaviour);
                }
                Send(behaviour, behaviour.enabled ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Awake the first time, then OnEnable while the component is enabled.
        /// </summary>
        private static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled && !component.destroyed && component.gameObject.activeInHierarchy)
            {
                Send(component, "OnEnable");
            }
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            if (!(component is MonoBehaviour))
            {
                return;
            }
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException exception)
            {
                LogException(exception.InnerException);
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }

        private static void AddTree(GameObject gameObject, List<GameObject> tree, Func<GameObject, bool> include = null)
        {
            if (include != null && !include(gameObject))
            {
                return;
            }
            tree.Add(gameObject);
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                AddTree(child.gameObject, tree, include);
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, root = routine };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine coroutine in coroutines.Where(match).ToList())
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }

        private static void Step(Coroutine coroutine)
        {
            while (!coroutine.done)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    StopCoroutines(c => c == coroutine);
                    return;
                }
                if (coroutine.done)
                {
                    return;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    if (coroutine.stack.Count == 0)
                    {
                        StopCoroutines(c => c == coroutine);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.waitingOn = yielded;
                coroutine.yieldFrame = Time.frameCount;
                coroutine.yieldPhase = phase;
                if (yielded is WaitForSeconds wait)
                {
                    coroutine.resumeAt = Time.now + wait.seconds;
                }
                return;
            }
        }

        private static void ResumeCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.done)
                {
                    continue;
                }
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    StopCoroutines(c => c == coroutine);
                    continue;
                }
                if (IsReady(coroutine))
                {
                    Step(coroutine);
                }
            }
        }

        private static bool IsReady(Coroutine coroutine)
        {
            bool laterFrame = Time.frameCount > coroutine.yieldFrame;
            if (coroutine.waitingOn is WaitForEndOfFrame)
            {
                return phase == 5 && (laterFrame || coroutine.yieldPhase < 5);
            }
            if (phase == 5 || !laterFrame)
            {
                return false;
            }
            switch (coroutine.waitingOn)
            {
                case WaitForSeconds _:
                    return Time.now >= coroutine.resumeAt - 1e-6;
                case WaitUntil until:
                    return until.predicate();
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        // ---- Destroy ----

        private static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object target = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (target is GameObject gameObject)
                {
                    DestroyNow(gameObject);
                }
                else if (target is Component component && !component.destroyed)
                {
                    EndContacts(c => c == component);
                    DestroyComponent(component);
                }
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            var tree = new List<GameObject>();
            AddTree(gameObject, tree);
            EndContacts(c => tree.Contains(c.gameObject));
            foreach (GameObject member in tree)
            {
                foreach (Component component in member.components.ToList())
                {
                    DestroyComponent(component);
                }
            }
            foreach (GameObject member in tree)
            {
                member.destroyed = true;
                objects.Remove(member);
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
        }

        private static void DestroyComponent(Component component)
        {
            if (component.awoken && component is Behaviour behaviour && behaviour.enabled && component.gameObject.activeInHierarchy && IsLive(component.gameObject))
            {
                Send(component, "OnDisable");
            }
            if (component.awoken)
            {
                Send(component, "OnDestroy");
            }
            component.destroyed = true;
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            StopCoroutines(c => c.owner == component);
        }

        // ---- Instantiate ----

        internal static GameObject Copy(GameObject original, Vector3 position, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.objectName = original.objectName + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            copy.transform.position = position;
            if (!building && IsLive(copy) && copy.activeInHierarchy)
            {
                WakeTree(copy);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.objectName) { tag = original.tag, layer = original.layer, activeFlag = original.activeFlag };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                var added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.owner = copy;
                copy.components.Add(added);
                map[component] = added;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                Vector3 local = childCopy.transform.localPosition;
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = local;
            }
            return copy;
        }

        /// <summary>
        /// Scripts keep their serialized fields (public or [SerializeField]); the stand-in's own
        /// components keep all their state. References into the copied hierarchy point at the copy.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly standIn = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (t.Assembly == standIn || (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
            if (from is Behaviour behaviour)
            {
                ((Behaviour)to).isEnabled = behaviour.isEnabled;
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object unityObject:
                    return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
                // The copy gets a new, empty event, whereas Unity's Instantiate keeps the event's
                // persistent listeners.
                case Events.UnityEventBase unityEvent:
                    return Activator.CreateInstance(unityEvent.GetType());
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < arrayCopy.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
                // Any other reference, such as an instance of a serializable class, is shared with
                // the original, whereas Unity's Instantiate gives the copy its own instance.
                default:
                    return value;
            }
        }

        // ---- Physics 2D ----

        private static void MoveBodies()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                if (body.hasTarget)
                {
                    body.position = body.target;
                    body.hasTarget = false;
                }
                else if (body.velocity != Vector2.zero)
                {
                    body.position += body.velocity * Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Trigger contacts: two enabled colliders overlap, one is a trigger, at least one has a
        /// body, they don't share one, and their layers don't ignore each other.
        /// </summary>
        private static void UpdateContacts()
        {
            List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var current = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    // Pairs where neither collider is a trigger are skipped, so solid colliders
                    // never block each other and OnCollisionEnter2D is never sent, unlike in
                    // Unity.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if ((bodyA == null && bodyB == null) || (bodyA != null && bodyA == bodyB)
                        || Physics2D.IgnoresLayers(a.gameObject.layer, b.gameObject.layer) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    current.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }
            var ended = contacts.Where(pair => !current.Contains(pair)).ToList();
            var begun = current.Where(pair => !contacts.Contains(pair)).OrderBy(p => p.Item1.id).ThenBy(p => p.Item2.id).ToList();
            contacts = current;
            foreach ((Collider2D a, Collider2D b) in ended)
            {
                SendTrigger(a, "OnTriggerExit2D", b);
                SendTrigger(b, "OnTriggerExit2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in begun.Where(contacts.Contains))
            {
                SendTrigger(a, "OnTriggerEnter2D", b);
                SendTrigger(b, "OnTriggerEnter2D", a);
            }
        }

        /// <summary>
        /// A collider that is disabled or destroyed, or whose object is deactivated or destroyed,
        /// ends its contacts at once, while the scripts on both sides can still be found.
        /// </summary>
        private static void EndContacts(Func<Collider2D, bool> ending)
        {
            foreach ((Collider2D a, Collider2D b) in contacts.Where(pair => ending(pair.Item1) || ending(pair.Item2)).ToList())
            {
                contacts.Remove((a, b));
                SendTrigger(a, "OnTriggerExit2D", b);
                SendTrigger(b, "OnTriggerExit2D", a);
            }
        }

        private static void SendTrigger(Collider2D receiver, string message, Collider2D other)
        {
            if (receiver.destroyed || !IsLive(receiver.gameObject))
            {
                return;
            }
            foreach (Component component in receiver.gameObject.components.ToList())
            {
                if (component.awoken && !component.destroyed)
                {
                    Send(component, message, other);
                }
            }
        }

        private static void FollowCameras()
        {
            CinemachineVirtualCamera shown = null;
            foreach (CinemachineVirtualCamera virtualCamera in Live<CinemachineVirtualCamera>())
            {
                if (virtualCamera.Follow != null)
                {
                    Vector3 target = virtualCamera.Follow.position;
                    virtualCamera.transform.position = new Vector3(target.x, target.y, virtualCamera.transform.position.z);
                }
                // The first live virtual camera is shown, with no Priority or blending, and the
                // main camera jumps straight to it, unlike Cinemachine.
                shown = shown ?? virtualCamera;
            }
            Camera main = Camera.main;
            if (main != null && shown != null)
            {
                main.transform.position = shown.transform.position;
            }
        }

        private static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
        }
    }
}
