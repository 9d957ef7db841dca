// A plain stand-in for Unity's UI and TextMeshPro, not those packages: nothing is drawn, the values
// are held for the host to show.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
        public bool enableVertexGradient;
    }
}
