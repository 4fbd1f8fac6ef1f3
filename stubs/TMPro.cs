// A plain stand-in for TextMeshPro's UI components: a label's text and a dropdown's chosen value.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
