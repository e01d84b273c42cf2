// The player loop of the Unity stand-in, and the small host part that a program standing in for the engine
// (the example, the tests) calls: step frames, move and press the pointer, press a key, set touches, empty the scene,
// make a clip or a prefab, and read what the game asked of the device (level loaded, quit, URLs opened).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static Vector3 pointer;
        internal static bool held, wasHeld;
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static Touch[] touchesNow = new Touch[0], touchesNext = new Touch[0];
        internal static float audioTime;
        internal static string levelToLoad;
        static int frame;
        static GameObject mouseTarget;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static string LoadedLevel { get; private set; }
        public static bool Quitted { get; internal set; }
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static List<Exception> Errors { get; } = new List<Exception>();

        // Host part ------------------------------------------------------------------------------------------

        /// <summary>Runs frames of <paramref name="frameTime"/> seconds until <paramref name="seconds"/> have passed (one frame at least).</summary>
        public static void Step(float seconds = 0.02f, float frameTime = 0.02f)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < n; i++) Frame(frameTime);
        }
        /// <summary>Puts the pointer at a screen point, held down or not, from the next frame on.</summary>
        public static void Pointer(Vector3 screenPoint, bool down)
        {
            pointer = screenPoint;
            held = down;
        }
        public static void Key(KeyCode key) => keysNext.Add(key);
        public static void Touches(params Touch[] touches) => touchesNext = touches;
        public static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
        /// <summary>A GameObject kept out of the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isAsset = true;
            return go;
        }
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); contacts.Clear();
            keysNext.Clear(); keysNow.Clear();
            touchesNow = touchesNext = new Touch[0];
            held = wasHeld = false;
            pointer = Vector3.zero;
            mouseTarget = null;
            Time.time = 0; Time.timeScale = 1; audioTime = 0;
            AudioListener.pause = false; AudioListener.volume = 1;
            levelToLoad = LoadedLevel = null;
            Quitted = false;
            OpenedUrls.Clear(); Errors.Clear();
        }

        // Player loop ----------------------------------------------------------------------------------------

        static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            if (!AudioListener.pause) audioTime += dt;
            keysNow = keysNext; keysNext = new HashSet<KeyCode>();
            touchesNow = touchesNext; touchesNext = new Touch[0];

            foreach (Behaviour b in Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            Triggers();
            Mouse();
            foreach (Behaviour b in Behaviours().Where(b => b.started && b.enabled).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            RunInvokes();
            foreach (Coroutine r in routines.ToList()) Resume(r);
            wasHeld = held;
            EndOfFrame();
        }

        internal static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset);
        static IEnumerable<Behaviour> Behaviours() => Scene().SelectMany(g => g.components).OfType<MonoBehaviour>();
        internal static IEnumerable<Collider2D> Colliders() =>
            Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.destroyed);

        static void Triggers()
        {
            var cols = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && cols[i].bounds.Intersects(cols[j].bounds))
                        now.Add((cols[i], cols[j]));
            // Any two overlapping enabled colliders on different objects get trigger messages
            // here. Unity sends them only when one collider is a trigger and a Rigidbody2D is
            // involved.
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList()) { Send(a.gameObject, "OnTriggerExit2D", b); Send(b.gameObject, "OnTriggerExit2D", a); }
            foreach (var (a, b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            contacts = now;
        }

        static GameObject Pick()
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Vector3 p = cam.ScreenToWorldPoint(pointer);
            return Colliders().Where(c => c.bounds.Contains(p))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0).ThenByDescending(c => c.id)
                .FirstOrDefault()?.gameObject;
        }

        static void Mouse()
        {
            if (held && !wasHeld)
            {
                mouseTarget = Pick();
                if (mouseTarget != null) Send(mouseTarget, "OnMouseDown", null);
            }
            else if (held && mouseTarget != null) Send(mouseTarget, "OnMouseDrag", null);
            if (!held && wasHeld && mouseTarget != null)
            {
                GameObject target = mouseTarget;
                mouseTarget = null;
                Send(target, "OnMouseUp", null);
                if (Pick() == target) Send(target, "OnMouseUpAsButton", null);
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (i.repeat < 0 || i.owner.destroyed) invokes.Remove(i);
                else i.at += Math.Max(i.repeat, Time.deltaTime);
                if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
            }
        }

        internal static void Advance(Coroutine r)
        {
            try
            {
                if (r.routine.MoveNext())
                {
                    r.waitFor = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : r.routine.Current;
                    r.frame = frame;
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            routines.Remove(r);
        }

        static void Resume(Coroutine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
            // Apart from WaitForSeconds and WWW, any yielded value, a nested coroutine included,
            // waits just one frame here. Unity waits for a yielded coroutine to finish.
            bool ready = r.waitFor is float at ? Time.time >= at : r.waitFor is WWW www ? www.isDone : frame > r.frame;
            if (ready && routines.Contains(r)) Advance(r);
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject go) Kill(go);
                else if (d.obj is Component c && !(c is Transform) && !c.destroyed) KillComponent(c);
            }
            if (levelToLoad != null)
            {
                LoadedLevel = levelToLoad;
                levelToLoad = null;
                // Loading a level here only records its name and destroys the root objects not
                // marked kept. Unlike Unity, no objects of the new level are made.
                foreach (GameObject go in Scene().Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(go);
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            var tree = Tree(go).ToList();
            var comps = tree.SelectMany(g => g.components).Where(c => c.awoken).ToList();
            bool active = go.activeInHierarchy;
            foreach (Component c in comps) if (active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            foreach (Component c in comps) Call(c, "OnDestroy");
            go.transform.parent?.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
        }

        static void KillComponent(Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        // Lifecycle and messages -----------------------------------------------------------------------------

        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (Component c in g.components.ToList())
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Tree(go).Where(g => g.active).ToList())
                foreach (Component c in g.components.ToList())
                    if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == args ? 0 : 1).FirstOrDefault();
            return methods[(type, name, args)] = found;
        }

        /// <summary>Calls the method by name on one component, if it has it; true if it had.</summary>
        internal static bool Call(Component c, string method, object arg = null)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = Find(c.GetType(), method, arg == null ? 0 : 1);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // Update and Awake included. Unity runs only some messages, such as Start, as
                // coroutines.
                if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static bool Send(GameObject go, string method, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToList()) if (!c.destroyed) any |= Call(c, method, arg);
            return any;
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // Instantiate ------------------------------------------------------------------------------------------

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Value is MonoBehaviour))
                foreach (FieldInfo f in pair.Value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object v = f.GetValue(pair.Key);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Object[] array) v = Remap(array, map);
                    f.SetValue(pair.Value, v);
                }
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static Array Remap(Object[] array, Dictionary<Object, Object> map)
        {
            Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
                result.SetValue(!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
            return result;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var t = (Transform)source.transform.Copy();
            var copy = new GameObject(source.name + (source.transform.parent == null ? "(Clone)" : ""), t) { tag = source.tag, active = source.active };
            objects.Add(copy);
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                n.awoken = n.started = false;
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = t;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }
    }
}
