// Stand-in for Unity's UI package (UnityEngine.UI): Text holds text, Image holds color and sprite,
// Button holds interactable.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable { }
}
