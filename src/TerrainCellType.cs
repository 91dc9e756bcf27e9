/// <summary>
/// The type of a map cell, read from the scene data's cellTypes bytes; 0 is a plain walkable cell.
/// </summary>
public enum TerrainCellType : byte
{
    BARRIER = 1,
    MASK = 2,
}
