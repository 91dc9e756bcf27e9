/*
 * Finds a path on a grid using A*, moving only up, down, left or right. FindPath puts the start
 * into an open list and a visited grid. The open list is a MinHeap of pooled AStarNode objects,
 * ordered by fx. The loop then takes the lowest-fx node and marks it visited. If that node is the
 * target, the path is rebuilt from the prevAStarNode links. Otherwise ExpandChildNode and
 * AddToOpenTable push its walkable neighbours. Each step costs 1, and fx adds the straight-line
 * distance to the target to the accumulated gx. Every FindPath call starts with Clear, so the open
 * list and visited grid are reused from one search to the next.
 */
using System;
using System.Collections.Generic;
using Framework;

/// <summary>
/// Search node for one grid cell. gx is the cost from the start, fx is gx plus the estimate to the
/// target, and prevAStarNode links back toward the start so the path can be rebuilt.
/// </summary>
public class AStarNode : IComparable, IPoolableObject
{
    public float fx;
    public float gx;
    public AStarNode prevAStarNode;

    public int row;
    public int col;

    public AStarNode()
    {
        
    }

    /// <summary>
    /// Two nodes are equal when they name the same cell, whatever their costs. MinHeap.GetData and
    /// KeyDecreased rely on this to find the open entry for a cell.
    /// </summary>
    public override bool Equals(object obj)
    {
        AStarNode other = obj as AStarNode;
        if (other == null)
            return false;
        return row == other.row && col == other.col;
    }

    /// <summary>
    /// Orders by fx only, so the heap pops the node with the smallest estimated total cost. Ties
    /// return 0 and are kept in no particular order.
    /// </summary>
    public int CompareTo(object obj)
    {
        AStarNode other = (AStarNode) obj;
        if (fx > other.fx)
        {
            return 1;
        }
        else if (fx < other.fx)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Clears every field so that a node taken again from the pool has no costs or parent link left
    /// over from an earlier search.
    /// </summary>
    public void Reset()
    {
        row = 0;
        col = 0;
        prevAStarNode = null;
        fx = 0.0f;
        gx = 0.0f;
    }
}


/// <summary>
/// Binary min-heap stored in a List. The methods work with one-based positions: the root is at 1
/// and the children of p are at 2p and 2p+1. One is subtracted on every list access.
/// </summary>
public class MinHeap<T> where T : IComparable
{
    private List<T> _container;

    public MinHeap()
    {
        _container = new List<T>();
    }

    public void Clear()
    {
        _container.Clear();
    }

    /// <summary>
    /// Linear scan using Equals. For AStarNode it returns the open entry for the same cell, or null
    /// when there is none.
    /// </summary>
    public T GetData(T data)
    {
        return _container.Find((T traverseData) => data.Equals(traverseData));
    }

    public List<T> Data
    {
        get
        {
            return _container;
        }
    }

    public void SetCapacity(int capacity)
    {
        _container.Capacity = capacity;
    }

    public void Add(T data)
    {
        _container.Add(data);
        // The new item sits at one-based position Count, and ShiftUp moves it toward the root.
        // Example: with three items already stored, the fourth starts at position 4 and is
        // compared with position 2 (list index 4/2-1 = 1).
        ShiftUp(_container.Count, data);
    }

    public int Size()
    {
        return _container.Count;
    }

    /// <summary>
    /// Moves an item already in the heap whose key has dropped up to its new place.
    /// </summary>
    public void KeyDecreased(T data)
    {
        // data must already be in the heap. IndexOf finds it through Equals, and the +1 turns the
        // zero-based list index into ShiftUp's one-based position.
        ShiftUp(_container.IndexOf(data) + 1, data);
    }

    private void ShiftUp(int index, T data)
    {
        while (index > 1)
        {
            // Zero-based list index of the parent of the one-based position index.
            int parentIndex = index/2 - 1;
            // Stops only when the parent is strictly smaller, so an item whose key equals its
            // parent's moves above it.
            if (_container[parentIndex].CompareTo(data) < 0)
            {
                break;            
            }
            else
            {
                // Slides the parent down into the hole instead of swapping. data is written only
                // once, at the final hole after the loop.
                _container[index - 1] = _container[parentIndex];
                index = parentIndex + 1;
            }
        }

        _container[index - 1] = data;
    }

    public T Pop()
    {
        if (Size() <= 0)
        {
            throw new System.InvalidOperationException("minheap's size is zero.");
        }
        // The root is the smallest item. The last item is then sifted down from the root and its
        // old slot removed, so the list shrinks by exactly one.
        T retData = _container[0];
        ShiftDown(1, _container[_container.Count - 1]);

        _container.RemoveAt(_container.Count - 1);
        return retData;
    }

