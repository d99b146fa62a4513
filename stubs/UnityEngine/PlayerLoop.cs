// Stand-in for the Unity player's frame loop: Start before the first Update, the fixed steps (FixedUpdate and physics)
// that keep up with the game clock, then Update, coroutines, LateUpdate and the end-of-frame destruction. The start program and the tests step it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal static void Register(MonoBehaviour b) { behaviours.Add(b); }

        // Runs `frames` frames of `deltaTime` seconds each.
        public static void Run(int frames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour b in live)
                if (b.running && !b.started && !b.destroyed) { b.started = true; b.Call("Start", null); }
            while (Time.NextFixedStep())
            {
                foreach (MonoBehaviour b in live) if (b.running && b.started && !b.destroyed) b.Call("FixedUpdate", null);
                Physics.Step(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour b in live) if (b.running && b.started && !b.destroyed) b.Call("Update", null);
            foreach (MonoBehaviour b in live)
                if (b.running && !b.destroyed)
                    foreach (Coroutine c in b.coroutines.ToArray()) if (!c.done && c.startFrame != Time.frameCount) Step(c);
            foreach (MonoBehaviour b in live) if (b.running && b.started && !b.destroyed) b.Call("LateUpdate", null);
            foreach (Object o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
            pendingDestroy.Clear();
        }

        // Advances a coroutine to its next yield; a yielded IEnumerator runs nested, a yielded Coroutine is waited for.
        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                Coroutine waiting = top.Current as Coroutine;
                if (waiting != null && !waiting.done) return;
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator) { co.stack.Push((IEnumerator)top.Current); continue; }
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        // Destroys every object of the current world and restarts the clock (a fresh player).
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) Object.DestroyImmediate(go);
            behaviours.Clear();
            pendingDestroy.Clear();
            Time.Reset();
            PlayerPrefs.Forget();
            Application.loadedLevelName = "";
        }
    }
}
