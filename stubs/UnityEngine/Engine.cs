// Stand-in for Unity's engine, not Unity itself: the player loop that runs the game's scripts as
// Unity runs them, and the host's side of it (the example and the tests): register scene layouts,
// load a scene, run frames, press a key or an OnGUI button, click a Button, send a trigger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed real time of one frame, in seconds.</summary>
        public const float Step = 0.02f;

        /// <summary>Every line printed since the last Reset.</summary>
        public static readonly List<string> Printed = new List<string>();

        static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static bool layingOut;
        static string guiLabel;
        internal static KeyCode key;
        internal static int frame;
        internal static double scaledTime;
        internal static string SceneName;

        public static void Register(string scene, Action layout) => layouts[scene] = layout;

        /// <summary>Ends every object, coroutine and saved setting, and reads settings from this file if given.</summary>
        public static void Reset(string prefsFile = null)
        {
            Destroy(objects.ToList());
            objects.Clear();
            coroutines.Clear();
            loads.Clear();
            Printed.Clear();
            PlayerPrefs.Use(prefsFile);
            Time.timeScale = 1f;
            scaledTime = frame = 0;
            key = KeyCode.None;
            guiLabel = SceneName = null;
        }

        public static void Print(string line)
        {
            if (layingOut)
                return;
            Printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Sets a shown value, printing the line only when it changes.</summary>
        internal static void Change<T>(ref T field, T value, string line)
        {
            if (!Equals(field, value))
                Print(line);
            field = value;
        }

        /// <summary>Runs the player's input as Unity does, after the Start calls that are due.</summary>
        public static void Do(Action action)
        {
            StartPending();
            Guard(action);
        }

        /// <summary>An exception in a script is printed and the game goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Print("[exception] " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Closes the open scene (but what was kept loaded), lays out the named one, then wakes it.</summary>
        public static void Load(string scene)
        {
            if (!layouts.TryGetValue(scene, out var layout))
                throw new ArgumentException("no scene named " + scene);
            Destroy(objects.Where(o => !Kept(o)).ToList());
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            loads.Clear();
            SceneName = scene;
            int first = objects.Count;
            layingOut = true;
            try
            {
                layout();
            }
            finally
            {
                layingOut = false;
            }
            Print("[scene] " + scene + " opened");
            foreach (var root in objects.Skip(first).Where(o => o.transform.parent == null).ToList())
                Activate(root);
        }

        /// <summary>One frame: Start where due, Update, coroutine steps, LateUpdate, OnGUI, then a scene switch if one is allowed.</summary>
        public static void Frame()
        {
            frame++;
            scaledTime += Time.deltaTime;
            StartPending();
            Send("Update");
            foreach (var c in coroutines.ToList().Where(c => c.Ready))
                c.Step();
            coroutines.RemoveAll(c => c.done);
            Send("LateUpdate");
            Send("OnGUI");
            key = KeyCode.None;
            guiLabel = null;
            var load = loads.FirstOrDefault(l => l.allowSceneActivation);
            if (load != null)
            {
                Load(load.scene);
                load.progress = 1f;
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
                Frame();
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode pressed) => key = pressed;

        /// <summary>The OnGUI button with this label is pressed in the next frame.</summary>
        public static void PressGui(string label) => guiLabel = label;

        /// <summary>What a touch on a Button does: its onClick runs if it is active and interactable.</summary>
        public static void Click(GameObject target)
        {
            var button = target.GetComponent<UI.Button>();
            if (target.activeInHierarchy && button.enabled && button.interactable)
                Do(button.onClick.Invoke);
        }

        /// <summary>The collider other enters or leaves the trigger on target.</summary>
        public static void Trigger(Collider other, GameObject target, bool enter)
        {
            StartPending();
            foreach (var script in Scripts(target))
                if (target.activeInHierarchy && script.enabled)
                    Send(script, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
        }

        internal static void Add(GameObject o) => objects.Add(o);

        /// <summary>The objects that FindObjectOfType and its kin see: the active ones, in creation order.</summary>
        internal static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy);

        internal static IEnumerable<Component> Found(Type type) => Active.SelectMany(o => o.components).Where(type.IsInstanceOfType);

        internal static bool PressedGui(string label)
        {
            if (label != guiLabel)
                return false;
            guiLabel = null;
            return true;
        }

        internal static AsyncOperation LoadAsync(string scene)
        {
            if (!layouts.ContainsKey(scene))
                throw new ArgumentException("no scene named " + scene);
            var operation = new AsyncOperation(scene);
            loads.Add(operation);
            return operation;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>Awake (once) and OnEnable for each script that this activation shows.</summary>
        internal static void Activate(GameObject root)
        {
            if (layingOut)
                return;
            foreach (var script in Subtree(root).SelectMany(Scripts).ToList())
            {
                if (!script.gameObject.activeInHierarchy)
                    continue;
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
                if (!script.live && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.live = true;
                    Send(script, "OnEnable");
                }
            }
        }

        /// <summary>The scripts under a hidden object stop, and so do their coroutines.</summary>
        internal static void Deactivate(GameObject root)
        {
            foreach (var script in Subtree(root).SelectMany(Scripts))
                script.live = false;
            foreach (var c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy))
                c.done = true;
        }

        /// <summary>These objects end, and each script on them that woke hears OnDestroy.</summary>
        static void Destroy(List<GameObject> ended)
        {
            ended.ForEach(o => o.destroyed = true);
            foreach (var script in ended.SelectMany(Scripts).Where(s => s.awoken))
                Send(script, "OnDestroy");
        }

        static bool Kept(GameObject o) => o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

        static IEnumerable<GameObject> Subtree(GameObject root) => new[] { root }.Concat(root.transform.Children.SelectMany(t => Subtree(t.gameObject)));

        static IEnumerable<MonoBehaviour> Scripts(GameObject o) => o.components.OfType<MonoBehaviour>().ToList();

        static List<MonoBehaviour> Running() => Active.SelectMany(Scripts).Where(s => s.enabled).ToList();

        static void StartPending()
        {
            List<MonoBehaviour> due;
            while ((due = Running().Where(s => !s.started).ToList()).Count > 0)
            {
                foreach (var script in due.Where(s => s.gameObject.activeInHierarchy && !s.started))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
        }

        static void Send(string method)
        {
            foreach (var script in Running())
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                    Send(script, method);
        }

        static void Send(MonoBehaviour script, string method, params object[] args)
        {
            var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
                Guard(() => found.Invoke(script, found.GetParameters().Length == 0 ? null : args));
        }
    }
}
