/// <summary>
/// The grid AStar searches: its width is the row count and its height the column count.
/// </summary>
public interface IBarrierMap
{
    uint GetBarrierWidth();

    uint GetBarrierHeight();

    bool IsBarrier(int row, int col);

    bool CanCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol);
}
