// Stand-in for the Unity engine's UnityEngine.UI.Graphic, the base of the UI's visible elements;
// nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
    }
}
