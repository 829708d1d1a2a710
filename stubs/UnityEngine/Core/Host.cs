// The engine loop of the stand-in (Unity's player loop, scene loading and input devices), driven by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool s_holding;
        static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_colliders = new List<Collider>();
        internal static readonly List<Camera> s_cameras = new List<Camera>();
        static readonly List<ParticleSystem> s_particles = new List<ParticleSystem>();
        static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<int, string> s_layers = new Dictionary<int, string>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        static double s_fixedAccumulator;

        /// <summary>
        /// Screen.width and Screen.height read these fields, not a real window as in Unity; Reset
        /// sets them back to 1280 by 720.
        /// </summary>
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static bool QuitRequested { get; internal set; }
        public static string PlayerPrefsPath { get; set; } = "PlayerPrefs.txt";
        public static Vector3 MousePosition { get; set; }

        static Host() { Reset(); }

        // Destroys everything at once (no messages) and puts the engine back to its start.
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            foreach (Object o in s_resources.Values) o.m_destroyed = true;
            s_objects.Clear();
            s_behaviours.Clear();
            s_colliders.Clear();
            s_cameras.Clear();
            s_particles.Clear();
            s_startQueue.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_resources.Clear();
            s_layers.Clear();
            // Only layer 5 is named after Reset; Unity also names its other built-in layers, such
            // as 0 Default and 2 Ignore Raycast.
            s_layers[5] = "UI";   // the built-in layer the scripts look up by name
            Physics.s_pairs.Clear();
            s_holding = false;
            s_fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            MousePosition = Vector3.zero;
            ScreenWidth = 1280;
            ScreenHeight = 720;
            QuitRequested = false;
        }

        // Runs build with messages held; then Awake/OnEnable in creation order, like a scene load.
        public static void LoadScene(Action build)
        {
            bool held = s_holding;
            s_holding = true;
            try { build(); }
            finally { s_holding = held; }
            if (held) return;
            foreach (GameObject go in s_objects.ToArray()) RefreshObject(go);
        }

        public static GameObject CreatePrefab(string name) { return new GameObject(name, false, true); }

        public static void RegisterResource(string path, Object asset) { s_resources[path] = asset; }
        public static void SetLayerName(int layer, string name) { s_layers[layer] = name; }

        // "mouse0".."mouse2" -> mouse button; a KeyCode name -> key; anything else -> a named button.
        public static void SetInput(string name, bool down)
        {
            if (name.Length == 6 && name.StartsWith("mouse") && char.IsDigit(name[5])) Input.Set("mouse:" + name[5], down);
            else if (Enum.TryParse(name, false, out KeyCode k) && !char.IsDigit(name[0])) Input.Set("key:" + k, down);
            else Input.Set("button:" + name, down);
        }

        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }

        public static IEnumerable<GameObject> SceneObjects { get { return new List<GameObject>(LiveObjects()); } }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_objects.Count; i++)
            {
                GameObject go = s_objects[i];
                if (!go.m_destroyed && !go.IsPrefabPart) yield return go;
            }
        }

        // Frames of 0.02 s until `seconds` have passed (stops early once the game quits).
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02f);
            for (int i = 0; i < frames && !QuitRequested; i++) Step(0.02f);
        }

        // One frame: starts, fixed updates with triggers, updates, particles, coroutines, late updates, destroys, input edges.
        public static void Step(float seconds = 0.02f)
        {
            Time.s_frameCount++;
            float dt = seconds * Time.s_timeScale;
            Time.s_deltaTime = dt;
            Time.s_time += dt;

            RunStarts();
            s_fixedAccumulator += dt;
            // There is no cap on fixed steps per frame, unlike Unity's Time.maximumDeltaTime: from
            // an empty accumulator, Step(1f) at time scale 1 runs all 50 FixedUpdates.
            while (s_fixedAccumulator >= Time.s_fixedDeltaTime - 1e-6 && Time.s_fixedDeltaTime > 0f)
            {
                s_fixedAccumulator -= Time.s_fixedDeltaTime;
                Time.s_deltaTime = Time.s_fixedDeltaTime;
                SendAll("FixedUpdate");
                Time.s_deltaTime = dt;
                Physics.UpdateTriggers();
            }
            SendAll("Update");
            foreach (ParticleSystem p in s_particles.ToArray()) p.Simulate(dt);
            RunCoroutines();
            SendAll("LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            else if (c is Collider col) s_colliders.Add(col);
            else if (c is Camera cam) s_cameras.Add(cam);
            else if (c is ParticleSystem p) s_particles.Add(p);
        }

        // ---- messages ----

        static MethodInfo FindMessage(Type type, string name, Type arg)
        {
            if (s_messages.TryGetValue((type, name), out MethodInfo m)) return m;
            Type[] args = arg == null ? Type.EmptyTypes : new[] { arg };
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            s_messages[(type, name)] = m;
            return m;
        }

        static object Send(MonoBehaviour mb, string name, Type argType = null, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, argType);
            if (m == null) return null;
            try { return m.Invoke(mb, argType == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        // Sends a message with one argument to every awake script on the object (also disabled ones, as Unity does
        // for physics messages). Other stand-ins use it too, e.g. ParticleSystem for OnParticleCollision(GameObject).
        internal static void SendToScripts(GameObject go, string name, object arg)
        {
            if (go.m_destroyed || !go.IsLive) return;
            Type argType = name == "OnParticleCollision" ? typeof(GameObject) : typeof(Collider);
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed && mb.m_awoken) Send(mb, name, argType, arg);
        }

        // Scripts enabled during the phase wait for the next frame, so one key press is not seen twice.
        static void SendAll(string name)
        {
            foreach (MonoBehaviour mb in s_behaviours.FindAll(Running))
                if (Running(mb)) Send(mb, name);
        }

        static bool Running(MonoBehaviour mb) { return mb.m_started && mb.m_onEnabled && !mb.m_destroyed && mb.m_gameObject.IsLive; }

        // Brings a script's Awake/OnEnable/OnDisable state in line with its object and its enabled flag.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            GameObject go = mb.m_gameObject;
            if (!mb.m_awoken && go.IsLive)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            bool want = !mb.m_destroyed && mb.m_awoken && mb.enabled && go.IsLive;
            if (want && !mb.m_onEnabled)
            {
                mb.m_onEnabled = true;
                Send(mb, "OnEnable");
                if (!mb.m_started && !mb.m_startQueued)
                {
                    mb.m_startQueued = true;
                    s_startQueue.Add(mb);
                }
            }
            else if (!want && mb.m_onEnabled)
            {
                mb.m_onEnabled = false;
                Send(mb, "OnDisable");
            }
            if (mb.m_destroyed || !go.IsActiveScene) StopCoroutines(mb, null);
        }

        internal static void RefreshObject(GameObject go)
        {
            if (go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb) Refresh(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            RefreshObject(go);
            foreach (Transform child in go.m_transform.m_children.ToArray()) RefreshTree(child.m_gameObject);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100 && s_startQueue.Count > 0; pass++)
            {
                MonoBehaviour[] queue = s_startQueue.ToArray();
                s_startQueue.Clear();
                foreach (MonoBehaviour mb in queue)
                {
                    mb.m_startQueued = false;
                    if (mb.m_destroyed || mb.m_started || !mb.m_onEnabled || !mb.m_gameObject.IsLive) continue;
                    mb.m_started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_owner = owner, m_root = routine };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_coroutines)
                if (co.m_owner == (object)owner && (routine == null || co.m_root == routine)) co.m_done = true;
        }

        static void Advance(Coroutine co)
        {
            co.m_waitFor = null;
            co.m_waitUntil = 0;
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_waitFrame = Time.s_frameCount + 1;
                if (y is WaitForSeconds w) co.m_waitUntil = Time.s_time + w.m_seconds;
                else if (y is Coroutine other) co.m_waitFor = other;
                return;
            }
            co.m_done = true;
            // whoever waits on this coroutine goes on in the same frame
            foreach (Coroutine w in s_coroutines.ToArray())
                if (w.m_waitFor == co && !w.m_done && Time.s_time >= w.m_waitUntil - 1e-6 && Alive(w)) Advance(w);
        }

        static bool Alive(Coroutine co) { return !co.m_owner.m_destroyed && co.m_owner.m_gameObject.IsActiveScene; }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (!Alive(co))
                {
                    co.m_done = true;
                    continue;
                }
                if (Time.s_frameCount < co.m_waitFrame || Time.s_time < co.m_waitUntil - 1e-6) continue;
                if (co.m_waitFor != null && !co.m_waitFor.m_done) continue;
                Advance(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + Math.Max(0f, delay)));
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = new List<Object>();
                s_destroyQueue.RemoveAll(d =>
                {
                    if (d.Value > Time.s_time + 1e-6) return false;
                    due.Add(d.Key);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            var objects = new List<GameObject>();
            var comps = new List<Component>();
            if (obj is GameObject go)
            {
                CollectTree(go, objects);
                foreach (GameObject g in objects) comps.AddRange(g.m_components);
            }
            else if (obj is Component c) comps.Add(c);
            else
            {
                // Any other Object is only flagged as destroyed and gets no messages, while Unity
                // sends a destroyed ScriptableObject OnDisable and OnDestroy.
                obj.m_destroyed = true;
                return;
            }
            foreach (Component c in comps)
                if (c is MonoBehaviour mb && mb.m_onEnabled && !mb.m_destroyed)
                {
                    mb.m_onEnabled = false;
                    Send(mb, "OnDisable");
                }
            foreach (Component c in comps)
                if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy");
            foreach (Component c in comps)
            {
                if (c.m_destroyed) continue;
                c.m_destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                if (!(obj is GameObject)) c.m_gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
            }
            foreach (GameObject g in objects) g.m_destroyed = true;
            if (obj is GameObject root && root.m_transform.m_parent != null)
            {
                root.m_transform.m_parent.m_children.RemoveAll(x => ReferenceEquals(x, root.m_transform));
                root.m_transform.m_parent = null;
            }
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_colliders.RemoveAll(b => b.m_destroyed);
            s_cameras.RemoveAll(b => b.m_destroyed);
            s_particles.RemoveAll(b => b.m_destroyed);
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.m_transform.m_children) CollectTree(t.m_gameObject, into);
        }
    }
}
