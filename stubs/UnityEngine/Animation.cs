// Stand-in for Unity's legacy Animation component (UnityEngine): clips by name, one playing at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private List<AnimationState> states = new List<AnimationState>();

        /// <summary>Host side: adds a clip under that name (kept in insertion order).</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(clip, newName));
        }

        /// <summary>The state of the clip of that name, or null.</summary>
        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        /// <summary>Plays the first clip.</summary>
        public bool Play()
        {
            return states.Count > 0 && Play(states[0].name);
        }

        /// <summary>A clip already playing goes on; otherwise the others stop and rewind and this one starts from 0.</summary>
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
                return false;
            if (state.enabled)
                return true;
            foreach (AnimationState s in states)
            {
                s.enabled = false;
                s.normalizedTime = 0f;
            }
            state.enabled = true;
            return true;
        }

        public void CrossFade(string name) { Play(name); }

        public void Stop()
        {
            foreach (AnimationState s in states)
            {
                s.enabled = false;
                s.normalizedTime = 0f;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states)
            {
                if (s.enabled)
                {
                    s.normalizedTime += deltaTime * s.speed / (s.clip.length > 0f ? s.clip.length : 1f);
                    // A clip played once stops and rewinds at its end.
                    if (s.normalizedTime >= 1f)
                    {
                        s.enabled = false;
                        s.normalizedTime = 0f;
                    }
                }
            }
        }

        internal override void CopyFrom(Component original, Cloner cloner)
        {
            Animation a = (Animation)original;
            enabled = a.enabled;
            states = new List<AnimationState>();
            foreach (AnimationState s in a.states)
                states.Add(new AnimationState(s.clip, s.name) { speed = s.speed, normalizedTime = s.normalizedTime, enabled = s.enabled });
        }
    }
}
