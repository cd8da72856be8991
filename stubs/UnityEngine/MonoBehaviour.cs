// Part of the plain stand-in for the Unity engine: MonoBehaviour, coroutines, Invoke and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool enableSent;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                // Unity logs this as an error; this stub uses a plain Debug.Log.
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(c => c.done |= c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, time = Time.time + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine: nested IEnumerators run on its own stack, the parent going on as soon as the child ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal float resumeTime;
        internal int lastStepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return waitingFor is WaitForEndOfFrame; }
        }

        internal bool Ready
        {
            get
            {
                if (done || lastStepFrame == Time.frameCount || WaitsForEndOfFrame)
                {
                    return false;
                }
                if (waitingFor is WaitForSeconds)
                {
                    return Time.time >= resumeTime;
                }
                return !(waitingFor is Coroutine other) || other.done;
            }
        }

        internal void Step()
        {
            lastStepFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    done = true;
                }
                if (!more)
                {
                    stack.Pop();
                    done |= stack.Count == 0;
                    continue;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitingFor is WaitForSeconds wait)
                {
                    resumeTime = Time.time + wait.seconds;
                }
                return;
            }
        }
    }
}
