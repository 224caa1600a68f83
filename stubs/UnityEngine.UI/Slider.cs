// Stand-in for Unity: UnityEngine.UI.Slider. Its value stays within minValue..maxValue and a change
// raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float current;
        private float min;
        private float max = 1f;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                this.value = current;
            }
        }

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
                float clamped = Mathf.Clamp(value, min, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}
