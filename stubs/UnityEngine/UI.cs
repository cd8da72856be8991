// Part of the plain stand-in for the Unity engine: UI components. There is no display: they only
// keep their state.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable { }

    public class Dropdown : Selectable
    {
        public int value;
    }
}
