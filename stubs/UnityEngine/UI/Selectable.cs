// Stand-in for the Unity engine's UnityEngine.UI.Selectable: the base of the UI controls the user can
// operate, with its interactable flag and the Graphic that shows its state (stored only).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public Graphic targetGraphic { get; set; }
    }
}
