// Stand-in for the Unity engine's UnityEngine.UI.Selectable: the base of the UI controls the user works
// (button, input field, slider, toggle). Nothing is drawn; whether the control takes input is stored.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
