// Stand-in for Unity: UnityEngine.Animator. In place of a controller asset, the start tells it how
// long each state lasts (1 s when not told) and which parameter enters which state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();
        private string state = "";
        private double enteredAt;

        /// <summary>
        /// Stand-in only: the state the animator is in.
        /// </summary>
        public string stateName => state;

        /// <summary>
        /// Stand-in only: how long a state's clip lasts.
        /// </summary>
        public void SetStateLength(string stateName, float seconds)
        {
            lengths[stateName] = seconds;
        }

        /// <summary>
        /// Stand-in only: setting this bool true (or this trigger) enters that state.
        /// </summary>
        public void AddEntry(string parameter, string stateName)
        {
            entries[parameter] = stateName;
        }

        public void Play(string stateName)
        {
            state = stateName;
            enteredAt = Time.now;
        }

        public void SetBool(string name, bool value)
        {
            if (value)
            {
                Enter(name);
            }
        }

        public void SetTrigger(string name)
        {
            Enter(name);
        }

        public void SetInteger(string name, int value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = lengths.TryGetValue(state, out float told) ? told : 1f;
            return new AnimatorStateInfo(state, length, (float)((Time.now - enteredAt) / length));
        }

        private void Enter(string parameter)
        {
            if (entries.TryGetValue(parameter, out string entered) && entered != state)
            {
                Play(entered);
            }
        }
    }
}
