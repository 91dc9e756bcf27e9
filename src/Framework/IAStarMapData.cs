namespace Framework
{
    /// <summary>
    /// The grid AStarPathFinder searches.
    /// </summary>
    public interface IAStarMapData
    {
        bool IsWalkable(int gridX, int gridY);
    }
}
