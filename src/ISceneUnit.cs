/// <summary>
/// A unit's own say on steps between two cells (fromRow, fromCol, toRow, toCol): steps it records
/// as blocked or as walkable for the path finder's current search.
/// </summary>
public interface ISceneUnit
{
    bool IsBarrier(int fromRow, int fromCol, int toRow, int toCol);

    bool CanCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol);

    void RecordBarrier(int fromRow, int fromCol, int toRow, int toCol);

    void ClearRecordBarriers();

    void RecordWalkable(int fromRow, int fromCol, int toRow, int toCol);

    void ClearWalkables();
}
