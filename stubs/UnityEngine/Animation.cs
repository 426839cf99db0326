// Stand-in for UnityEngine (Unity engine): Animator (keeps the parameters and triggers set on it; nothing is drawn, but the
// states registered on it play their clip's events on the player's clock), AnimationEvent, StateMachineBehaviour,
// AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class Animator : Behaviour
    {
        // trigger null: the entry state, entered when the animator becomes active
        [Serializable]
        internal class State
        {
            [SerializeField] internal string m_Trigger;
            [SerializeField] internal float m_Length;
            [SerializeField] internal AnimationEvent[] m_Events;
        }

        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        static readonly List<Animator> all = new List<Animator>();
        readonly Dictionary<string, (AnimatorControllerParameterType type, object value)> values =
            new Dictionary<string, (AnimatorControllerParameterType, object)>();
        int stateHash;
        State playing;
        float playTime;
        int nextEvent;
        bool wasActive;

        [SerializeField] float m_Speed = 1f;
        [SerializeField] List<State> m_States = new List<State>();

        public Animator() { all.Add(this); }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        // the CRC-32 of the name's UTF-8 bytes
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            int hash = (int)~crc;
            lock (hashNames) hashNames[hash] = name;
            return hash;
        }

        static string NameOf(int id)
        {
            lock (hashNames) return hashNames.TryGetValue(id, out var n) ? n : id.ToString();
        }

        /// <summary>
        /// Only parameters set since the last Rebind are listed here, whereas Unity lists every
        /// parameter of the controller.
        /// </summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (var pair in values) list.Add(new AnimatorControllerParameter { name = pair.Key, type = pair.Value.type });
                return list.ToArray();
            }
        }

        public void SetTrigger(string name)
        {
            values[name] = (AnimatorControllerParameterType.Trigger, true);
            if (Runs && m_States.Exists(x => x.m_Trigger == name))
            {
                wasActive = true;
                Enter(name);
            }
        }

        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { values[name] = (AnimatorControllerParameterType.Trigger, false); }
        public void SetBool(string name, bool value) { values[name] = (AnimatorControllerParameterType.Bool, value); }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        /// <summary>
        /// Only the hash is kept here: layer and normalizedTime are ignored and no registered state
        /// is entered, while Unity switches the animator to the named state.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { stateHash = stateNameHash; }
        /// <summary>
        /// Rebind only forgets the parameter values here; Unity also puts the animator back in its
        /// default state.
        /// </summary>
        public void Rebind() { values.Clear(); }
        /// <summary>
        /// The layer is ignored and normalizedTime is fixed at 1 with length 0, whereas Unity
        /// reports the progress of the state actually playing.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { fullPathHash = stateHash, shortNameHash = stateHash, normalizedTime = 1f }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }

        bool Runs { get { return isActiveAndEnabled && go.IsLive; } }

        internal void AddState(string trigger, float length, AnimationEvent[] events)
        {
            var sorted = (AnimationEvent[])events.Clone();
            Array.Sort(sorted, (a, b) => a.time.CompareTo(b.time));
            m_States.Add(new State { m_Trigger = trigger, m_Length = length, m_Events = sorted });
        }

        void Enter(string trigger)
        {
            playing = m_States.Find(x => x.m_Trigger == trigger);
            playTime = 0f;
            nextEvent = 0;
        }

        // after Update, before LateUpdate
        internal static void UpdateAll()
        {
            all.RemoveAll(x => x.destroyed);
            foreach (var animator in all.ToArray())
                if (animator.m_States.Count > 0) animator.Advance();
        }

        void Advance()
        {
            if (!Runs)
            {
                wasActive = false;
                playing = null;
                return;
            }
            if (!wasActive)
            {
                wasActive = true;
                Enter(null);
            }
            var state = playing;
            if (state == null) return;
            playTime = Math.Min(playTime + Time.deltaTime * m_Speed, state.m_Length);
            while (playing == state && Runs && nextEvent < state.m_Events.Length && state.m_Events[nextEvent].time <= playTime)
                Fire(state.m_Events[nextEvent++]);
        }

        // no such method: an error, as Unity logs it
        void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (var component in go.components.ToArray())
            {
                if (!(component is MonoBehaviour mb) || mb.destroyed) continue;
                var method = Messages.Find(mb.GetType(), e.functionName, 1);
                if (method != null)
                {
                    var type = method.GetParameters()[0].ParameterType;
                    Messages.Send(mb, e.functionName, type == typeof(int) ? e.intParameter : type == typeof(float) ? e.floatParameter : type == typeof(string) ? e.stringParameter : (object)e);
                    received = true;
                }
                else if (Messages.Find(mb.GetType(), e.functionName, 0) != null)
                {
                    Messages.Send(mb, e.functionName);
                    received = true;
                }
            }
            if (!received) Debug.LogError("'" + go.name + "' AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
        }
    }

    /// <summary>
    /// Empty here: Unity's StateMachineBehaviour has virtual callbacks such as OnStateEnter, which
    /// nothing in this stub ever calls.
    /// </summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    // cubic Hermite between the keys, flat before the first and after the last
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; }

        public float Evaluate(float time)
        {
            var k = m_Keys;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time) i++;
            var a = k[i];
            var b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
