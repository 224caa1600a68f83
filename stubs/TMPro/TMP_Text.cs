// Stand-in for Unity's TextMeshPro package: TMPro.TMP_Text, a UI text.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
