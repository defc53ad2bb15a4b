/*
 * Stand-in for Unity's UI (UnityEngine.UI) and TextMesh Pro (TMPro): the components the scripts
 * use, holding their values and describing them on the player's screen.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        internal override string Show() => color.ToString();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
        internal override string Show() => "\"" + text + "\" " + color;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        internal override string Show() => "interactable=" + interactable;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        internal override string Show() => "isOn=" + isOn;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        internal override string Show() => "\"" + text + "\"";
    }

    /* Its text is cut to characterLimit when that is above 0, and shown by its first child's text. */
    public class TMP_InputField : MonoBehaviour
    {
        string value = "";
        public int characterLimit;

        public string text
        {
            get => value;
            set
            {
                this.value = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
                if (transform.childCount > 0) transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = this.value;
            }
        }
    }
}
