// Stand-in for the Unity engine, which cannot be had here: the scenes the host registers by build index, and the player loop
// that gives the scripts their Start, Update, OnMouseDown and coroutines in fixed frames of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int activeScene = -1;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount, sceneToLoad = -1;

        public static double time => frameCount * (double)Time.deltaTime;

        public static void LoadScene(int index) => sceneToLoad = index;

        public static void Frame()
        {
            frameCount++;
            StartNewScripts();
            // Scripts have no enabled flag here, so every started script on an active object gets
            // Update, unlike Unity, which skips disabled behaviours.
            foreach (var script in Scripts().Where(s => s.started && s.gameObject.activeInHierarchy))
                Call(script, "Update");
            foreach (var routine in routines.ToArray())
                if (routine.frame < frameCount && time + 1e-6 >= routine.wakeAt && !Step(routine))
                    routines.Remove(routine);
            if (sceneToLoad < 0) return;
            int index = sceneToLoad;
            sceneToLoad = -1;
            // Dropping the old objects calls no OnDisable or OnDestroy, unlike Unity, which sends
            // those messages to the scripts it destroys.
            objects.Clear();
            routines.Clear();
            activeScene = index;
            scenes[index]();
            Console.WriteLine("Scene " + index + " loaded");
        }

        public static void Wait(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
        }

        public static bool Click(string name)
        {
            StartNewScripts();
            var target = objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy
                && (o.GetComponent<UI.Button>() != null || o.GetComponent<Collider>()?.enabled == true));
            if (target == null) return false;
            var button = target.GetComponent<UI.Button>();
            if (button != null) Guard(button.onClick.Invoke);
            else foreach (var script in target.components.OfType<MonoBehaviour>()) Call(script, "OnMouseDown");
            return true;
        }

        internal static Coroutine StartRoutine(IEnumerator body)
        {
            var routine = new Coroutine { body = body };
            if (Step(routine)) routines.Add(routine);
            return routine;
        }

        internal static void StopRoutine(Coroutine routine)
        {
            routine.wakeAt = double.MaxValue;
            routines.Remove(routine);
        }

        static bool Step(Coroutine routine)
        {
            bool running = false;
            Guard(() => running = routine.body.MoveNext());
            if (!running) return false;
            routine.frame = frameCount;
            // Any yielded value other than WaitForSeconds resumes on the next frame, so yielding a
            // nested coroutine does not wait for it to finish, unlike Unity.
            routine.wakeAt = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            return true;
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void StartNewScripts()
        {
            foreach (var script in Scripts().Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        static void Call(MonoBehaviour script, string callback)
        {
            var key = (script.GetType(), callback);
            if (!callbacks.TryGetValue(key, out var method))
                callbacks[key] = method = key.Item1.GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Guard(() => method.Invoke(script, null));
        }

        static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