    private void ShiftDown(int index, T data)
    {
        while (index < _container.Count)
        {
            int childIndex = 2 * index ;
            int rightChildIndex = childIndex + 1;
            // Position index has no children once 2*index goes past the item count, which still
            // includes the item being sifted.
            if (childIndex > _container.Count)
            {
                break;
            }


            if (rightChildIndex <= _container.Count)
            {
                // Picks the smaller of the two children. On a tie the left child is kept.
                if (_container[childIndex - 1].CompareTo(_container[rightChildIndex - 1]) > 0)
                {
                    childIndex = rightChildIndex;
                }
            }

      
            // Stops when data is strictly smaller than the smaller child. On equality the child
            // moves up and the search goes on lower.
            if (data.CompareTo(_container[childIndex - 1]) < 0)
            {
                break;
            }
            else
            {
                _container[index - 1] = _container[childIndex - 1];
            }

            index = childIndex;
        }

        _container[index - 1] = data;
    }
}

public class AStar
{
    protected MinHeap<AStarNode> _openTable;
    protected IBarrierMap _barrierMap;
    protected bool[,] _visitArray;
    protected uint _barrierMapWidth;
    protected uint _barrierMapHeight;
    protected int _targetRow;
    protected int _targetCol;

    protected ISceneUnit _unit;

    public static float BevelEdgeAddGx = (float) Math.Sqrt(2); 


    /// <summary>
    /// Sizes the visited grid once, from the barrier map. Indexes are [row, col], so rows run over
    /// the map width and columns over its height, matching the bounds checks in ExpandChildNode.
    /// </summary>
    public AStar(IBarrierMap barrierMap)
    {
        _barrierMap = barrierMap;
        _openTable = new MinHeap<AStarNode>();
        _barrierMapWidth = _barrierMap.GetBarrierWidth();
        _barrierMapHeight = _barrierMap.GetBarrierHeight();
        _visitArray = new bool[_barrierMapWidth, _barrierMapHeight];
    }

    public void Clear()
    {
        // Returns the nodes still waiting in the open list to the shared pool before emptying it,
        // then marks every cell unvisited.
        ObjectPool<AStarNode> pool = Singleton<ObjectPool<AStarNode>>.Instance;
        if (_openTable.Data != null)
        {
            foreach (AStarNode t in _openTable.Data)
            {
                pool.DisposeObject(t);
            }
        }
        _openTable.Clear();
        
        Array.Clear(_visitArray, 0, (int)(_barrierMapWidth * _barrierMapHeight));
    }

    public AStarPathResult FindPath(int startRow, int startCol, int tarRow, int tarCol)
    {
        Clear();
        _targetRow = tarRow;
        _targetCol = tarCol;

        ObjectPool<AStarPathPoint> pointPool = Singleton<ObjectPool<AStarPathPoint>>.Instance;

        AStarPathResult result = new AStarPathResult();

        AStarNode startNode =Singleton<ObjectPool<AStarNode>>.Instance.GetObject();
        startNode.row = startRow;
        startNode.col = startCol;
        // The start is marked visited before it is pushed, so no neighbour can add it to the open
        // list again.
        _visitArray[startRow, startCol] = true;
        _openTable.Add(startNode);
        AStarNode expandNode = null;

        // Ends when the open list is empty. The result then has no points, which is how an
        // unreachable target is reported.
        while ((expandNode = PopExpandNode()) != null)
        {
            // A cell is closed once it is popped. A cell is in the open list at most once, because
            // AddToOpenTable updates an existing entry instead of adding a second one.
            _visitArray[expandNode.row, expandNode.col] = true;

            if (expandNode.row == tarRow && expandNode.col == tarCol)
            {
                var points = result.GetPoints();
                var tmpNode = expandNode;
                while (tmpNode != null)
                {
                    AStarPathPoint point =
                        pointPool.GetObject();
                    point.gridX = tmpNode.row;
                    point.gridY = tmpNode.col;
                    // Walks from the target back through prevAStarNode and inserts each point at
                    // the front, so the points run from start to target. gridX holds the row and
                    // gridY the column.
                    points.Insert(0, point);
                    tmpNode = tmpNode.prevAStarNode;
                }

                Singleton<ObjectPool<AStarNode>>.Instance.DisposeObject(expandNode);
                return result;
            }

            ExpandChildNode(expandNode);
        }

        return result;
    }


    protected AStarNode PopExpandNode()
    {
        if (_openTable.Size() == 0)
        {
            return null;
        }
        return _openTable.Pop();
    }

