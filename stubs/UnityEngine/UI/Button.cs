// Stand-in for the Unity engine's UnityEngine.UI.Button: a control whose onClick runs its listeners when
// it is clicked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}
