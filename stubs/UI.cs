// Stand-in for Unity's UI: Text, Image, Button, Slider and CanvasGroup hold what they show; nothing is
// drawn (the player host prints them).

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    /// <summary>A selectable carries an Image on its object, as Unity's default button does.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value;
    }
}
