// Stand-in for the Unity engine's player loop: scenes, prefabs, cloning, messages, coroutines and the host's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal bool done;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool isDone;
    }

    public static class Host
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static object pendingLevel;
        internal static bool building;
        internal static double time;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double fixedTime;

        public static int frameCount { get; private set; }
        public static string sceneName { get; private set; }
        public static int sceneIndex { get; private set; } = -1;

        public static void AddScene(int index, string name, Action build) { scenes.Add((index, name, build)); }

        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject part in go.Hierarchy())
            {
                part.prefab = true;
                objects.Remove(part);
            }
            return go;
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void HoldButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static IEnumerable<GameObject> Active() { return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToArray(); }

        public static void Load(object level)
        {
            var scene = scenes.First(s => level is int i ? s.index == i : s.name == (string)level);
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            pendingStart.Clear();
            started.Clear();
            destroyQueue.Clear();
            loads.Clear();
            Physics.contacts.Clear();
            pendingLevel = null;
            sceneIndex = scene.index;
            sceneName = scene.name;
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (!go.awake && go.activeInHierarchy) WakeObject(go);
        }

        public static void Step()
        {
            frameCount++;
            // Every frame lasts exactly FixedStep times Time.timeScale, so at scale 1 one
            // FixedUpdate runs per frame; in Unity, a frame's length follows the real clock.
            float delta = FixedStep * Time.timeScale;
            time += delta;
            fixedTime += delta;
            RunStarts();
            while (fixedTime >= FixedStep - 1e-6)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.deltaTime = delta;
            RunStarts();
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.frame < frameCount && Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress grows by a quarter per frame, so a load is done on its fourth frame; in
                // Unity, progress follows the real loading work.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress >= 1f && pendingLevel == null) { op.isDone = true; pendingLevel = op.scene; }
            }
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.at > Time.time + 1e-4f) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
            keysDown.Clear();
            if (pendingLevel != null) Load(pendingLevel);
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FixedStep); i < n; i++) Step();
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[(type, name, argc)] = found;
        }

        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                // Any message method that returns IEnumerator runs as a coroutine. Unity allows
                // this for Start and collision messages but not for Awake or Update.
                if (m.Invoke(c, args) is IEnumerator routine) Run((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void Send(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.enabled && !b.destroyed) Call(b, name, args);
        }

        static void Broadcast(string name)
        {
            foreach (GameObject go in Active())
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.enabled && started.Contains(b) && !b.destroyed && go.activeInHierarchy) Call(b, name);
        }

        static void RunStarts()
        {
            var waiting = new List<Behaviour>();
            while (pendingStart.Count > 0)
            {
                Behaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Behaviour b in batch)
                {
                    if (b.destroyed) continue;
                    if (!b.enabled || !b.gameObject.activeInHierarchy) { waiting.Add(b); continue; }
                    started.Add(b);
                    Call(b, "Start");
                }
            }
            pendingStart.AddRange(waiting);
        }

        internal static void Wake(Behaviour b)
        {
            Call(b, "Awake");
            if (b.enabled) Call(b, "OnEnable");
            pendingStart.Add(b);
        }

        static void WakeObject(GameObject go)
        {
            go.awake = true;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) Wake(b);
        }

        internal static void Activated(GameObject go, bool active)
        {
            foreach (GameObject part in go.Hierarchy())
            {
                if (part.activeInHierarchy != active) continue;
                if (active && !part.awake) WakeObject(part);
                else if (part.awake) Send(part, active ? "OnEnable" : "OnDisable");
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject part in go.Hierarchy().ToArray())
                {
                    if (part.awake && part.activeInHierarchy) Send(part, "OnDisable");
                    if (part.awake) Send(part, "OnDestroy");
                    foreach (Component c in part.components) c.destroyed = true;
                    part.destroyed = true;
                    objects.Remove(part);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && c.gameObject.awake)
                {
                    if (c.gameObject.activeInHierarchy && b.enabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception in coroutine of " + c.owner.GetType().Name + ": " + e); more = false; }
            if (!more) { c.done = true; return; }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.resumeAt = time + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return time >= c.resumeAt - 1e-6;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static Object Clone(GameObject source, Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (!building)
                foreach (GameObject go in root.Hierarchy())
                    if (!go.awake && go.activeInHierarchy) WakeObject(go);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, awake = false, active = source.activeSelf };
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.parent = parent;
            map[source] = go;
            map[source.transform] = t;
            foreach (Component c in source.components.Skip(1))
                map[c] = go.Add((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied; Unity also copies private fields marked
            // SerializeField.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            // Object references inside arrays are remapped to the clone's own objects. An array of
            // value types, a list or any other plain class instance stays the same instance, while
            // Unity gives the clone its own copy of each serialized one.
            if (value is Array a && !a.GetType().GetElementType().IsValueType)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
