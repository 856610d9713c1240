// Stand-in for the Unity engine: the UI components that the scripts read and write. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }

    public class Slider : Selectable
    {
        public float value;
    }
}
