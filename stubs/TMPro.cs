// Stand-in for TextMeshPro (TMPro; not TextMeshPro itself): text components that keep their text,
// rich-text tags as written, size and colour.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
        public float fontSize = 36f;

        public void SetText(string sourceText) { text = sourceText; }

        protected internal override string describe()
        {
            return "\"" + text.Replace("\n", "\\n") + "\"" + colorText(color);
        }
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }
}
