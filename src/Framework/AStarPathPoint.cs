/*
 * Pooled grid cell of a finished path, handed out by AStarPathFinder and given back to the pool by
 * AStarPathResult.Clear.
 */
namespace Framework
{
    public class AStarPathPoint : IPoolableObject
    {
        public int gridX;
        public int gridY;

        public AStarPathPoint()
        {

        }

        public void Reset()
        {
            gridX = 0;
            gridY = 0;
        }
    }
}
