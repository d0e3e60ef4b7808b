// Stand-in for UnityEngine.UI: the widgets keep what is set on them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// No onClick here, unlike UnityEngine.UI's Button.
    /// </summary>
    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}
