/*
 * Pooled search node for AStarPathFinder holding its cell, cost so far g, estimated total f, and
 * the parent link used to rebuild the path.
 */
namespace Framework
{
    public class AStarPathNode : IPoolableObject
    {
        public int gridX;
        public int gridY;
        public float g;
        public float f;
        public AStarPathNode parent;

        public AStarPathNode()
        {
            
        }

        public void Reset()
        {
            gridX = 0;
            gridY = 0;
            g = 0;
            f = 0;
            parent = null;
        }
    }
}
