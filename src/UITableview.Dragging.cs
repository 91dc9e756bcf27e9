/*
 * Drag handlers: when a drag begins, they stop any running content spring, reset stop detection
 * and arm the after-drag alignment. LateUpdate skips its stop checks until OnEndDrag clears the
 * dragging flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class UITableview : UIDragContainerForLua,
IBeginDragHandler,
IEndDragHandler
{

    /// <summary>
    /// 用self而不用OnDrag是因为OnDrag执行在前，必须要不执行，动画结束时强制刷新content位置，才能不与_movement冲突
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        DisableSpringPosition();

        _movement = false;
        _movementStop = false;

        _isDragging = true;
        _checkAlignedOnStopMoving = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDragging = false;
    }

}
