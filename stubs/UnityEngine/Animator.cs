// Stand-in for Unity: UnityEngine.Animator. In place of a controller asset, the start tells it which
// parameter enters which state; every state lasts 1 s.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();
        private string state = "";
        private double enteredAt;

        /// <summary>
        /// Stand-in only: the state the animator is in.
        /// </summary>
        public string stateName => state;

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
            return new AnimatorStateInfo(state, 1f, (float)(Time.now - enteredAt));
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
