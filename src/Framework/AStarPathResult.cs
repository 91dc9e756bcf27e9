/*
 * Holds a path as an ordered list of pooled points. The finder fills and trims the list in place
 * through GetPoints, and Clear returns each point to the pool before emptying it.
 */
using System.Collections.Generic;

namespace Framework
{
    public class AStarPathResult
    {
        private List<AStarPathPoint> _pathList = new List<AStarPathPoint>();

        public AStarPathResult()
        {

        }

        public void Reverse()
        {
            _pathList.Reverse();
        }

        public int Length { get { return _pathList.Count; } }

        /// <summary>
        /// Returns null for an index outside 0 to Length-1 rather than throwing.
        /// </summary>
        public AStarPathPoint GetPathPoint(int index)
        {
            int count = _pathList.Count;
            if(index < 0 || index > count - 1)
            {
                return null;
            }

            return _pathList[index];
        }

        /// <summary>
        /// Returns the live list, not a copy, so edits made through it change this result.
        /// </summary>
        public List<AStarPathPoint> GetPoints()
        {
            return _pathList;
        }

        public void Add(AStarPathPoint point)
        {
            _pathList.Add(point);
        }

        public void Clear()
        {
            for(int i=0,count=_pathList.Count;i<count;++i)
            {
                Singleton<ObjectPool<AStarPathPoint>>.Instance.DisposeObject(_pathList[i]);
            }

            _pathList.Clear();
        }
    }
}
