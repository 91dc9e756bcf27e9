/*
 * Reports whether Start has run and the count, size and cell delegates are all set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class UITableview
{
    private bool IsValid()
    {
        return isReady && numberCellsInTableview != null &&
        tableCellSizeForIndex != null && tableCellAtIndex != null;
    }
}
