// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds, WaitUntil,
// CustomYieldInstruction and AsyncOperation, and the scheduler that resumes them once a frame
// (null, WaitForSeconds on scaled time, nested IEnumerator or Coroutine, AsyncOperation) and
// runs MonoBehaviour.Invoke when due. Coroutines stop when their object is disabled or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitingOn;
        internal float resumeTime;
        internal int lastFrame;
        internal Coroutine child;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool done;
        private bool allowActivation = true;

        public bool isDone { get { return done; } }

        /// <summary>
        /// Progress is a fixed 0.9 until Complete runs and 1 after it; Unity's progress rises from
        /// 0 as the load proceeds and holds at 0.9 only while activation waits.
        /// </summary>
        public float progress { get { return done ? 1f : 0.9f; } }

        public bool allowSceneActivation
        {
            get { return allowActivation; }
            set { allowActivation = value; }
        }

        internal void Complete()
        {
            done = true;
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        private struct Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public float due;
            public int frame;
        }

        private static readonly List<Invocation> invocations = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            running.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waitingOn = null;
            c.child = null;
            for (int guard = 0; guard < 100000; guard++)
            {
                try
                {
                    if (!c.routine.MoveNext())
                    {
                        c.done = true;
                        return;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.owner);
                    c.done = true;
                    return;
                }
                if (c.done)
                    return;
                object y = c.routine.Current;
                if (y == null)
                    return;
                WaitForSeconds wait = y as WaitForSeconds;
                if (wait != null)
                {
                    c.waitingOn = wait;
                    c.resumeTime = Time.time + wait.seconds;
                    return;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.done)
                        continue;
                    c.waitingOn = other;
                    return;
                }
                AsyncOperation op = y as AsyncOperation;
                if (op != null)
                {
                    if (op.isDone)
                        continue;
                    c.waitingOn = op;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    Coroutine inner = Start(c.owner, nested);
                    if (inner.done)
                        continue;
                    c.waitingOn = inner;
                    c.child = inner;
                    return;
                }
                return;
            }
        }

        private static bool Ready(Coroutine c)
        {
            object w = c.waitingOn;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (Time.frameCount <= c.lastFrame)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= c.resumeTime;
            return true;
        }

        internal static void Tick()
        {
            RunInvocations();
            bool advanced = true;
            for (int pass = 0; advanced && pass < 100; pass++)
            {
                advanced = false;
                foreach (Coroutine c in running.ToArray())
                {
                    if (c.done)
                        continue;
                    MonoBehaviour owner = c.owner;
                    if (owner.destroyed || !owner.gameObject.activeInHierarchy)
                    {
                        Stop(c);
                        continue;
                    }
                    if (!Ready(c))
                        continue;
                    Advance(c);
                    advanced = true;
                }
                running.RemoveAll(x => x.done);
            }
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            if (c.child != null)
                Stop(c.child);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.owner == owner && c.routine == routine)
                    Stop(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running)
            {
                if (c.owner == owner)
                    c.done = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = Loop.FindMethod(owner.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Invocation inv = new Invocation();
            inv.owner = owner;
            inv.method = m;
            inv.due = Time.time + time;
            inv.frame = Time.frameCount;
            invocations.Add(inv);
        }

        private static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner.destroyed)
                {
                    invocations.Remove(inv);
                    continue;
                }
                if (Time.time < inv.due || Time.frameCount <= inv.frame)
                    continue;
                invocations.Remove(inv);
                Loop.Call(inv.owner, inv.method, new object[0]);
            }
        }

        internal static void Reset()
        {
            running.Clear();
            invocations.Clear();
        }
    }
}
