namespace Framework
{
    /// <summary>
    /// Pooled scene node; parentTeleportId is the teleport used to come in from parent.
    /// </summary>
    public class CrossScenePathNode : IPoolableObject
    {
        public enum NodeFlag
        {
            /// <summary>
            /// Unvisited until the finder queues the node (Open); Closed once it is dequeued.
            /// </summary>
            Unvisited=0,
            Open=1,
            Closed=2
        }

        public CrossScenePathNode parent;
        public int parentTeleportId;
        public int sceneId;
        public NodeFlag visitFlag;

        public CrossScenePathNode()
        {
            
        }

        public void Reset()
        {
            parent = null;
            parentTeleportId = 0;
            sceneId = 0;
            visitFlag = NodeFlag.Unvisited;
        }
    }
}
