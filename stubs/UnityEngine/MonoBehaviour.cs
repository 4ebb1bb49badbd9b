// Stand-in for Unity's Behaviour and MonoBehaviour: the enabled flag, life-cycle messages, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabled0 = true;
        public bool enabled
        {
            get { return enabled0; }
            set
            {
                if (enabled0 == value) return;
                enabled0 = value;
                if (this is MonoBehaviour mb && gameObject0.activeInHierarchy && !EngineHost.Deferred)
                {
                    if (value) mb.Activate(); else mb.Disable();
                }
                OnEnabledChanged();
            }
        }
        internal virtual void OnEnabledChanged() { }
        public bool isActiveAndEnabled { get { return enabled0 && gameObject0.activeInHierarchy; } }
        internal void CopyEnabled(Behaviour src) { if (src != null) enabled0 = src.enabled0; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started, startQueued;

        public static void print(object message) { Debug.Log(message); }

        internal void Activate()
        {
            if (destroyed || gameObject0.isAsset) return;
            if (!awoken) { awoken = true; EngineHost.Message(this, "Awake"); }
            if (destroyed || !gameObject0.activeInHierarchy) return;
            if (enabled && !enableCalled) { enableCalled = true; EngineHost.Message(this, "OnEnable"); }
            if (!started && !startQueued && !destroyed) { startQueued = true; EngineHost.QueueStart(this); }
        }
        internal void Disable()
        {
            if (!enableCalled) return;
            enableCalled = false;
            EngineHost.Message(this, "OnDisable");
        }
        internal void Teardown(bool wasActive)
        {
            if (destroyed) return;
            Disable();
            if (awoken) EngineHost.Message(this, "OnDestroy");
            StopAllCoroutines();
            CancelInvoke();
            destroyed = true;
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

        // ---- Coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject0.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineHost.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        float waitUntil;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            if (done) return false;
            if (owner.destroyed || !owner.gameObject0.activeInHierarchy) { done = true; return false; }
            if (Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= waitUntil;
            if (wait is Coroutine c) return c.done;
            if (wait is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (wait is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator ie) { stack.Push(ie); continue; }
                wait = y;
                waitFrame = Time.frameCount;
                atEndOfFrame = y is WaitForEndOfFrame;
                if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                if (atEndOfFrame) waitFrame = Time.frameCount - 1;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        /// <summary>
        /// Unlike Unity's CustomYieldInstruction, this one does not implement IEnumerator, so a
        /// coroutine cannot step through it and only polls keepWaiting.
        /// </summary>
        public abstract bool keepWaiting { get; }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        /// <summary>
        /// Only isDone exists in this stub, while Unity's operation also reports progress.
        /// </summary>
        public bool isDone { get { return done; } }
    }
}