    private void AddToOpenTable(AStarNode childNode, AStarNode parentNode, float addgx)
    {
        // Cells already closed, or marked as barriers by ExpandChildNode, are never reopened.
        if (_visitArray[childNode.row, childNode.col])
            return;

        childNode.prevAStarNode = parentNode;
        // The heuristic is the Euclidean distance to the target. Example: child (2,3), target
        // (5,7), parent gx 2 gives x = -3, y = -4, distance 5, gx 3 and fx 8.
        int x = childNode.row - _targetRow;
        int y = childNode.col - _targetCol;
        childNode.gx = parentNode.gx + addgx;
        childNode.fx = (float)(Math.Sqrt((double) (x * x + y * y)) + childNode.gx);

        AStarNode curNode = _openTable.GetData(childNode);
        // If the cell is already open, only a cheaper fx replaces its costs and parent, and
        // KeyDecreased then restores heap order. In that case the newly built childNode is not
        // added.
        if (curNode != null)
        {
            if (curNode.fx > childNode.fx)
            {
                curNode.gx = childNode.gx;
                curNode.fx = childNode.fx;
                curNode.prevAStarNode = childNode.prevAStarNode;
                _openTable.KeyDecreased(curNode);
            }
        }
        else
        {
            _openTable.Add(childNode);
        }
    }

    protected void ExpandChildNode(AStarNode expandNode)
    {
        var aStarNodePool = Singleton<ObjectPool<AStarNode>>.Instance;
        // Checks left, right, up and down in that order, with a bounds check first for each.
        // Columns stop at the map height minus one and rows at the map width minus one.
        if (expandNode.col > 0)
        {
            int leftIndex = expandNode.col - 1;
            if (!_visitArray[expandNode.row, leftIndex])
            {
                // CanCellWalkThrough judges the move from the current cell to the neighbour. Each
                // accepted neighbour costs 1.0.
                if (_barrierMap.CanCellWalkThrough(expandNode.row, expandNode.col, expandNode.row, leftIndex))
                {
                    AStarNode leftNode = aStarNodePool.GetObject();
                    leftNode.row = expandNode.row;
                    leftNode.col = leftIndex;
                    AddToOpenTable(leftNode, expandNode, 1.0f);
                }
                else if(_barrierMap.IsBarrier(expandNode.row, leftIndex))
                {
                    // A neighbour that cannot be entered and is itself a barrier is closed for the
                    // rest of the search. One that is blocked for other reasons stays unvisited,
                    // so it can still be reached from another side.
                    _visitArray[expandNode.row, leftIndex] = true;
                }
            }
        }

        if (expandNode.col < _barrierMap.GetBarrierHeight() - 1)
        {
            int rightIndex = expandNode.col + 1;
            if (!_visitArray[expandNode.row, rightIndex])
            {
                if (_barrierMap.CanCellWalkThrough(expandNode.row, expandNode.col, expandNode.row, rightIndex))
                {
                    AStarNode rightNode = aStarNodePool.GetObject();
                    rightNode.row = expandNode.row;
                    rightNode.col = rightIndex;
                    AddToOpenTable(rightNode, expandNode, 1.0f);
                }
                else if (_barrierMap.IsBarrier(expandNode.row, rightIndex))
                {
                    _visitArray[expandNode.row, rightIndex] = true;
                }
            }
        }

        if (expandNode.row > 0)
        {
            int upIndex = expandNode.row - 1;
            if (!_visitArray[upIndex, expandNode.col])
            {
                if (_barrierMap.CanCellWalkThrough(expandNode.row, expandNode.col, upIndex, expandNode.col))
                {
                    AStarNode upNode = aStarNodePool.GetObject();
                    upNode.row = upIndex;
                    upNode.col = expandNode.col;
                    AddToOpenTable(upNode, expandNode, 1.0f);
                }
                else if (_barrierMap.IsBarrier(upIndex, expandNode.col))
                {
                    _visitArray[upIndex, expandNode.col] = true;
                }
            }
        }

        if (expandNode.row < _barrierMap.GetBarrierWidth() - 1)
        {
            int downIndex = expandNode.row + 1;
            if (!_visitArray[downIndex, expandNode.col])
            {
                if (_barrierMap.CanCellWalkThrough(expandNode.row, expandNode.col, downIndex, expandNode.col))
                {
                    AStarNode downNode = aStarNodePool.GetObject();
                    downNode.row = downIndex;
                    downNode.col = expandNode.col;
                    AddToOpenTable(downNode, expandNode, 1.0f);
                }
                else if (_barrierMap.IsBarrier(downIndex, expandNode.col))
                {
                    _visitArray[downIndex, expandNode.col] = true;
                }
            }
        }
    }
}
