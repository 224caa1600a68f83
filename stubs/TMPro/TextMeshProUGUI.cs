// Stand-in for TextMeshPro: TMPro.TextMeshProUGUI, a UI text on a canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
