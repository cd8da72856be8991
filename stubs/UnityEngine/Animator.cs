// Part of the plain stand-in for the Unity engine: Animator state machines. AnimatorController is a plain controller
// the host fills in place of Unity's controller asset: per layer, named states (the first is the default) with their
// StateMachineBehaviours and the root-motion speed of their clip, and transitions fired by a trigger or bool.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        /// <summary>
        /// Never called in this stub, unlike Unity, which calls it right after OnAnimatorMove.
        /// </summary>
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        /// <summary>
        /// Compares the bare state name only, so a full path with the layer name in front gives
        /// false here, unlike Unity, which accepts either.
        /// </summary>
        public bool IsName(string name)
        {
            return stateName != null && stateName == name;
        }
    }

    public sealed class AnimatorController
    {
        internal sealed class StateData
        {
            internal string name;
            internal float speed;
            internal string speedParameter;
            internal Type[] behaviours;
        }

        internal sealed class TransitionData
        {
            internal string from;
            internal string to;
            internal string parameter;
        }

        internal readonly List<List<StateData>> layers = new List<List<StateData>>();
        internal readonly List<List<TransitionData>> transitions = new List<List<TransitionData>>();
        internal readonly Dictionary<string, float> defaults = new Dictionary<string, float>();

        // speed: the root motion of the state's clip in metres per second along the object's forward, multiplied by
        // the float parameter speedParameter when one is named.
        public AnimatorController State(int layer, string name, float speed = 0f, string speedParameter = null, params Type[] behaviours)
        {
            while (layers.Count <= layer)
            {
                layers.Add(new List<StateData>());
                transitions.Add(new List<TransitionData>());
            }
            layers[layer].Add(new StateData { name = name, speed = speed, speedParameter = speedParameter, behaviours = behaviours });
            return this;
        }

        // from null is Any State.
        public AnimatorController Transition(int layer, string from, string to, string parameter)
        {
            transitions[layer].Add(new TransitionData { from = from, to = to, parameter = parameter });
            return this;
        }

        public AnimatorController Default(string parameter, float value)
        {
            defaults[parameter] = value;
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public AnimatorController runtimeAnimatorController;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        int[] current;
        bool[] entered;
        List<StateMachineBehaviour>[][] instances;
        int pendingLayer = -1;
        int pendingState;

        public Vector3 deltaPosition { get; private set; }

        public void SetTrigger(string name)
        {
            parameters[name] = 1f;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = 0f;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1f : 0f;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0f;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            if (parameters.TryGetValue(name, out float value))
            {
                return value;
            }
            return runtimeAnimatorController != null && runtimeAnimatorController.defaults.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Prepare();
            if (current == null || layerIndex >= current.Length || runtimeAnimatorController.layers[layerIndex].Count == 0)
            {
                return default(AnimatorStateInfo);
            }
            return new AnimatorStateInfo { stateName = runtimeAnimatorController.layers[layerIndex][current[layerIndex]].name };
        }

        // Takes effect at the animator's next update.
        public void Play(string stateName)
        {
            Prepare();
            for (int l = 0; runtimeAnimatorController != null && l < runtimeAnimatorController.layers.Count; l++)
            {
                int index = runtimeAnimatorController.layers[l].FindIndex(s => s.name == stateName);
                if (index >= 0)
                {
                    pendingLayer = l;
                    pendingState = index;
                    return;
                }
            }
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            Prepare();
            for (int l = 0; instances != null && l < instances.Length; l++)
            {
                foreach (List<StateMachineBehaviour> state in instances[l])
                {
                    foreach (StateMachineBehaviour b in state)
                    {
                        if (b is T t)
                        {
                            return t;
                        }
                    }
                }
            }
            return null;
        }

        // Each animator has its own behaviour instances, as in Unity.
        void Prepare()
        {
            if (runtimeAnimatorController == null || instances != null)
            {
                return;
            }
            var layers = runtimeAnimatorController.layers;
            current = new int[layers.Count];
            entered = new bool[layers.Count];
            instances = new List<StateMachineBehaviour>[layers.Count][];
            for (int l = 0; l < layers.Count; l++)
            {
                instances[l] = new List<StateMachineBehaviour>[layers[l].Count];
                for (int s = 0; s < layers[l].Count; s++)
                {
                    instances[l][s] = new List<StateMachineBehaviour>();
                    foreach (Type t in layers[l][s].behaviours)
                    {
                        instances[l][s].Add((StateMachineBehaviour)Activator.CreateInstance(t));
                    }
                }
            }
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (Animator animator in Engine.Live<Animator>())
            {
                if (animator.enabled && animator.runtimeAnimatorController != null)
                {
                    animator.Step(deltaTime);
                }
            }
        }

        // On each layer the first transition whose parameter is set fires (Any State first), consuming it; then the
        // current state updates. Then the root motion of layer 0 goes to OnAnimatorMove.
        void Step(float deltaTime)
        {
            Prepare();
            var layers = runtimeAnimatorController.layers;
            for (int l = 0; l < layers.Count && enabled; l++)
            {
                if (layers[l].Count == 0)
                {
                    continue;
                }
                if (!entered[l])
                {
                    entered[l] = true;
                    Call(l, current[l], (b, info) => b.OnStateEnter(this, info, l));
                }
                int next = -1;
                if (pendingLayer == l)
                {
                    next = pendingState;
                    pendingLayer = -1;
                }
                else
                {
                    AnimatorController.TransitionData fired = FindTransition(l, null) ?? FindTransition(l, layers[l][current[l]].name);
                    if (fired != null)
                    {
                        // Whatever parameter fired is consumed, so a bool that drives a transition
                        // is set back to false, unlike Unity, where only triggers are consumed;
                        // the switch is also instant, with no exit time or blend.
                        parameters[fired.parameter] = 0f;
                        next = layers[l].FindIndex(s => s.name == fired.to);
                    }
                }
                if (next >= 0)
                {
                    Call(l, current[l], (b, info) => b.OnStateExit(this, info, l));
                    current[l] = next;
                    Call(l, current[l], (b, info) => b.OnStateEnter(this, info, l));
                }
                Call(l, current[l], (b, info) => b.OnStateUpdate(this, info, l));
            }
            if (!enabled || layers.Count == 0 || layers[0].Count == 0)
            {
                return;
            }
            var state = layers[0][current[0]];
            float speed = state.speed * (state.speedParameter == null ? 1f : GetFloat(state.speedParameter));
            // deltaPosition only reaches scripts through OnAnimatorMove: this stub never moves the
            // transform itself, unlike Unity, which applies root motion when applyRootMotion is on
            // and no script takes OnAnimatorMove.
            deltaPosition = transform.forward * speed * deltaTime;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is MonoBehaviour m && m.enabled && m.started)
                {
                    Engine.Send(m, Engine.FindMessage(m.GetType(), "OnAnimatorMove", 0));
                }
            }
        }

        AnimatorController.TransitionData FindTransition(int layer, string from)
        {
            return runtimeAnimatorController.transitions[layer].Find(t => t.from == from && GetFloat(t.parameter) != 0f);
        }

        void Call(int layer, int state, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            var info = new AnimatorStateInfo { stateName = runtimeAnimatorController.layers[layer][state].name };
            foreach (StateMachineBehaviour b in instances[layer][state].ToArray())
            {
                try
                {
                    call(b, info);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
