// Stand-in for the Unity player loop: the scenes in build order, the current scene's objects, and one frame at a
// time: Start, Update, coroutines, Invoke, tweens, then Destroy and a pending scene load. No rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
        }

        public static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string SceneName { get; private set; }
        public static bool Quit;
        internal static string pending;
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Func<bool>> Tweens = new List<Func<bool>>();

        public static void Load(string name)
        {
            pending = null;
            Objects.Clear();
            Routines.Clear();
            Invokes.Clear();
            Tweens.Clear();
            SceneName = name;
            Console.WriteLine("scene " + name);
            Scenes.First(s => s.Name == name).Build();
        }

        /// <summary>
        /// Frame calls only Start and Update by name; unlike Unity, this stub never sends Awake,
        /// OnEnable, FixedUpdate or LateUpdate.
        /// </summary>
        public static void Frame(float step)
        {
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Behaviours().Where(b => !b.started))
            {
                if (Live(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Behaviours().Where(b => b.started))
            {
                if (Live(script))
                {
                    Call(script, "Update");
                }
            }
            foreach (Routine routine in Routines.ToList())
            {
                // Here a disabled script's coroutines pause until it is enabled again. In Unity,
                // disabling a script leaves its coroutines running, and deactivating its object
                // stops them.
                if (Live(routine.owner) && routine.frame < Time.frameCount && routine.due <= Time.time)
                {
                    Routines.Remove(routine);
                    Step(routine);
                }
            }
            // Here Invoke calls still fire for a destroyed owner, whereas Unity drops the pending
            // Invoke calls of a destroyed script.
            foreach (var invoke in Invokes.Where(i => i.due <= Time.time).ToList())
            {
                Invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            Tweens.RemoveAll(tween => !tween());
            Objects.RemoveAll(o => o.destroyed);
            if (pending != null)
            {
                Load(pending);
            }
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0; t < seconds && !Quit; t += step)
            {
                Frame(step);
            }
        }

        public static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        // Calls a script's method by name as Unity's messages do, and logs what it throws; false when it has none.
        public static bool Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            try
            {
                if (info.Invoke(script, args) is IEnumerator routine)
                {
                    script.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeSelf && !script.gameObject.destroyed;
        }

        internal static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            routine.frame = Time.frameCount;
            routine.due = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            Routines.Add(routine);
        }
    }
}
