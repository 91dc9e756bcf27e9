using UnityEngine;

/// <summary>
/// Base of the UI containers that take drag events (UITableview); the subclasses declare the
/// handlers they need.
/// </summary>
public class UIDragContainerForLua : MonoBehaviour
{
}
