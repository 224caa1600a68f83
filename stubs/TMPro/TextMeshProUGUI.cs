// Stand-in for Unity's TextMeshPro package: TMPro.TextMeshProUGUI, a UI text on a canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
