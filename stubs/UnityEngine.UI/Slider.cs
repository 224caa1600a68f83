// Stand-in for Unity: UnityEngine.UI.Slider. Its value stays within 0..maxValue and a change raises
// onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float current;
        private float max = 1f;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get { return current; }
            set
            {
                // The lower bound is fixed at 0, whereas Unity's Slider clamps to its settable
                // minValue.
                float clamped = Mathf.Clamp(value, 0f, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}
