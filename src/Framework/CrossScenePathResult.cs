/*
 * List of teleport ids filled by CrossScenePathFinder.Find. GetTeleport returns 0 for an index out
 * of range, and GetTeleports hands out the live list.
 */
using System.Collections.Generic;

namespace Framework
{
    public class CrossScenePathResult
    {
        private List<int> _teleportList = new List<int>();

        public CrossScenePathResult()
        {

        }

        public List<int> GetTeleports()
        {
            return _teleportList;
        }

        public int Length { get { return _teleportList.Count; } }

        public int GetTeleport(int index)
        {
            int count = _teleportList.Count;
            if (index < 0 || index > count - 1)
            {
                return 0;
            }

            return _teleportList[index];
        }

        public void Clear()
        {
            _teleportList.Clear();
        }
    }
}
