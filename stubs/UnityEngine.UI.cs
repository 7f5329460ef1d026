// Stand-in for Unity UI (namespace UnityEngine.UI): the text, button and image components that the
// scripts read and set. Nothing is drawn; the host in example/ prints what they hold.
namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
    public class Image : Component { public Sprite sprite; }
}
