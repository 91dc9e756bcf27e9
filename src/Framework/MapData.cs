/*
 * Stores which grid cells are walkable as a sparse map from x to the set of walkable y values, so
 * any cell not stored is blocked. It answers the A* finder through IsWalkable. It is filled by
 * SetWalkable, by Decode, or by an asynchronous Load that decodes a byte resource and reports
 * success to a Lua callback. Encode and Decode share one layout: grid width and height as floats,
 * a cell count as an int, then each cell as two shorts.
 */
using LuaInterface;
using System.Collections.Generic;

namespace Framework
{
    public class MapData : IAStarMapData
    {
        private Dictionary<int, HashSet<int>> _mapDatas = new Dictionary<int, HashSet<int>>();
        public float gridWidth;
        public float gridHeight;
        private LuaFunction _loadedHandler;
        private LuaTable _loadedHandlerTarget;
        
        public MapData()
        {
            
        }

        /// <summary>
        /// Removes all cells and zeroes the grid size.
        /// </summary>
        public void Clear()
        {
            _mapDatas.Clear();
            gridWidth = 0;
            gridHeight = 0;
        }

        /// <summary>
        /// Adding a cell twice has no effect, since y values are kept in a set.
        /// </summary>
        public void SetWalkable(int gridX, int gridY)
        {
            HashSet<int> yList;
            _mapDatas.TryGetValue(gridX, out yList);
            if(yList == null)
            {
                yList = new HashSet<int>();
                _mapDatas.Add(gridX, yList);
            }

            yList.Add(gridY);
        }

        public bool IsWalkable(int gridX, int gridY)
        {
            HashSet<int> yList;
            _mapDatas.TryGetValue(gridX, out yList);
            if (yList != null)
            {
                return yList.Contains(gridY);
            }

            return false;
        }

        private int CalcWalkableGridCount()
        {
            int count = 0;
            foreach(var yList in _mapDatas)
            {
                count += yList.Value.Count;
            }

            return count;
        }

        /// <summary>
        /// Only one pending handler is kept, so a second Load before the first finishes replaces
        /// it.
        /// </summary>
        public void Load(string path, LuaFunction handler, LuaTable handlerTarget)
        {
            _loadedHandler = handler;
            _loadedHandlerTarget = handlerTarget;
            Singleton<ResourceCache>.Instance.GetResource(path, OnLoaded, ResourceType.BYTES, false);
        }

        /// <summary>
        /// The handler is called on both success and failure, with the target table passed first
        /// when one was given. Both references are dropped afterward so the handler runs only once.
        /// </summary>
        private void OnLoaded(Resource res)
        {
            if(res.IsSuccess)
            {
                byte[] bytes = res.GetBytes();
                Decode(bytes);
            }

            if(_loadedHandler != null)
            {
                if(_loadedHandlerTarget != null)
                {
                    _loadedHandler.Call<LuaTable, bool>(_loadedHandlerTarget, res.IsSuccess);
                }
                else
                {
                    _loadedHandler.Call<bool>(res.IsSuccess);
                }
            }
            _loadedHandler = null;
            _loadedHandlerTarget = null;
        }
        
        public ByteArray Encode()
        {
            int wgridCount = CalcWalkableGridCount();
            // Two floats (8 bytes), an int count (4 bytes) and 4 bytes per cell, so 10 cells give
            // 52 bytes.
            int dataLength = 8 + 4 + wgridCount*4;
            ByteArray bytes = new ByteArray(dataLength);
            bytes.WriteFloat(gridWidth);
            bytes.WriteFloat(gridHeight);
            bytes.WriteInt(wgridCount);
            foreach(var kv in _mapDatas)
            {
                int x = kv.Key;
                HashSet<int> yList = kv.Value;
                foreach(int y in yList)
                {
                    // Coordinates are cast to short, so each one must lie in -32768..32767 to read
                    // back unchanged.
                    bytes.WriteShort((short)x);
                    bytes.WriteShort((short)y);
                }
            }

            return bytes;
        }

        /// <summary>
        /// Adds cells on top of those already stored without removing any; call Clear first to get
        /// a fresh map.
        /// </summary>
        public void Decode(byte[] bytes)
        {
            ByteArray ba = new ByteArray(bytes);
            gridWidth = ba.ReadFloat();
            gridHeight = ba.ReadFloat();
            int gridLength = ba.ReadInt();
            for (int i=0; i<gridLength; ++i)
            {
                int gridX = ba.ReadShort();
                int gridY = ba.ReadShort();
                SetWalkable(gridX, gridY);
            }
        }
    }
}
