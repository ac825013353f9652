// Stand-in for the Unity engine (UnityEngine): MonoBehaviour messages and coroutines, time, and
// the host's handle (EngineHost) that steps frames and loads scenes, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            if (coroutine.Advance()) EngineHost.coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>Calls a message method (public or private) if this type has one.</summary>
        internal void SendMessage(string message)
        {
            var key = new KeyValuePair<Type, string>(GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { method?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        object waitFor;
        float resumeAt;

        /// <summary>Runs to the next yield; false once the routine has ended or failed.</summary>
        internal bool Advance()
        {
            try
            {
                if (!routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
            return true;
        }

        internal bool Ready => waitFor is WaitUntil until ? until.predicate() : !(waitFor is WaitForSeconds) || Time.time + 1e-4f >= resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The host's side of the engine stand-in (not part of Unity's API): the example and the tests
    /// step frames and load scenes through it, as the engine's player loop would.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>One frame: Start (once), Update, coroutines, then the frame's destroys.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = Object.loaded.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour) && behaviour.started)
                    behaviour.SendMessage("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.owner || !coroutine.owner.gameObject.IsLive || (coroutine.Ready && !coroutine.Advance()))
                    coroutines.Remove(coroutine);
            while (Object.pendingDestroy.Count > 0)
            {
                Object[] destroys = Object.pendingDestroy.ToArray();
                Object.pendingDestroy.Clear();
                foreach (Object obj in destroys) Object.DestroyNow(obj);
            }
            Object.loaded.RemoveAll(o => o.destroyed);
        }

        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.IsLive;

        /// <summary>
        /// Loads a scene made of the given root objects: the previous scene's objects are destroyed,
        /// except those with HideFlags.DontSave, then SceneManager.sceneLoaded fires.
        /// </summary>
        public static Scene LoadScene(string name, params GameObject[] roots)
        {
            var scene = new SceneData { name = name };
            foreach (GameObject old in Object.loaded.OfType<GameObject>().Where(g => !g.destroyed && g.transform.parent == null && g.sceneData != null && (g.hideFlags & HideFlags.DontSave) != HideFlags.DontSave && !roots.Contains(g)).ToArray())
                Object.DestroyNow(old);
            Object.loaded.RemoveAll(o => o.destroyed);
            SceneData.active = scene;
            foreach (GameObject root in roots) root.sceneData = scene;
            SceneManager.RaiseLoaded(new Scene(scene));
            return new Scene(scene);
        }
    }
}
