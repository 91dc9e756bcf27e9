using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object a SceneObjectController keeps in its quadtree: shown when the detector reaches its
/// bounds and hidden when it leaves them.
/// </summary>
public interface ISceneObject
{
    Rect Bounds { get; }

    bool IsVisible { get; }

    bool IsDestroyed { get; set; }

    bool OnVisible(Transform parent);

    void OnInVisible();

    void SetController(SceneObjectController controller);

    QuadTreeNode GetTreeNode();

    void SetTreeNode(QuadTreeNode node);

    LinkedListNode<ISceneObject> GetLinkedListNode();

    void SetLinkedListNode(LinkedListNode<ISceneObject> node);
}
