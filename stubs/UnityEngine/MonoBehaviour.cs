// Stand-in for Unity: UnityEngine.MonoBehaviour. Its messages (Awake, Start, Update...) are found by
// name by the Engine; coroutines run in the Engine's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(c => c.owner == this && c.root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => c.owner == this);
        }
    }
}
