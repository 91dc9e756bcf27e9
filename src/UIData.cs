using UnityEngine;

/// <summary>
/// Base of the components that hold one item's view (UITableviewCell).
/// </summary>
public class UIData : MonoBehaviour
{
}
