/*
 * Finds grid paths between cells of an IAStarMapData map. Find first moves a blocked goal back
 * along the straight line toward the start, then runs an eight-direction A* search in RealFind. It
 * then trims the tail of the path to honour a target range and drops waypoints that a straight
 * walk can skip. Search nodes come from a pool and stay in _nodesDict for one search only, until
 * ReturnNodes gives them back. Path points are pooled too and end up held by the caller's
 * AStarPathResult; SetMapData must be called before Find.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class AStarPathFinder
    {
        /// <summary>
        /// Step costs set in the constructor: 1 for a straight step and the square root of 2 (about
        /// 1.414) for a diagonal one.
        /// </summary>
        private readonly float HV_COST;
        private readonly float DIAGONAL_COST;

        private IAStarMapData _mapData;
        /// <summary>
        /// Paired offset tables: index k gives the neighbour offset (dx[k], dy[k]). The eight
        /// entries walk around the ring of cells touching the current one, and RealFind loops over
        /// all eight.
        /// </summary>
        public List<int> dx;
        public List<int> dy;
        /// <summary>
        /// Search nodes keyed by x and then y, so each cell has at most one node per search.
        /// GetOrCreateNode fills it and ReturnNodes empties it.
        /// </summary>
        private Dictionary<int, Dictionary<int, AStarPathNode>> _nodesDict;
        /// <summary>
        /// Scratch set of the path indices OptimizePath keeps; it is cleared at the end of each
        /// call so it can be reused.
        /// </summary>
        private HashSet<int> _optimizePointSet;

        public AStarPathFinder()
        {
            HV_COST = 1;
            DIAGONAL_COST = Mathf.Sqrt(2);

            List<int> _dx = new List<int>();
            _dx.Add(-1);
            _dx.Add(0);
            _dx.Add(1);
            _dx.Add(1);
            _dx.Add(1);
            _dx.Add(0);
            _dx.Add(-1);
            _dx.Add(-1);
            dx = _dx;

            List<int> _dy = new List<int>();
            _dy.Add(-1);
            _dy.Add(-1);
            _dy.Add(-1);
            _dy.Add(0);
            _dy.Add(1);
            _dy.Add(1);
            _dy.Add(1);
            _dy.Add(0);
            dy = _dy;

            _nodesDict = new Dictionary<int, Dictionary<int, AStarPathNode>>();
            _optimizePointSet = new HashSet<int>();
            
            // Sizes the shared pools used for search nodes and path points.
            Singleton<ObjectPool<AStarPathNode>>.Instance.SetCapacity(100);
            Singleton<ObjectPool<AStarPathPoint>>.Instance.SetCapacity(30);
        }

        public void SetMapData(IAStarMapData mapData)
        {
            _mapData = mapData;
        }

        /// <summary>
        /// Tests a straight walk by sampling the segment once per unit of length and rounding each
        /// sample to a cell; any blocked sample fails. From (0,0) to (3,4) the length is 5, so i
        /// runs 0 to 5 and weights 0, 0.2, ..., 1 visit cells from start to end inclusive. The
        /// local dx and dy hide the neighbour tables.
        /// </summary>
        private bool IsDirectWalkable(int startX, int startY, int endX, int endY)
        {
            int dx = endX - startX;
            int dy = endY - startY;
            float unit = 1f; //采样精度
            float lineLength = Mathf.Sqrt(dy * dy + dx * dx);
            for (float i = 0; i < lineLength + unit; i += unit)
            {
                float weight = i / lineLength;
                int sampleGridX = startX + Mathf.RoundToInt(dx * weight);
                int sampleGridY = startY + Mathf.RoundToInt(dy * weight);
                if (!_mapData.IsWalkable(sampleGridX, sampleGridY))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps only turning points. An anchor starts at the start cell, and when the line from
        /// the anchor to point i is blocked, point i-1 is kept and becomes the new anchor. For
        /// points A, B, C, D where start to C is blocked but start to B and B to D are clear, B and
        /// D are kept, and A and C go back to the pool.
        /// </summary>
        private void OptimizePath(int startX, int startY, AStarPathResult pathResult)
        {
            List<AStarPathPoint> points = pathResult.GetPoints();
            int count = points.Count;
            int lastPointX = startX;
            int lastPointY = startY;
            for (int i = 1; i < count; ++i)
            {
                bool directWalkable = IsDirectWalkable(lastPointX, lastPointY, points[i].gridX, points[i].gridY);
                if (!directWalkable)
                {
                    _optimizePointSet.Add(i - 1);
                    lastPointX = points[i - 1].gridX;
                    lastPointY = points[i - 1].gridY;
                }
            }
            //最后一个点一定是存在的
            _optimizePointSet.Add(count - 1);

            AStarPathPoint pathPoint;
            // Removal runs from the end so that earlier indices stay valid while items are
            // removed.
            for (int i = count - 1; i > -1; --i)
            {
                if (!_optimizePointSet.Contains(i))
                {
                    pathPoint = points[i];
                    points.RemoveAt(i);
                    Singleton<ObjectPool<AStarPathPoint>>.Instance.DisposeObject(pathPoint);
                }
            }

            _optimizePointSet.Clear();
        }

        /// <summary>
        /// Returns false when start equals end, when no walkable cell lies on the line from end
        /// back to start, or when the search fails. On success pathResult holds the steps after the
        /// start; targetRange is the number of trailing points to drop so the path stops short of
        /// the goal.
        /// </summary>
        public bool Find(int startX, int startY, int endX, int endY, AStarPathResult pathResult, int targetRange = 0)
        {
            if(startX == endX && startY == endY)
            {
                return false;
            }

            int newEndX = 0;
            int newEndY = 0;
            // If the goal cell is blocked, the nearest walkable cell on the line back toward the
            // start becomes the goal.
            bool getNearestWalkbale = GetNearestWalkbaleGridInLine(startX, startY, endX, endY, ref newEndX, ref newEndY);
            if (!getNearestWalkbale)
            {
                return false;
            }

            bool isOk = RealFind(startX, startY, newEndX, newEndY, pathResult);
            if (isOk)
            {
                //计算目标范围
                if(newEndX != endX || newEndY != endY)
                {
                    // The shifted goal already stands off from the real one, so that Chebyshev
                    // distance is taken out of the range. For example, goal (5,0) blocked with new
                    // goal (4,0) and targetRange 3 gives 3 - 1 = 2.
                    targetRange -= Mathf.Max(Mathf.Abs(newEndX - endX), Mathf.Abs(newEndY - endY));
                    if(targetRange < 0)
                    {
                        targetRange = 0;
                    }
                }

                GetPathInTargetRange(pathResult, targetRange);
                
               OptimizePath(startX, startY, pathResult);
            }

            return isOk;
        }

        /// <summary>
        /// Returns the single node for (x, y), taking a fresh pooled node the first time the cell
        /// is asked for in a search.
        /// </summary>
        private AStarPathNode GetOrCreateNode(int x, int y)
        {
            Dictionary<int, AStarPathNode> yDict;
            _nodesDict.TryGetValue(x, out yDict);
            if (yDict == null)
            {
                yDict = new Dictionary<int, AStarPathNode>();
                _nodesDict[x] = yDict;
            }

            AStarPathNode node;
            yDict.TryGetValue(y, out node);
            if (node == null)
            {
                node = Singleton<ObjectPool<AStarPathNode>>.Instance.GetObject();
                node.gridX = x;
                node.gridY = y;
                yDict[y] = node;
            }

            return node;
        }

        /// <summary>
        /// Best-first search over the eight neighbours, where each node's f is g plus twice the
        /// Euclidean distance to the goal. The loop stops when the goal node is taken off the open
        /// heap, or fails when the heap runs empty. closeTable serves only as a set of expanded
        /// nodes.
        /// </summary>
        private bool RealFind(int startX, int startY, int endX, int endY, AStarPathResult pathResult)
        {
            //计算路径
            UHeap<AStarPathNode> openTable = new UHeap<AStarPathNode>(CompareCost);
            Dictionary<AStarPathNode, int> closeTable = new Dictionary<AStarPathNode, int>();

            // The loop compares nodes by reference, which works because GetOrCreateNode returns
            // the same node for the same cell.
            AStarPathNode startNode = GetOrCreateNode(startX,startY);
            AStarPathNode endNode = GetOrCreateNode(endX, endY);
            AStarPathNode curNode = startNode;
            curNode.g = 0;
            while (curNode != endNode)
            {
                for (int index = 0; index < 8; index++)
                {
                    int nextX = curNode.gridX + dx[index];
                    int nextY = curNode.gridY + dy[index];

                    bool walkable = _mapData.IsWalkable(nextX, nextY);
                    if (!walkable)
                    {
                        continue;
                    }
                    //斜角时,同时检查水平,垂直方向的两个点是否可以通过
                    if (dx[index] != 0 && dy[index] != 0)
                    {
                        if (!_mapData.IsWalkable(nextX, curNode.gridY)
                            || !_mapData.IsWalkable(curNode.gridX, nextY))
                        {
                            continue;
                        }
                    }
                    AStarPathNode nextNode = GetOrCreateNode(nextX, nextY);
                    float nextG = 0;
                    //斜角移动消耗为1.4(根号2)
                    if(Mathf.Abs(dx[index]) == Mathf.Abs(dy[index]))
                    {
                        nextG = curNode.g + DIAGONAL_COST;
                    }
                    else
                    {
                        nextG = curNode.g + HV_COST;
                    }

                    int distX = nextX - endX;
                    int distY = nextY-endY;
                    // Doubling the distance term pulls the search toward the goal. For example, a
                    // straight step from g 2 to a cell 3 away from the goal gives g 3 and f 3 + 6
                    // = 9.
                    float nextF = nextG + Mathf.Sqrt(distX * distX + distY* distY) * 2;
                    // A node already open or already expanded only takes the new parent and costs
                    // when the new f is lower.
                    if (openTable.contains(nextNode) || closeTable.ContainsKey(nextNode))
                    {
                        if (nextNode.f > nextF)
                        {
                            nextNode.g = nextG;
                            nextNode.f = nextF;
                            nextNode.parent = curNode;
                        }
                    }
                    else
                    {
                        nextNode.g = nextG;
                        nextNode.f = nextF;
                        nextNode.parent = curNode;
                        openTable.push(nextNode);
                    }
                }

                // The current node is marked expanded only after all its neighbours are scored.
                closeTable[curNode] = 1;

                //如果表为空，路径找不到
                if (openTable.empty())
                {
                    CLogger.Log("Cannot find a path!(" + startX + "," + startY + ")-->(" + endX + "," + endY + ").", null);
                    // Nodes go back to the pool on failure as well as on success.
                    ReturnNodes();
                    return false;
                }

                curNode = openTable.top();
                openTable.pop();
            }

            //填充返回结果
            while (curNode != startNode)
            {
                AStarPathPoint pathPoint = Singleton<ObjectPool<AStarPathPoint>>.Instance.GetObject();
                pathPoint.gridX = curNode.gridX;
                pathPoint.gridY = curNode.gridY;
                pathResult.Add(pathPoint);
                curNode = curNode.parent;
            }
            pathResult.Reverse();

            ReturnNodes();
            return true;
        }

        /// <summary>
        /// Disposes every node of this search into the pool and empties the map, so the next search
        /// starts with fresh nodes.
        /// </summary>
        private void ReturnNodes()
        {
            //回收nodes
            foreach (var item in _nodesDict)
            {
                var yDict = item.Value;
                foreach (var item2 in yDict)
                {
                    Singleton<ObjectPool<AStarPathNode>>.Instance.DisposeObject(item2.Value);
                }
            }

            _nodesDict.Clear();
        }

        /// <summary>
        /// Ordering given to the open heap: true when value1 has the lower f.
        /// </summary>
        private bool CompareCost(AStarPathNode value1, AStarPathNode value2)
        {
            return value1.f < value2.f;
        }

        /// <summary>
        /// Drops the last range points: 6 points with range 2 leave 4. If there are no more points
        /// than range, the list is emptied, and range 0 leaves the path unchanged.
        /// </summary>
        private void GetPathInTargetRange(AStarPathResult pathResult, int range)
        {
            List<AStarPathPoint> points = pathResult.GetPoints();
            int count = points.Count;
            if(count > range)
            {
                for(int i=range;i>0;--i)
                {
                    points.RemoveAt(points.Count - 1);
                }

            }
            else
            {
                //无法到达目标范围
                points.Clear();
            }
        }

        /// <summary>
        /// Returns the goal itself when it is walkable. Otherwise it samples the line from end
        /// toward start one unit at a time, starting one unit away, and returns the first walkable
        /// cell. For end (5,0) and start (0,0) the length is 5, and weight 0.2 gives (4,0); the
        /// last sample reaches the start cell.
        /// </summary>
        private bool GetNearestWalkbaleGridInLine(int startX, int startY, int endX, int endY, ref int newEndX, ref int newEndY)
        {
            if(_mapData.IsWalkable(endX, endY))
            {
                newEndX = endX;
                newEndY = endY;
                return true;
            }

            int dx = startX - endX;
            int dy = startY - endY;
            float unit = 1f; //采样精度
            float lineLength = Mathf.Sqrt(dy * dy + dx * dx);
            for (float i = 1; i < lineLength + unit; i += unit)
            {
                float weight = i / lineLength;
                int sampleGridX = endX + Mathf.RoundToInt(dx * weight);
                int sampleGridY = endY + Mathf.RoundToInt(dy * weight);
                if (_mapData.IsWalkable(sampleGridX, sampleGridY))
                {
                    newEndX = sampleGridX;
                    newEndY = sampleGridY;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches square rings of growing size around the cell, up to maxSearchCycle rings, and
        /// returns the first walkable cell found. On ring c the two edge columns at x-c and x+c
        /// check every y from y-c to y+c, while the middle columns use step 2c and check only y-c
        /// and y+c. Ring 1 around (0,0) therefore checks all 8 neighbours.
        /// </summary>
        private bool GetNearestWalkableGrid(int gridX, int gridY, ref int newX, ref int newY, int maxSearchCycle = 5)
        {
            //检查目标格子
            if (_mapData.IsWalkable(gridX, gridY))
            {
                newX = gridX;
                newY = gridY;
                return true;
            }

            //搜索指定循环次数内的所有网格(回字形搜索，由近及远)
            for (int cycle = 1; cycle <= maxSearchCycle; cycle++)
            {
                for (int curX = gridX - cycle; curX <= gridX + cycle; curX++)
                {
                    int step;
                    if (curX == gridX - cycle || curX == gridX + cycle)
                    {
                        step = 1;
                    }
                    else
                    {
                        step = 2 * cycle;
                    }

                    for (int curY = gridY - cycle; curY <= gridY + cycle; curY += step)
                    {
                        if (_mapData.IsWalkable(curX, curY))
                        {
                            newX = curX;
                            newY = curY;
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
