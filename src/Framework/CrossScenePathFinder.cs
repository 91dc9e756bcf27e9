/*
 * Finds a chain of teleports from one scene to another with a breadth-first search, so the result
 * uses the fewest teleports. SetConnection builds a one-way graph in which each teleport leads
 * from its in-scene to its out-scene. Find queues scenes, links each newly reached scene to the
 * scene and teleport that reached it, and then walks those links back from the goal. Nodes come
 * from a pool and go back to it at the end of every Find.
 */
using System.Collections.Generic;

namespace Framework
{
    public class CrossScenePathFinder
    {
        /// <summary>
        /// Maps a teleport id to [inSceneId, outSceneId]; Find reads index 1 as the scene reached.
        /// </summary>
        private Dictionary<int, List<int>> _teleportScenes = new Dictionary<int, List<int>>();
        /// <summary>
        /// Maps a scene id to the teleports that leave it.
        /// </summary>
        private Dictionary<int, List<int>> _sceneTeleports = new Dictionary<int, List<int>>();

        private Queue<CrossScenePathNode> _openTable = new Queue<CrossScenePathNode>();
        private Dictionary<int, CrossScenePathNode> _nodesDict = new Dictionary<int, CrossScenePathNode>();

        public CrossScenePathFinder()
        {
            Singleton<ObjectPool<CrossScenePathNode>>.Instance.SetCapacity(10);
        }

        /// <summary>
        /// Calling again with the same teleport id replaces its scene pair but adds the id to the
        /// in-scene's list a second time.
        /// </summary>
        public void SetConnection(int teleportId, int inSceneId, int outSceneId)
        {
            List<int> scenes = new List<int>();
            scenes.Add(inSceneId);
            scenes.Add(outSceneId);
            _teleportScenes[teleportId] = scenes;
            
            List<int> teleports;
            _sceneTeleports.TryGetValue(inSceneId, out teleports);
            if(teleports == null)
            {
                teleports = new List<int>();
                _sceneTeleports[inSceneId] = teleports;
            }
            teleports.Add(teleportId);
        }

        /// <summary>
        /// Appends to pathResult without clearing it. Teleports are added from the goal back toward
        /// the source, so the list comes out in reverse travel order: with T1 from A to B and T2
        /// from B to C, Find(A, C) gives [T2, T1].
        /// </summary>
        public bool Find(int srcId, int destId, CrossScenePathResult pathResult)
        {
            List<int> teleportList = pathResult.GetTeleports();

            CrossScenePathNode srcNode = Singleton<ObjectPool<CrossScenePathNode>>.Instance.GetObject();
            srcNode.sceneId = srcId;
            _nodesDict[srcNode.sceneId] = srcNode;

            CrossScenePathNode destNode = Singleton<ObjectPool<CrossScenePathNode>>.Instance.GetObject();
            destNode.sceneId = destId;
            // The goal node is created up front, so the search step that reaches that scene picks
            // up this same node and sets its parent.
            _nodesDict[destNode.sceneId] = destNode;

            _openTable.Enqueue(srcNode);
            srcNode.visitFlag = CrossScenePathNode.NodeFlag.Open;
            CrossScenePathNode closeNode;
            bool isOk = false;

            while(true)
            {
                if (_openTable.Count < 1)
                {
                    isOk = false;
                    break;
                }

                closeNode = _openTable.Dequeue();
                closeNode.visitFlag = CrossScenePathNode.NodeFlag.Closed;
                if (closeNode.sceneId == destNode.sceneId)
                {
                    isOk = true;
                    break;
                }

                List<int> teleports;
                _sceneTeleports.TryGetValue(closeNode.sceneId, out teleports);
                if (teleports != null)
                {
                    for (int i = 0, count = teleports.Count; i < count; ++i)
                    {
                        int tpId = teleports[i];
                        List<int> scenes = _teleportScenes[tpId];
                        int sceneId = scenes[1];
                        CrossScenePathNode node;
                        _nodesDict.TryGetValue(sceneId, out node);
                        if (node == null)
                        {
                            node = Singleton<ObjectPool<CrossScenePathNode>>.Instance.GetObject();
                            _nodesDict[sceneId] = node;
                            node.sceneId = sceneId;
                        }

                        // Only unvisited scenes are queued, so each scene keeps the first, fewest-
                        // teleport route that reached it, and cycles between scenes end.
                        if (node.visitFlag == CrossScenePathNode.NodeFlag.Unvisited)
                        {
                            node.visitFlag = CrossScenePathNode.NodeFlag.Open;
                            node.parent = closeNode;
                            node.parentTeleportId = tpId;
                            _openTable.Enqueue(node);
                        }
                    }
                }
            }

            if (isOk)
            {
                CrossScenePathNode nodePtr = destNode;
                // Stops at the source scene, whose parent teleport is never set.
                while(nodePtr != null && nodePtr.sceneId != srcId)
                {
                    teleportList.Add(nodePtr.parentTeleportId);
                    nodePtr = nodePtr.parent;
                }
            }

            // The queue and node map are emptied and every node is returned to the pool, on
            // success and failure alike.
            _openTable.Clear();
            foreach(var node in _nodesDict.Values)
            {
                Singleton<ObjectPool<CrossScenePathNode>>.Instance.DisposeObject(node);
            }
            _nodesDict.Clear();

            return isOk;
        }
    }
}
