// Stand-in for the Unity engine's UnityEngine.UI.Mask: clips its children to its Graphic (nothing is drawn;
// the settings are stored).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }
}
