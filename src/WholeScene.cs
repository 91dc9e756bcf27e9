/*
 * Merges one or more scene-data entries into a single isometric (diamond) cell map that serves
 * path finding, object spawning and Lua callbacks. SetSceneDatas, run by the data-taking
 * constructors or called directly, derives origin, block count, cell counts, camera range and size
 * from the raw entries, then creates a static and a dynamic SceneObjectController over the same
 * bounds. BuildScene must follow: it fills triggers, transmit points and groups, cell types,
 * walkable pairs, barrier groups, path rects and scene objects, then drops the raw data. After
 * that, Update drives both controllers and the trigger and transmit systems. Visibility and
 * lifetime events from the controllers come back as SceneUnit components and Lua calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Serves as its own IObjectListener when no listener is passed in, and registers itself as the
/// ITransmitGroupListener in BuildTransmitGroups, so controller and transmit-group events return
/// into the On... methods below. The PathFindingMap overrides expose the merged grid, with rows
/// from numCellsRow and columns from numCellsCol.
/// </summary>
public class WholeScene : PathFindingMap, IObjectListener, ITransmitGroupListener
{
    /// <summary>
    /// Optional per-map override consulted by CanCellWalkThrough before the cell table; when null,
    /// only the map's own barriers decide.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public ISceneUnit unit;

    /// <summary>
    /// Minimum x and minimum y over all entries, set by CalculatePosition; GetCellPositionByIndex
    /// measures every cell centre from it. z stays 0 because a Vector2 is assigned.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public Vector3 position;          // 位置

    /// <summary>
    /// startX/startY hold position rotated by angle; endX/endY rotate the point (2·x, y/2) the same
    /// way. See CalculatePosition for a traced value.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public float startX;

    [LuaInterface.NoToLuaAttribute]
    public float startY;

    [LuaInterface.NoToLuaAttribute]
    public float endX;

    [LuaInterface.NoToLuaAttribute]
    public float endY;

    /// <summary>
    /// In radians; after SetSceneDatas it is always Atan(1), which is π/4 (45 degrees).
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public float angle;                     // 旋转的角度

    /// <summary>
    /// Width and height of the merged map: the first entry's size times blocksDimension. The float
    /// reachability check and MovePosDiff treat [0, size] as the valid range.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public Vector2 size;                    // 尺寸

    /// <summary>
    /// Starts as the first entry's depth, then gains blocksDimension / 4 in integer division: 1
    /// block adds 0, 4 blocks add 1, 16 add 4. Both object controllers receive the final value.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public int depth;                       // 纵向深度

    /// <summary>
    /// Rounded square root of the first entry's zone count; for example, 16 zones give 4.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public int zonesDimension;              // 场景区域维度

    [LuaInterface.NoToLuaAttribute]
    public Vector2 zoneSize;                // 大场景区域的尺寸

    /// <summary>
    /// Cell counts of a single block from the first entry: x is rows, y is columns. The
    /// position-to-index methods clamp their results to these counts, while numCellsRow/numCellsCol
    /// describe the merged grid.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public Vector2 cells;

    [LuaInterface.NoToLuaAttribute]
    public Vector2 cellSize;                // 单元格的尺寸

    /// <summary>
    /// cells.x times blocksDimension. This is the row bound for cellsType and for the range checks
    /// in the reachability methods, and the width reported to path finding.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public int numCellsRow;                 // 单元格行数

    [LuaInterface.NoToLuaAttribute]
    public int numCellsCol;                 // 单元格列数

    /// <summary>
    /// 1 for a single entry; otherwise CalculateDimension derives it from the largest block offsets
    /// among the entries.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public int blocksDimension;             // 块儿

    /// <summary>
    /// Indexed [row, col] over the merged grid and filled from each entry's cellTypes in
    /// CreateTerrainCells; null until BuildScene runs.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public TerrainCellType[,] cellsType;    // 每个格子的类型

    /// <summary>
    /// Set by BuildDepthAreas when any entry defines a depth area. When it is set, AddSceneUnit and
    /// AddMainPlayerUnit attach a Depth child to units.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public bool hasDepthArea;

    /// <summary>
    /// True when at least one entry sets preloadAll; nothing here resets it to false.
    /// </summary>
    public bool preloadAll;

    /// <summary>
    /// Receives elements, textures, depth areas, tmx objects, air walls and the monsters, common
    /// objects and NPCs created without motion. OnExit clears it and sets it to null.
    /// </summary>
    protected SceneObjectController _objectsStaticController;              // 静态场景对象控制
    /// <summary>
    /// Receives players and every monster, common object or NPC created with motion. Most lookups
    /// try it first and fall back to the static controller, but DestroyNpc, DestroyMonster and
    /// GetNpcModel use the opposite order.
    /// </summary>
    protected SceneObjectController _objectsDynamicController;             // 动态场景对象控制
    /// <summary>
    /// External listener given to the second constructor. When it is null, CreateObjectController
    /// wires this instance into both controllers instead.
    /// </summary>
    protected IObjectListener _objectListener;                             // 对象监听器
    /// <summary>
    /// Maps a row to a set of columns, with values always true, for cells left out of path finding.
    /// CreateTerrainCells builds it, and it stays null when no entry lists such cells.
    /// </summary>
    protected Dictionary<int, Dictionary<int, bool>> _ingorePathFindingCells;  // 不参与寻径的格子信息

    protected IDetector _detector;                                      // 场景探测器
    /// <summary>
    /// Holds only NPC data whose func is not 0. NPCs with func 0 are spawned directly in BuildNpcs
    /// and are never stored, so CreateNpc(int) and DestroyNpc(int) ignore them.
    /// </summary>
    private Dictionary<int, SceneNpcData> _npcs;                                   // NPC信息
    private LuaInterface.LuaFunction _onNpcVisible;                                // NPC是否进入视野
    /// <summary>
    /// When a target table is set, each callback of the NPC group is called with the table as first
    /// argument, method-style; otherwise the bare function is called. The player, monster and
    /// object groups below follow the same rule.
    /// </summary>
    private LuaInterface.LuaTable _onNpcObj;
    private LuaInterface.LuaFunction _onNpcCreate;                                 // NPC创建
    private LuaInterface.LuaFunction _onNpcDestroy;                                // NPC销毁
    private LuaInterface.LuaFunction _onNpcModel;

    private LuaInterface.LuaFunction _onPlayerVisible;
    private LuaInterface.LuaTable _onPlayerObj;
    private LuaInterface.LuaFunction _onPlayerCreate;
    private LuaInterface.LuaFunction _onPlayerDestroy;

    private LuaInterface.LuaFunction _onMonsterVisible;
    private LuaInterface.LuaTable _onMonsterObj;
    private LuaInterface.LuaFunction _onMonsterCreate;
    private LuaInterface.LuaFunction _onMonsterDestroy;
    private LuaInterface.LuaFunction _onMonsterCollision;
    private LuaInterface.LuaTable _onCollisionTarget;

    private LuaInterface.LuaFunction _onObjectVisible;
    private LuaInterface.LuaTable _onObjectObj;
    private LuaInterface.LuaFunction _onObjectCreate;
    private LuaInterface.LuaFunction _onObjectDestroy;

    /// <summary>
    /// Four values, minX, minY, maxX and maxY, taken over all entries by CalculateCameraRange.
    /// </summary>
    private float[] _cameraRange;
    /// <summary>
    /// Parent waiting for controllers that do not exist yet; CreateObjectController hands it on and
    /// clears it.
    /// </summary>
    private Transform _objectParent;

    private SceneTriggers _triggers;
    private Dictionary<int, SceneTriggerData> _triggersData;
    /// <summary>
    /// Stays null when no entry has position nodes.
    /// </summary>
    private Dictionary<int, ScenePositionNodeData> _positionNodes;
    private SceneTransmitPoints _sceneTransmitPoints;
    private Dictionary<int, SceneTransmitPointData> _sceneTransmitPointsData;
    private SceneTransmitGroups _sceneTransmitGroups;
    /// <summary>
    /// Raw group data in build order, holding each group's own id rather than the offset id.
    /// GetNearestTransmitGroupPos scans it and reads trans[0..3] as the two end points.
    /// </summary>
    private List<SceneTransmitGroupData> _sceneTransmitGroupsData;
    /// <summary>
    /// Barrier groups keyed by groupId and merged across entries. Every barrier and ignore check
    /// walks all of them.
    /// </summary>
    private Dictionary<int, SceneBarrierGroups> _dynamicGroups;
    private List<ScenePathRect> _pathRects;
    private Dictionary<int, SceneMstZoneData> _mstZoneDatas;

    /// <summary>
    /// Single Lua handler for transmit-group events; OnTransmitTo forwards to it, with the target
    /// table when one is set.
    /// </summary>
    private LuaInterface.LuaFunction _luaTransmitGroupsHandler;
    private LuaInterface.LuaTable _luaTransmitGroupsHandlerTarget;

    /// <summary>
    /// Nested lookup from fromRow to fromCol to toRow to a set of toCol, listing explicit cell
    /// pairs that IsCellWalkThrough accepts. BuildWalkableCells stores both directions of each
    /// pair.
    /// </summary>
    private Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>> _walkableCells;

    private SceneUnitMainPlayer _mainPlayer;

    /// <summary>
    /// Raw input, kept only until BuildScene ends. The resource getters read it and therefore have
    /// to run before BuildScene.
    /// </summary>
    protected SceneData[] _sceneDatas;
    /// <summary>
    /// Gate for Update; set only at the end of BuildScene.
    /// </summary>
    protected bool _isBuilt;

    /// <summary>
    /// Reused by HasPathTo across calls, so it is created at most once.
    /// </summary>
    private PathFindingAgent _pathFindingAgent;
    /// <summary>
    /// Fallback position returned by GetRandomWalkablePosInZone when the zone id is unknown and
    /// every random try failed.
    /// </summary>
    private Vector2 _birthPoint;

    /// <summary>
    /// Leaves every field unset. SetSceneDatas and then BuildScene must run before any map query,
    /// object call or Update does anything useful.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public WholeScene()
    {
    }

    [LuaInterface.NoToLuaAttribute]
    public WholeScene(SceneData[] sceneDatas)
    {
        SetSceneDatas(sceneDatas);
    }

    /// <summary>
    /// The listener must be stored before SetSceneDatas, because CreateObjectController reads
    /// _objectListener from inside it.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public WholeScene(SceneData[] sceneDatas, IObjectListener npcListener)
    {
        _objectListener = npcListener;
        SetSceneDatas(sceneDatas);
    }

    /// <summary>
    /// All grid settings come from entry 0 only; the other entries contribute positions, camera
    /// ranges and preloadAll. An empty array throws at the first index.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void SetSceneDatas(SceneData[] sceneDatas)
    {
        _sceneDatas = sceneDatas;
        Vector2 rawSize = new Vector2(sceneDatas[0].size[0], sceneDatas[0].size[1]);
        zonesDimension = Mathf.RoundToInt(Mathf.Sqrt(sceneDatas[0].zones));
        depth = sceneDatas[0].depth;
        zoneSize = new Vector2(sceneDatas[0].zoneSize[0], sceneDatas[0].zoneSize[1]);
        cells = new Vector2(sceneDatas[0].cells[0], sceneDatas[0].cells[1]);
        cellSize = new Vector2(sceneDatas[0].cellSize[0], sceneDatas[0].cellSize[1]);

        // 准备计算场景数据
        CalculatePosition(sceneDatas);
        // CalculateDimension needs cells, set above, and fills blocksDimension, numCellsRow and
        // numCellsCol, which the size and depth lines below depend on.
        CalculateDimension(sceneDatas);
        CalculateCameraRange(sceneDatas);
        CalculatePreloadAll(sceneDatas);

        // 计算场景尺寸
        size = new Vector2(rawSize.x * blocksDimension, rawSize.y * blocksDimension);
        // size and depth must be final here, because CreateObjectController copies the scene
        // centre, size and depth into both controllers when it builds them.
        depth = depth + blocksDimension / 4;

        // 创建对象控制器
        CreateObjectController();
    }

    /// <summary>
    /// Runs once after SetSceneDatas. The builders that turn cell indices into positions (transmit
    /// points, NPCs, elements) rely on position and cellSize being set already. BuildTree runs last
    /// because it spawns objects into the controllers. _sceneDatas is then set to null, so a second
    /// call has no data, and the closing Update is the first one that does any work.
    /// </summary>
    public void BuildScene()
    {
        // 构建场景触发器
        BuildTriggers(_sceneDatas);

        // 构建场景位置点
        BuildPositionNodes(_sceneDatas);

        // 构建怪物区域
        BuildMonstersZone(_sceneDatas);

        // 构建地图传送点
        BuildTransmitPoints(_sceneDatas);

        // 构建跳转线组
        BuildTransmitGroups(_sceneDatas);

        // 创建地图格子
        CreateTerrainCells(_sceneDatas);

        // 创建阻挡通道
        BuildWalkableCells(_sceneDatas);

        // 创建场景控制范围
        BuildDyanmicGroups(_sceneDatas);

        // 创建大世界中的主要区域
        BuildPathRects(_sceneDatas);

        // 构建场景树
        BuildTree(_sceneDatas);

        _sceneDatas = null;
        _isBuilt = true;
        Update();
    }

    /// <summary>
    /// Used only as the last fallback of GetRandomWalkablePosInZone, for a zone id that is not
    /// known.
    /// </summary>
    public void SetBirthPoint(float x, float y)
    {
        _birthPoint.x = x;
        _birthPoint.y = y;
    }

    ////////////////////////////////////////////////////////
    // 获取资源信息
    ////////////////////////////////////////////////////////
    // 获取所有地块的资源信息
    public List<string> GetTerrainResources()
    {
        // Gives one path per tile, with tiles[0] rows by tiles[1] columns per entry; for example,
        // 2 × 3 tiles give 6 paths. Must run before BuildScene clears _sceneDatas.
        List<string> retList = new List<string>();
        for (int i = 0; i < _sceneDatas.Length; i++)
        {
            for (int j = 0; j < _sceneDatas[i].tiles[0]; j++)
            {
                for (int k = 0; k < _sceneDatas[i].tiles[1]; k++)
                {
                    string terrainPath = SceneUtils.GetTilePrefabsRelativeGameAssetPath(_sceneDatas[i].sceneName, j, k);
                    retList.Add(terrainPath);
                }
            }
        }

        return retList;
    }

    // 获取场景元素的资源信息
    public List<string> GetTerrainElementsResources()
    {
        // Gives one asset path per element in entry order, with duplicates kept. Every entry must
        // have a non-null elements array.
        List<string> retList = new List<string>();
        for (int i = 0; i < _sceneDatas.Length; i++)
        {
            SceneElementData[] elements = _sceneDatas[i].elements;
            for (int j = 0; j < elements.Length; j++)
            {
                retList.Add(elements[j].assetPath);
            }
        }

        return retList;
    }

    // 获取NPC的资源信息
    public List<string> GetNpcsResources(bool withTask)
    {
        // When withTask is false, only NPCs with func 0 are listed (the ones BuildNpcs spawns at
        // once); when true, all are listed. A registered Lua model callback picks the asset, and a
        // null or empty answer falls back to the data's assetPath, the same rule CreateNpc
        // applies.
        List<string> retList = new List<string>();
        for (int i = 0; i < _sceneDatas.Length; i++)
        {
            SceneNpcData[] npcs = _sceneDatas[i].npcs;
            for (int j = 0; j < npcs.Length; j++)
            {
                if (withTask || npcs[j].func == 0)
                {
                    string insAssetPath = null;
                    if (_onNpcModel != null)
                    {
                        if (_onNpcObj != null)
                        {
                            insAssetPath = _onNpcModel.Invoke<LuaInterface.LuaTable, int, string>(_onNpcObj, npcs[j].npcId);
                        }
                        else
                        {
                            insAssetPath = _onNpcModel.Invoke<int, string>(npcs[j].npcId);
                        }
                    }
                    if (string.IsNullOrEmpty(insAssetPath))
                    {
                        insAssetPath = npcs[j].assetPath;
                    }
                    retList.Add(insAssetPath);
                }
            }
        }

        return retList;
    }

    ////////////////////////////////////////////////////////
    // 注册/销毁地图中触发器事件
    ////////////////////////////////////////////////////////
    // 注册
    public void RegisterTriggerListener(LuaInterface.LuaFunction luaHandler, LuaInterface.LuaTable luaHandlerTarget)
    {
        // _triggers is created in BuildTriggers, so this method and the other trigger methods need
        // BuildScene to have run.
        _triggers.AddListener(luaHandler, luaHandlerTarget);
    }

    // 销毁
    public void UnRegisterTriggerListener()
    {
        _triggers.RemoveListener();
    }

    // 绑定触发器的跟踪目标
    public void SetTriggerTarget(Transform tf)
    {
        _triggers.SetTarget(tf);
    }

    // 添加场景触发器
    public void AddTrigger(int sceneId, int triggerId)
    {
        // Unknown trigger ids are ignored. trans[0] and trans[1] are a cell row and column turned
        // into that cell's centre; trans[2] and trans[3] are passed on unchanged.
        SceneTriggerData triggerData = null;
        if (_triggersData.TryGetValue(triggerId, out triggerData))
        {
            Vector2 cellPos = GetCellPositionByIndex((int)triggerData.trans[0], (int)triggerData.trans[1]);
            _triggers.AddTrigger(sceneId, triggerId, cellPos.x, cellPos.y, triggerData.trans[2], triggerData.trans[3]);
        }
    }

    // 触发器在场景的位置
    public bool GetTriggerPos(int triggerId, out float posX, out float posY)
    {
        // A missing id yields false with (0, 0). A found id yields the cell centre, with no use
        // made of trans[2] or trans[3].
        SceneTriggerData triggerData = null;
        if (_triggersData.TryGetValue(triggerId, out triggerData))
        {
            Vector2 cellPos = GetCellPositionByIndex((int)triggerData.trans[0], (int)triggerData.trans[1]);
            posX = cellPos.x;
            posY = cellPos.y;
            return true;
        }
        posX = 0;
        posY = 0;

        return false;
    }

    // 位置节点在场景的位置
    public bool GetPositionNodePos(int id, out float posX, out float posY)
    {
        // Unlike triggers, a node's trans[0] and trans[1] are used directly as coordinates, not as
        // cell indices.
        ScenePositionNodeData nodeData = null;
        if (_positionNodes.TryGetValue(id, out nodeData))
        {
            posX = nodeData.trans[0];
            posY = nodeData.trans[1];
            return true;
        }
        posX = 0;
        posY = 0;

        return false;
    }

    // 动态删除场景触发器
    public void RemoveTrigger(int sceneId, int triggered)
    {
        _triggers.RemoveTrigger(sceneId, triggered);
    }

    // 清除所有场景触发器
    public void ClearTriggers()
    {
        _triggers.Clear();
    }

    ////////////////////////////////////////////////////////
    // 注册/销毁地图中传送地点的到达的监听事件
    ////////////////////////////////////////////////////////
    // 绑定传送方的跟踪目标
    public void SetTransmitPointsTarget(Transform tf)
    {
        // _sceneTransmitPoints is created in BuildTransmitPoints, so this and the listener methods
        // below need BuildScene first.
        _sceneTransmitPoints.SetTarget(tf);
    }

    // 注册
    public void RegisterTransmitPointsListener(LuaInterface.LuaFunction luaHandler, LuaInterface.LuaTable luaHandlerTarget)
    {
        _sceneTransmitPoints.AddListener(luaHandler, luaHandlerTarget);
    }

    // 销毁
    public void UnRegisterTransmitPointsListener()
    {
        _sceneTransmitPoints.RemoveListener();
    }

    ////////////////////////////////////////////////////////
    // 传送组相关操作
    ////////////////////////////////////////////////////////
    // 绑定传送方的跟踪目标
    public void SetTransmiGroupsTarget(Transform tf)
    {
        // The groups object is null when no entry has transmit groups, and the call is then
        // skipped.
        if (_sceneTransmitGroups != null)
        {
            _sceneTransmitGroups.SetTarget(tf);
        }
    }

    // 传送点在场景的位置
    public bool GetTransmitPointPos(int toSceneId, out float posX, out float posY)
    {
        // Keyed by destination scene id, so there is one point per destination; a second point
        // with the same id throws during BuildScene.
        SceneTransmitPointData ptData = null;
        if (_sceneTransmitPointsData.TryGetValue(toSceneId, out ptData))
        {
            Vector2 cellPos = GetCellPositionByIndex((int)ptData.trans[0], (int)ptData.trans[1]);
            posX = cellPos.x;
            posY = cellPos.y;
            return true;
        }
        posX = 0;
        posY = 0;

        return false;
    }

    /// <summary>
    /// Chooses between walking straight from pos to dest and using one transmit group. Each group
    /// is tried in both directions; the cost is a sum of squared distances to the entry end and
    /// from the exit end. On success, result is the end to walk to and result1 is the end the
    /// player comes out at.
    /// </summary>
    public bool GetNearestTransmitGroupPos(float posX, float posY, float destX, float destY,
                                            out float resultX, out float resultY, out float resultX1, out float resultY1)
    {
        // The starting cost is the squared straight-line distance. A group must be strictly
        // cheaper to win, so ties keep the direct route or the earlier group.
        float d = (destX - posX) * (destX - posX) + (destY - posY) * (destY - posY);
        resultX = destX;
        resultY = destY;
        resultX1 = destX;
        resultY1 = destY;
        bool found = false;
        if (_sceneTransmitGroupsData != null)
        {
            for (int i = 0; i < _sceneTransmitGroupsData.Count; i++)
            {
                SceneTransmitGroupData tgData = _sceneTransmitGroupsData[i];
                // Entering at end B (trans[2], trans[3]) and leaving at end A costs |pos−B|² plus
                // |dest−A|². Example: pos (0,0), dest (10,0), A (9,0), B (1,0) gives 1 + 1 = 2,
                // which beats 100, so result is B and result1 is A.
                float stance = (destX - tgData.trans[0]) * (destX - tgData.trans[0]) + (destY - tgData.trans[1]) * (destY - tgData.trans[1]);
                stance += (posX - tgData.trans[2]) * (posX - tgData.trans[2]) + (posY - tgData.trans[3]) * (posY - tgData.trans[3]);
                if (stance < d)
                {
                    d = stance;
                    resultX = tgData.trans[2];
                    resultY = tgData.trans[3];

                    resultX1 = tgData.trans[0];
                    resultY1 = tgData.trans[1];
                    found = true;
                }
                // Same test with the ends swapped: enter at A, leave at B. In the example above
                // this costs 81 + 81 = 162 and loses.
                stance = (destX - tgData.trans[2]) * (destX - tgData.trans[2]) + (destY - tgData.trans[3]) * (destY - tgData.trans[3]);
                stance += (posX - tgData.trans[0]) * (posX - tgData.trans[0]) + (posY - tgData.trans[1]) * (posY - tgData.trans[1]);
                if (stance < d)
                {
                    d = stance;
                    resultX = tgData.trans[0];
                    resultY = tgData.trans[1];
                    resultX1 = tgData.trans[2];
                    resultY1 = tgData.trans[3];
                    found = true;
                }
            }
        }

        // When false, all four outputs still equal dest.
        return found;
    }

    // 注册
    public void RegisterTransmitGroupsListener(LuaInterface.LuaFunction luaHandler, LuaInterface.LuaTable luaHandlerTarget)
    {
        // Only one handler is kept; a new registration replaces the previous one, and OnTransmitTo
        // reads these two fields.
        _luaTransmitGroupsHandler = luaHandler;
        _luaTransmitGroupsHandlerTarget = luaHandlerTarget;
    }

    // 销毁
    public void UnRegisterTransmitGroupsListener()
    {
        _luaTransmitGroupsHandler = null;
        _luaTransmitGroupsHandlerTarget = null;
    }

    ////////////////////////////////////////////////////////
    // 怪物区域相关操作
    ////////////////////////////////////////////////////////
    // 得到怪物区域
    public bool GetMonsterZone(int zoneId, out float posX, out float posY, out float sizeX, out float sizeY)
    {
        // trans[0] and trans[1] give the zone's centre cell. sizeX and sizeY are full extents,
        // which GetRandomWalkablePosInZone halves around that centre.
        SceneMstZoneData zoneData = null;
        if (_mstZoneDatas.TryGetValue(zoneId, out zoneData))
        {
            Vector2 zonePos = GetCellPositionByIndex((int)zoneData.trans[0], (int)zoneData.trans[1]);
            posX = zonePos.x;
            posY = zonePos.y;
            sizeX = zoneData.trans[2];
            sizeY = zoneData.trans[3];

            return true;
        }
        posX = 0;
        posY = 0;
        sizeX = 0;
        sizeY = 0;

        return false;
    }

    /// <summary>
    /// Skipped silently when no transmit groups were built; BuildTransmitGroups uses this to
    /// register the map itself.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void SetTransmitGroupsListener(ITransmitGroupListener listener)
    {
        if (_sceneTransmitGroups != null)
        {
            _sceneTransmitGroups.AddListener(listener);
        }
    }

    // 场景跳转监听处理
    [LuaInterface.NoToLuaAttribute]
    public void OnTransmitTo(bool enter, int id, float fromX, float fromY, float toX, float toY)
    {
        // Reached through ITransmitGroupListener. When entering, the id and both points are
        // forwarded; when leaving, the call carries only the target table, or nothing when no
        // table is set.
        if (_luaTransmitGroupsHandler != null)
        {
            if (_luaTransmitGroupsHandlerTarget != null)
            {
                if (enter)
                {
                    _luaTransmitGroupsHandler.Call<LuaInterface.LuaTable, bool, int, float, float, float, float>(_luaTransmitGroupsHandlerTarget, enter, id, fromX, fromY, toX, toY);
                }
                else
                {
                    _luaTransmitGroupsHandler.Call<LuaInterface.LuaTable>(_luaTransmitGroupsHandlerTarget);
                }
            }
            else if (enter)
            {
                _luaTransmitGroupsHandler.Call<bool, int, float, float, float, float>(enter, id, fromX, fromY, toX, toY);
            }
            else
            {
                _luaTransmitGroupsHandler.Call();
            }
        }
    }

    /// <summary>
    /// An unknown group id does nothing. Switching on calls Trigger(true) and spawns one dynamic
    /// air-wall object per stored air wall; switching off calls Trigger(false) and asks the static
    /// controller to remove the group's air walls. Reachability then follows the group through
    /// IsDynamicBarrier.
    /// </summary>
    public void TriggerBarrierGroup(int groupId, bool trigger)
    {
        if (_dynamicGroups != null)
        {
            SceneBarrierGroups groupData = null;
            if (_dynamicGroups.TryGetValue(groupId, out groupData))
            {
                groupData.Trigger(trigger);

                if (trigger)
                {
                    List<SceneAirWall> airWallDatas = groupData.AirWallDatas;
                    if (airWallDatas != null)
                    {
                        for (int i = 0; i < airWallDatas.Count; i++)
                        {
                            BuildDynamicAirWalls(groupId, airWallDatas[i]);
                        }
                    }
                }
                else
                {
                    _objectsStaticController.RemoveAirWalls(groupId);
                }
            }
        }
    }

    [LuaInterface.NoToLuaAttribute]
    public List<ScenePathRect> GetPathRects()
    {
        return _pathRects;
    }

    [LuaInterface.NoToLuaAttribute]
    public SceneUnitMainPlayer GetMainPlayerUnit()
    {
        return _mainPlayer;
    }

    /// <summary>
    /// Reuses an existing SceneUnitMainPlayer component. Only one main player is tracked, so a
    /// later call replaces the reference. A Depth child is added only when depth areas exist and
    /// none is attached yet.
    /// </summary>
    public SceneUnitMainPlayer AddMainPlayerUnit(GameObject go)
    {
        var main = go.GetComponent<SceneUnitMainPlayer>();
        if (main == null)
        {
            main = go.AddComponent<SceneUnitMainPlayer>();
        }

        main.wholeScene = this;
        _mainPlayer = main;

        if (hasDepthArea && main.depthObject == null)
        {
            CreateDelthUnit(main);
        }

        return main;
    }

    /// <summary>
    /// Reuses the given agent when it is not null and rebinds it to this map. Start and end get z =
    /// 0 from the two-argument Vector3 constructor.
    /// </summary>
    public PathFindingAgent GetPathAgent(float posStartX, float posStartY, float posEndX, float posEndY, PathFindingAgent agent)
    {
        if (agent == null)
        {
            agent = new PathFindingAgent();
        }

        agent.SetWholeScene(this);
        agent.SetPath(new Vector3(posStartX, posStartY), new Vector3(posEndX, posEndY));

        return agent;
    }

    /// <summary>
    /// Only the first MoveNext result is checked, and its path is cleared once its length has been
    /// read. When a transmit group wins, the path probed runs from the player to the group's nearer
    /// end. Without a main player, this always returns false.
    /// </summary>
    public bool HasPathTo(float x, float y)
    {
        if (_mainPlayer == null)
        {
            return false;
        }

        // Uses the world position of the main player's transform, while GetMainPlayerGird uses
        // localPosition.
        Vector3 pos = _mainPlayer.transform.position;
        float from_x = pos.x;
        float from_y = pos.y;
        float to_x = x;
        float to_y = y;
        if (GetNearestTransmitGroupPos(from_x, from_y, x, y, out from_x, out from_y, out to_x, out to_y))
        {
            _pathFindingAgent = GetPathAgent(pos.x, pos.y, from_x, from_y, _pathFindingAgent);
        }
        else
        {
            _pathFindingAgent = GetPathAgent(pos.x, pos.y, x, y, _pathFindingAgent);
        }

        UnitPath p = _pathFindingAgent.MoveNext();
        if (p != null)
        {
            int len = p.Length;
            p.Clear();

            return len > 0;
        }

        return false;
    }

    ////////////////////////////////////////////////////////
    // 场景对象监听处理
    ////////////////////////////////////////////////////////

    // NPC观察到的回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnNpcVisible(SceneObjectNpc npc)
    {
        // Moving NPCs get a SceneUnit, plus a Depth child when depth areas exist, while visible;
        // OnNpcInVisible removes them again. Still NPCs never get one, which is why
        // GetNpcUnitPosition falls back to DepthFilter for them.
        if (npc.motion)
        {
            GameObject go = npc.GetGameObject();
            if (go != null)
            {
                AddSceneUnit(go);
            }
        }

        // The final bool is true here and false in OnNpcInVisible, so one Lua function handles
        // both directions.
        if (_onNpcVisible != null)
        {
            if (_onNpcObj != null)
            {
                _onNpcVisible.Call<LuaInterface.LuaTable, int, GameObject, bool>(_onNpcObj, npc.npcId, npc.GetGameObject(), true);
            }
            else
            {
                _onNpcVisible.Call<int, GameObject, bool>(npc.npcId, npc.GetGameObject(), true);
            }
        }
    }

    // NPC在视野之外回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnNpcInVisible(SceneObjectNpc npc)
    {
        // Mirror of OnNpcVisible: the SceneUnit component and its Depth child are destroyed, while
        // the GameObject itself stays.
        if (npc.motion)
        {
            GameObject go = npc.GetGameObject();
            if (go != null)
            {
                RemoveSceneUnit(go);
            }
        }

        if (_onNpcVisible != null)
        {
            if (_onNpcObj != null)
            {
                _onNpcVisible.Call<LuaInterface.LuaTable, int, GameObject, bool>(_onNpcObj, npc.npcId, npc.GetGameObject(), false);
            }
            else
            {
                _onNpcVisible.Call<int, GameObject, bool>(npc.npcId, npc.GetGameObject(), false);
            }
        }
    }

    // NPC创建回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnNpcCreated(SceneObjectNpc npc, SceneNpcPath[] paths, float moveSpeed, bool reverse)
    {
        // Sends the NPC's world position, HUD offset, path list, move speed and reverse flag;
        // nothing is sent when no create callback is registered.
        if (_onNpcCreate != null)
        {
            Vector3 pos = npc.Position;
            Vector3 offset = npc.hudOffset;
            if (_onNpcObj != null)
            {
                _onNpcCreate.Call<LuaInterface.LuaTable, int, Vector3, Vector3, SceneNpcPath[], float, bool>(_onNpcObj, npc.npcId, pos, offset, paths, moveSpeed, reverse);
            }
            else
            {
                _onNpcCreate.Call<int, Vector3, Vector3, SceneNpcPath[], float, bool>(npc.npcId, pos, offset, paths, moveSpeed, reverse);
            }
        }
    }

    // NPC释放回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnNpcDestroyed(SceneObjectNpc npc)
    {
        // Only the npc id is sent, so Lua has to map it back to its own state.
        if (_onNpcDestroy != null)
        {
            if (_onNpcObj != null)
            {
                _onNpcDestroy.Call<LuaInterface.LuaTable, int>(_onNpcObj, npc.npcId);
            }
            else
            {
                _onNpcDestroy.Call<int>(npc.npcId);
            }
        }
    }

    // 怪物观察到的回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnMonsterVisible(SceneObjectMonster mst)
    {
        // Same pattern as OnNpcVisible, but the key sent to Lua is the instance objectId, not the
        // monster template id.
        if (mst.motion)
        {
            GameObject go = mst.GetGameObject();
            if (go != null)
            {
                AddSceneUnit(go);
            }
        }

        if (_onMonsterVisible != null)
        {
            if (_onMonsterObj != null)
            {
                _onMonsterVisible.Call<LuaInterface.LuaTable, int, GameObject, bool>(_onMonsterObj, mst.objectId, mst.GetGameObject(), true);
            }
            else
            {
                _onMonsterVisible.Call<int, GameObject, bool>(mst.objectId, mst.GetGameObject(), true);
            }
        }
    }

    // 怪物在视野之外回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnMonsterInVisible(SceneObjectMonster mst)
    {
        if (mst.motion)
        {
            GameObject go = mst.GetGameObject();
            if (go != null)
            {
                RemoveSceneUnit(go);
            }
        }

        if (_onMonsterVisible != null)
        {
            if (_onMonsterObj != null)
            {
                _onMonsterVisible.Call<LuaInterface.LuaTable, int, GameObject, bool>(_onMonsterObj, mst.objectId, mst.GetGameObject(), false);
            }
            else
            {
                _onMonsterVisible.Call<int, GameObject, bool>(mst.objectId, mst.GetGameObject(), false);
            }
        }
    }

    // 怪物创建回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnMonsterCreated(SceneObjectMonster mst)
    {
        // Lua receives the instance id, the monster template id, the zone id, the full 3D position
        // and the motion flag, in that order.
        if (_onMonsterCreate != null)
        {
            Vector3 pos = mst.Position;
            if (_onMonsterObj != null)
            {
                _onMonsterCreate.Call<LuaInterface.LuaTable, int, int, int, float, float, float, bool>(_onMonsterObj, mst.objectId, mst.monsterId, mst.zoneId, pos.x, pos.y, pos.z, mst.motion);
            }
            else
            {
                _onMonsterCreate.Call<int, int, int, float, float, float, bool>(mst.objectId, mst.monsterId, mst.zoneId, pos.x, pos.y, pos.z, mst.motion);
            }
        }
    }

    // 怪物释放回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnMonsterDestroyed(SceneObjectMonster mst)
    {
        if (_onMonsterDestroy != null)
        {
            if (_onMonsterObj != null)
            {
                _onMonsterDestroy.Call<LuaInterface.LuaTable, int>(_onMonsterObj, mst.objectId);
            }
            else
            {
                _onMonsterDestroy.Call<int>(mst.objectId);
            }
        }
    }

    // 物件观察到的回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnObjectVisible(SceneObjectCommon obj)
    {
        // Common objects are identified by tag plus id. Every callback of this group passes both,
        // matching DestroyCommonObject and UpdateCommonUnitPosition.
        if (obj.motion)
        {
            GameObject go = obj.GetGameObject();
            if (go != null)
            {
                AddSceneUnit(go);
            }
        }

        if (_onObjectVisible != null)
        {
            if (_onObjectObj != null)
            {
                _onObjectVisible.Call<LuaInterface.LuaTable, string, int, GameObject, bool>(_onObjectObj, obj.objectTag, obj.objectId, obj.GetGameObject(), true);
            }
            else
            {
                _onObjectVisible.Call<string, int, GameObject, bool>(obj.objectTag, obj.objectId, obj.GetGameObject(), true);
            }
        }
    }

    // 物件在视野之外回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnObjectInVisible(SceneObjectCommon obj)
    {
        if (obj.motion)
        {
            GameObject go = obj.GetGameObject();
            if (go != null)
            {
                RemoveSceneUnit(go);
            }
        }

        if (_onObjectVisible != null)
        {
            if (_onObjectObj != null)
            {
                _onObjectVisible.Call<LuaInterface.LuaTable, string, int, GameObject, bool>(_onObjectObj, obj.objectTag, obj.objectId, obj.GetGameObject(), false);
            }
            else
            {
                _onObjectVisible.Call<string, int, GameObject, bool>(obj.objectTag, obj.objectId, obj.GetGameObject(), false);
            }
        }
    }

    // 物件创建回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnObjectCreated(SceneObjectCommon obj)
    {
        if (_onObjectCreate != null)
        {
            Vector3 pos = obj.Position;
            if (_onObjectObj != null)
            {
                // itemId and userData arrive unchanged from CreateCommonObject.
                _onObjectCreate.Call<LuaInterface.LuaTable, string, int, int, string, float, float, float, bool>(_onObjectObj, obj.objectTag, obj.objectId, obj.itemId, obj.userData, pos.x, pos.y, pos.z, obj.motion);
            }
            else
            {
                _onObjectCreate.Call<string, int, int, string, float, float, float, bool>(obj.objectTag, obj.objectId, obj.itemId, obj.userData, pos.x, pos.y, pos.z, obj.motion);
            }
        }
    }

    // 物件释放回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnObjectDestroyed(SceneObjectCommon obj)
    {
        if (_onObjectDestroy != null)
        {
            if (_onObjectObj != null)
            {
                _onObjectDestroy.Call<LuaInterface.LuaTable, string, int>(_onObjectObj, obj.objectTag, obj.objectId);
            }
            else
            {
                _onObjectDestroy.Call<string, int>(obj.objectTag, obj.objectId);
            }
        }
    }

    // 角色观察到的回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnPlayerVisible(SceneObjectPlayer player)
    {
        // Unlike the other kinds, players get a SceneUnit whatever their motion flag, as long as a
        // GameObject exists.
        GameObject go = player.GetGameObject();
        if (go != null)
        {
            AddSceneUnit(go);
        }

        if (_onPlayerVisible != null)
        {
            if (_onPlayerObj != null)
            {
                // The GameObject read above is passed even when it is null.
                _onPlayerVisible.Call<LuaInterface.LuaTable, string, GameObject, bool>(_onPlayerObj, player.playerId, go, true);
            }
            else
            {
                _onPlayerVisible.Call<string, GameObject, bool>(player.playerId, go, true);
            }
        }
    }

    // 角色在视野之外回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnPlayerInVisible(SceneObjectPlayer player)
    {
        GameObject go = player.GetGameObject();
        if (go != null)
        {
            RemoveSceneUnit(go);
        }

        if (_onPlayerVisible != null)
        {
            if (_onPlayerObj != null)
            {
                _onPlayerVisible.Call<LuaInterface.LuaTable, string, GameObject, bool>(_onPlayerObj, player.playerId, go, false);
            }
            else
            {
                _onPlayerVisible.Call<string, GameObject, bool>(player.playerId, go, false);
            }
        }
    }

    // 角色创建回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnPlayerCreated(SceneObjectPlayer player)
    {
        // Only x and y are sent; z is computed inside CreatePlayer and is not reported.
        if (_onPlayerCreate != null)
        {
            Vector3 pos = player.Position;
            if (_onPlayerObj != null)
            {
                _onPlayerCreate.Call<LuaInterface.LuaTable, string, float, float>(_onPlayerObj, player.playerId, pos.x, pos.y);
            }
            else
            {
                _onPlayerCreate.Call<string, float, float>(player.playerId, pos.x, pos.y);
            }
        }
    }

    // 角色释放回调事件
    [LuaInterface.NoToLuaAttribute]
    public void OnPlayerDestroyed(SceneObjectPlayer player)
    {
        if (_onPlayerDestroy != null)
        {
            if (_onPlayerObj != null)
            {
                _onPlayerDestroy.Call<LuaInterface.LuaTable, string>(_onPlayerObj, player.playerId);
            }
            else
            {
                _onPlayerDestroy.Call<string>(player.playerId);
            }
        }
    }

    /// <summary>
    /// Reuses an existing SceneUnit and points it back at this map, which it needs for depth
    /// queries.
    /// </summary>
    private void AddSceneUnit(GameObject go)
    {
        if (go != null)
        {
            SceneUnit unit = go.GetComponent<SceneUnit>();
            if (unit == null)
            {
                unit = go.AddComponent<SceneUnit>();
            }

            unit.wholeScene = this;
            if (hasDepthArea)
            {
                CreateDelthUnit(unit);
            }
        }
    }

    /// <summary>
    /// Adds a child GameObject named Depth at the unit's origin, with a sphere collider of radius
    /// 0.05 on the MovementUnit layer, and records it in depthObject so RemoveSceneUnit can destroy
    /// it.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void CreateDelthUnit(SceneUnit unit)
    {
        if (unit != null)
        {
            GameObject depth = new GameObject("Depth");
            depth.transform.parent = unit.gameObject.transform;
            depth.transform.localPosition = Vector3.zero;
            SphereCollider col = depth.AddComponent<SphereCollider>();
            col.radius = 0.05f;
            depth.layer = LayerMask.NameToLayer("MovementUnit");

            unit.depthObject = depth;
        }
    }

    /// <summary>
    /// The Depth child is destroyed before the component because the reference to it lives on the
    /// component. DestroyImmediate acts at once rather than at frame end, so both are gone when
    /// this returns.
    /// </summary>
    private void RemoveSceneUnit(GameObject go)
    {
        if (go != null)
        {
            SceneUnit unit = go.GetComponent<SceneUnit>();
            if (unit != null)
            {
                if (unit.depthObject != null)
                {
                    UnityEngine.GameObject.DestroyImmediate(unit.depthObject, true);
                }
                UnityEngine.GameObject.DestroyImmediate(unit, true);
            }
        }
    }

    /// <summary>
    /// Replaces all five references at once; passing null for one disables that callback. The model
    /// callback must be registered before BuildScene to affect NPCs spawned there.
    /// </summary>
    public void RegisterOnNpcHandler(LuaInterface.LuaFunction onNpcVisible, LuaInterface.LuaFunction onNpcCreate, LuaInterface.LuaFunction onNpcDestroy, LuaInterface.LuaFunction onNpcModel, LuaInterface.LuaTable onNpcObj)
    {
        _onNpcVisible = onNpcVisible;
        _onNpcObj = onNpcObj;
        _onNpcCreate = onNpcCreate;
        _onNpcModel = onNpcModel;
        _onNpcDestroy = onNpcDestroy;
    }

    public void UnRegisterOnNpcHandler()
    {
        _onNpcVisible = null;
        _onNpcObj = null;
        _onNpcModel = null;
        _onNpcCreate = null;
        _onNpcDestroy = null;
    }

    public void RegisterOnPlayerHandler(LuaInterface.LuaFunction onPlayerVisible, LuaInterface.LuaFunction onPlayerCreate, LuaInterface.LuaFunction onPlayerDestroy, LuaInterface.LuaTable onPlayerObj)
    {
        _onPlayerVisible = onPlayerVisible;
        _onPlayerObj = onPlayerObj;
        _onPlayerCreate = onPlayerCreate;
        _onPlayerDestroy = onPlayerDestroy;
    }

    public void UnRegisterOnPlayerHandler()
    {
        _onPlayerVisible = null;
        _onPlayerObj = null;
        _onPlayerCreate = null;
        _onPlayerDestroy = null;
    }

    public void RegisterMonsterHandler(LuaInterface.LuaFunction onMonsterVisible, LuaInterface.LuaFunction onMonsterCreate, LuaInterface.LuaFunction onMonsterDestroy, LuaInterface.LuaTable onMonsterObj)
    {
        _onMonsterVisible = onMonsterVisible;
        _onMonsterObj = onMonsterObj;
        _onMonsterCreate = onMonsterCreate;
        _onMonsterDestroy = onMonsterDestroy;
    }

    /// <summary>
    /// Stored separately from the monster handlers; UnRegisterMonsterHandler leaves these two
    /// fields set.
    /// </summary>
    public void RegisterMonsterListener(LuaInterface.LuaFunction onMonsterCollision, LuaInterface.LuaTable luaTarget)
    {
        _onMonsterCollision = onMonsterCollision;
        _onCollisionTarget = luaTarget;
    }

    public void UnRegisterMonsterHandler()
    {
        _onMonsterVisible = null;
        _onMonsterObj = null;
        _onMonsterCreate = null;
        _onMonsterDestroy = null;
    }

    public void RegisterObjectHandler(LuaInterface.LuaFunction onObjectVisible, LuaInterface.LuaFunction onObjectCreate, LuaInterface.LuaFunction onObjectDestroy, LuaInterface.LuaTable onObjectObj)
    {
        _onObjectVisible = onObjectVisible;
        _onObjectObj = onObjectObj;
        _onObjectCreate = onObjectCreate;
        _onObjectDestroy = onObjectDestroy;
    }

    public void UnRegisterObjectHandler()
    {
        _onObjectVisible = null;
        _onObjectObj = null;
        _onObjectCreate = null;
        _onObjectDestroy = null;
    }

    /// <summary>
    /// z comes from DepthFilter.Filter using y and the map height. Players always go to the dynamic
    /// controller. The 0.5f and ElementLayer.Normal values are the same for every player, monster
    /// and common object spawned here.
    /// </summary>
    public void CreatePlayer(string playerId, string assetPath, float x, float y, float s, float sizeX, float sizeY)
    {
        Vector3 pos = new Vector3(x, y, DepthFilter.Filter(y, size.y, ElementLayer.Normal));
        Vector3 scale = new Vector3(s, s, s);
        Vector2 objSize = new Vector2(sizeX, sizeY);
        SceneObjectPlayer player = new SceneObjectPlayer(playerId, assetPath, pos, scale, Vector3.zero, objSize, 0.5f, ElementLayer.Normal);

        _objectsDynamicController.AddScenePlayerObject(player);
    }

    /// <summary>
    /// Tries the dynamic controller first; the static one is asked only when the dynamic one
    /// reports nothing removed.
    /// </summary>
    public void DestroyPlayer(string id)
    {
        if (!_objectsDynamicController.RemoveScenePlayerObject(id))
        {
            _objectsStaticController.RemoveScenePlayerObject(id);
        }
    }

    public void UpdatePlayerUnitPosition(string playerId, float x, float y)
    {
        if (!_objectsDynamicController.UpdatePlayerUnitPosition(playerId, x, y))
        {
            _objectsStaticController.UpdatePlayerUnitPosition(playerId, x, y);
        }
    }

    public void UpdateMainPlayerPosition(int x, int y)
    {
    }

    // 创建Npc
    public void CreateNpc(int id)
    {
        // Only ids stored by BuildNpcs (func not 0) can be created on demand; any other id returns
        // silently.
        if (!_npcs.ContainsKey(id))
        {
            return;
        }
        CreateNpc(_npcs[id]);
    }

    // 释放Npc
    public void DestroyNpc(int id)
    {
        // Same id gate as CreateNpc, so NPCs spawned at build time (func 0) cannot be removed
        // through this method. The static controller is tried first here, the opposite of the
        // player order.
        if (!_npcs.ContainsKey(id))
        {
            return;
        }
        if (!_objectsStaticController.RemoveSceneNpcObject(id))
        {
            _objectsDynamicController.RemoveSceneNpcObject(id);
        }
    }

    // 更新NPC的位置
    public void UpdateNpcUnitPosition(int npcId, float x, float y)
    {
        if (!_objectsDynamicController.UpdateNpcUnitPosition(npcId, x, y))
        {
            _objectsStaticController.UpdateNpcUnitPosition(npcId, x, y);
        }
    }

    // 获取NPC的位置
    public void GetNpcUnitPosition(int npcId, out float x, out float y, out float z)
    {
        // Dynamic first, then static. An unknown id gives (0, 0, 0).
        SceneObjectNpc npc = _objectsDynamicController.GetNpcObject(npcId);
        if (npc == null)
        {
            npc = _objectsStaticController.GetNpcObject(npcId);
        }
        x = 0; y = 0; z = 0;
        if (npc != null)
        {
            Vector3 pos = npc.Position;
            x = pos.x;
            y = pos.y;
            SceneUnit sceneUnit = null;
            GameObject go = npc.GetGameObject();
            if (go != null)
            {
                sceneUnit = go.GetComponent<SceneUnit>();
            }
            // An object without a SceneUnit, whether still or not yet visible, gets the plain
            // DepthFilter value for its y; a visible moving one asks its SceneUnit.
            if (sceneUnit == null)
            {
                z = DepthFilter.Filter(y, size.y, ElementLayer.Normal);
            }
            else
            {
                z = sceneUnit.GetZDepth(x, y);
            }
        }
    }

    /// <summary>
    /// Stored data wins and ignores any Lua model override. For NPCs with func not 0 this returns
    /// the data's asset path even when CreateNpc used another one. Live objects are consulted only
    /// for ids not in _npcs.
    /// </summary>
    public string GetNpcModel(int npcId)
    {
        SceneNpcData npcData = null;
        if (_npcs.TryGetValue(npcId, out npcData))
        {
            return npcData.assetPath;
        }

        SceneObjectNpc npc = _objectsStaticController.GetNpcObject(npcId);
        if (npc == null)
        {
            npc = _objectsDynamicController.GetNpcObject(npcId);
        }
        if (npc != null)
        {
            return npc.assetPath;
        }

        return null;
    }

    public void GetNpcHudOffset(int npcId, out float ox, out float oy, out float oz)
    {
        SceneNpcData npcData = null;
        // As in CreateNpc, trans holds the offset only with at least 13 entries; otherwise the
        // object's own offset is given.
        if (_npcs.TryGetValue(npcId, out npcData) && npcData.trans.Length > 12)
        {
            ox = npcData.trans[10];
            oy = npcData.trans[11];
            oz = npcData.trans[12];
            return;
        }
        SceneObjectNpc npc = _objectsStaticController.GetNpcObject(npcId);
        if (npc == null)
        {
            npc = _objectsDynamicController.GetNpcObject(npcId);
        }
        if (npc != null)
        {
            Vector3 hud = npc.hudOffset;
            ox = hud.x;
            oy = hud.y;
            oz = hud.z;
            return;
        }
        ox = oy = oz = 0;
    }

    /// <summary>
    /// The position is drawn at random inside the zone through GetRandomWalkablePosInZone. The
    /// motion flag chooses the controller, and that choice later decides which lookup in
    /// DestroyMonster and UpdateMstUnitPosition succeeds.
    /// </summary>
    public void CreateMonster(int zoneId,  int insId, int mstId, string assetPath, float sizeX, float sizeY, float scale, bool motion)
    {
        float posX, posY;
        GetRandomWalkablePosInZone(zoneId, out posX, out posY);
        Vector3 pos = new Vector3(posX, posY, DepthFilter.Filter(posY, size.y, ElementLayer.Normal));
        Vector3 s = new Vector3(scale, scale, scale);
        Vector2 objSize = new Vector2(sizeX, sizeY);
        SceneObjectMonster mst = new SceneObjectMonster(insId, assetPath, pos, s, Vector3.zero, objSize, 0.5f, ElementLayer.Normal);
        mst.motion = motion;
        mst.zoneId = zoneId;
        mst.monsterId = mstId;

        if (mst.motion)
        {
            _objectsDynamicController.AddSceneMstObject(mst);
        }
        else
        {
            _objectsStaticController.AddSceneMstObject(mst);
        }
    }

    /// <summary>
    /// Static controller first, then dynamic.
    /// </summary>
    public void DestroyMonster(int id)
    {
        if (!_objectsStaticController.RemoveSceneMstObject(id))
        {
            _objectsDynamicController.RemoveSceneMstObject(id);
        }
    }

    public void UpdateMstUnitPosition(int id, float x, float y)
    {
        if (!_objectsDynamicController.UpdateMstUnitPosition(id, x, y, this))
        {
            _objectsStaticController.UpdateMstUnitPosition(id, x, y, this);
        }
    }

    /// <summary>
    /// The caller supplies the position directly and z is derived from posY. The sizeX/sizeY pair
    /// fills the same constructor slot that holds the object size for players and monsters.
    /// </summary>
    public void CreateCommonObject(string objectTag, int insId, int itemId, string assetPath, float posX, float posY, float sizeX, float sizeY, float scale, bool motion, string usrData)
    {
        Vector3 pos = new Vector3(posX, posY, DepthFilter.Filter(posY, size.y, ElementLayer.Normal));
        Vector3 scaleVec = new Vector3(scale, scale, scale);
        Vector2 offset = new Vector2(sizeX, sizeY);
        SceneObjectCommon obj = new SceneObjectCommon(insId, assetPath, pos, scaleVec, Vector3.zero, offset, 0.5f, ElementLayer.Normal);
        obj.motion = motion;
        obj.itemId = itemId;
        obj.objectTag = objectTag;
        obj.userData = usrData;

        if (obj.motion)
        {
            _objectsDynamicController.AddSceneCommonObject(obj);
        }
        else
        {
            _objectsStaticController.AddSceneCommonObject(obj);
        }
    }

    public void DestroyCommonObject(string objectTag, int id)
    {
        if (!_objectsDynamicController.RemoveSceneCommonObject(objectTag, id))
        {
            _objectsStaticController.RemoveSceneCommonObject(objectTag, id);
        }
    }

    public void UpdateCommonUnitPosition(string objectTag, int id, float x, float y)
    {
        if (!_objectsDynamicController.UpdateCommonObjectUnitPosition(objectTag, id, x, y))
        {
            _objectsStaticController.UpdateCommonObjectUnitPosition(objectTag, id, x, y);
        }
    }

    public void GetRandomWalkablePosInZone(int zoneId, out float x, out float y)
    {
        // The default bounds span the whole map rectangle from position to position + size; they
        // are used when the zone id is unknown or no zones exist.
        float minX = position.x;
        float maxX = position.x + this.size.x;
        float minY = position.y;
        float maxY = position.y + this.size.y;

        SceneMstZoneData mstZone = null;
        if (_mstZoneDatas != null && _mstZoneDatas.TryGetValue(zoneId, out mstZone))
        {
            // The zone is centred on its cell with full extents trans[2] × trans[3]. Example:
            // centre (12, 17.5), trans[2] = 4, trans[3] = 2 gives x in [10, 14] and y in [16.5,
            // 18.5]; float Random.Range includes both ends.
            Vector2 pos = GetCellPositionByIndex((int)mstZone.trans[0], (int)mstZone.trans[1]);
            minX = pos.x - mstZone.trans[2] * 0.5f;
            maxX = pos.x + mstZone.trans[2] * 0.5f;
            minY = pos.y - mstZone.trans[3] * 0.5f;
            maxY = pos.y + mstZone.trans[3] * 0.5f;
        }

        // At most five random draws; each one passes or fails on its own.
        int tryTimes = 5;
        while (tryTimes-- > 0)
        {
            x = UnityEngine.Random.Range(minX, maxX);
            y = UnityEngine.Random.Range(minY, maxY);

            if (IsPositionReachable(x, y))
            {
                int r = 0;
                int c = 0;
                GetCellIndexByPositionForLua(x, y, out r, out c);
                // The int overload is chosen because r and c are ints. It also rejects cells
                // marked as ignored for path finding, which the float check above lets through.
                if (IsPositionReachable(r, c))
                {
                    return;
                }
                // 随机找一个周围能走的格子
                float findX = x;
                float findY = y;
                // A point in an ignored cell gets one random reachable neighbour, whose cell
                // centre becomes x, y. If none qualifies, x and y are reset to the drawn point and
                // the loop draws again.
                if (FindRandomNotBerrierAround(findX, findY, out x, out y))
                {
                    return;
                }
            }
        }

        // After five misses, the zone's centre cell position is returned. An unknown zone returns
        // the birth point.
        if (mstZone != null)
        {
            Vector2 zonePos = GetCellPositionByIndex((int)mstZone.trans[0], (int)mstZone.trans[1]);
            x = zonePos.x;
            y = zonePos.y;
        }
        else
        {
            x = _birthPoint.x;
            y = _birthPoint.y;
        }
    }

    /// <summary>
    /// Only controllers that exist now receive the detector, and a null detector leaves them as
    /// they were.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void SetDetector(IDetector detector)
    {
        _detector = detector;
        if (_objectsDynamicController != null && _detector != null)
        {
            _objectsDynamicController.SetDetector(_detector);
        }
        if (_objectsStaticController != null && _detector != null)
        {
            _objectsStaticController.SetDetector(_detector);
        }
    }

    /// <summary>
    /// TransformDetector.CreateDetector builds the detector from a GameObject and a size, and it is
    /// then handed to both controllers under the same rules as the overload above.
    /// </summary>
    public void SetDetector(GameObject go, float sizeX, float sizeY)
    {
        _detector = TransformDetector.CreateDetector(go, sizeX, sizeY);
        if (_objectsDynamicController != null && _detector != null)
        {
            _objectsDynamicController.SetDetector(_detector);
        }
        if (_objectsStaticController != null && _detector != null)
        {
            _objectsStaticController.SetDetector(_detector);
        }
    }

    public void GetCameraRange(out float minX, out float minY, out float maxX, out float maxY)
    {
        minX = _cameraRange[0];
        minY = _cameraRange[1];
        maxX = _cameraRange[2];
        maxY = _cameraRange[3];
    }

    /// <summary>
    /// Applied at once when both controllers exist; otherwise it is parked in _objectParent until
    /// CreateObjectController runs.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void SetObjectsParent(Transform parent)
    {
        if (_objectsDynamicController != null && _objectsStaticController != null)
        {
            _objectsDynamicController.SetObjectsParent(parent);
            _objectsStaticController.SetObjectsParent(parent);
        }
        else
        {
            _objectParent = parent;
        }
    }

    #region 高级API
    [LuaInterface.NoToLuaAttribute]
    public void OnEnter()
    {
    }

    /// <summary>
    /// Tears down Lua handlers, triggers, transmit points and groups, then clears and drops both
    /// controllers and clears SceneObjectManager. Afterwards Update skips the null controllers but
    /// still updates triggers and transmit objects.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void OnExit()
    {
        UnRegisterOnNpcHandler();
        UnRegisterOnPlayerHandler();
        UnRegisterMonsterHandler();
        UnRegisterObjectHandler();
        ClearTriggers();
        _sceneTransmitPoints.Clear();
        if (_sceneTransmitGroups != null)
        {
            _sceneTransmitGroups.Clear();
        }

        UnRegisterTransmitGroupsListener();

        if (_objectsStaticController != null)
        {
            _objectsStaticController.Clear();
            _objectsStaticController = null;
        }

        if (_objectsDynamicController != null)
        {
            _objectsDynamicController.Clear();
            _objectsDynamicController = null;
        }

        SceneObjectManager.Clear();
        _detector = null;
    }

    /// <summary>
    /// Does nothing before BuildScene. Order per frame: static controller, dynamic controller,
    /// SceneObjectManager, triggers, transmit groups, transmit points.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public void Update()
    {
        if (!_isBuilt)
        {
            return;
        }
        if (_objectsStaticController != null)
        {
            _objectsStaticController.Update(this);
        }
        if (_objectsDynamicController != null)
        {
            _objectsDynamicController.Update(this);
        }
        SceneObjectManager.Update();
        _triggers.Update();
        if (_sceneTransmitGroups != null)
        {
            _sceneTransmitGroups.Update();
        }
        _sceneTransmitPoints.Update();
    }
    #endregion
    /// <summary>
    /// If the clamped destination is reachable and not ignored, it is returned as is. Otherwise the
    /// move is slid along each axis: x is probed from pos along dir.x in 0.01 steps until blocked
    /// or len is covered, then pulled back by the step and r; y is then probed at that x. z is
    /// zeroed throughout.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public Vector3 MovePosDiff(Vector3 pos, Vector3 dest, float r)
    {
        // 保证高度为0和dest是有效位置

        pos.z = 0;
        dest.z = 0;

        // Clamping to [0, size] means a target off the map is first pulled onto its edge.
        dest.x = Mathf.Min(size.x, Mathf.Max(0, dest.x));
        dest.y = Mathf.Min(size.y, Mathf.Max(0, dest.y));

        if (IsPositionReachable(dest) && !IsIgnorePathFinding(dest))
        {
            return dest;
        }

        // 移动多少个格子总距离
        Vector3 v = dest - pos;
        float len = v.magnitude;
        // 方向
        Vector3 dir = v.normalized;

        // Probing starts r ahead of pos along the move direction, so the radius is accounted for
        // before the first check.
        float destX = pos.x + dir.x * r;
        float destY = pos.y + dir.y * r;

        float step = 0.01f;
        float vx = 0;
        float vy = 0;
        float distX = 0;
        // distX grows by the full step while x grows by step·dir.x, so each loop runs at most
        // about len/0.01 times; for len 10 that is 1000 checks per axis.
        while (distX < len)
        {
            if (!IsPositionReachable(destX, pos.y))
            {
                vx = step;
                break;
            }
            destX += step * dir.x;
            distX += step;
        }

        // Example: pos (0,0), dest (1,0), blocked from x = 0.5, r = 0.1. Probing starts at 0.1 and
        // stops at the first x at or past 0.5; subtracting 0.01 + 0.1 gives about 0.39. ClampPos
        // keeps the result from moving behind pos.x.
        destX = ClampPos(destX - dir.x * (vx + r), pos.x, dir.x);

        // The y probe runs at the x already chosen, so sliding along a wall in x still lets y
        // advance.
        float distY = 0;
        while (distY < len)
        {
            if (!IsPositionReachable(destX, destY))
            {
                vy = step;
                break;
            }
            destY += step * dir.y;
            distY += step;
        }

        destY = ClampPos(destY - dir.y * (vy + r), pos.y, dir.y);
        Vector3 result = new Vector3(destX, destY, dest.z);
        return result;
    }

    /// <summary>
    /// Keeps a pulled-back coordinate from crossing behind curPos against the move direction.
    /// Example: dir −1, curPos 5, pos 5.2 gives 5. A dir of 0 is handled like a positive direction.
    /// </summary>
    private float ClampPos(float pos, float curPos, float dir)
    {
        if (dir < 0)
        {
            if (pos > curPos)
            {
                return curPos;
            }
        }
        else
        {
            if (pos < curPos)
            {
                return curPos;
            }
        }

        return pos;
    }

    /// <summary>
    /// Same algorithm as the Vector3 overload, with plain floats and no z.
    /// </summary>
    public void MovePosDiff(float posX, float posY, float endX, float endY, float r, out float finalX, out float finalY)
    {
        endX = Mathf.Min(size.x, Mathf.Max(0, endX));
        endY = Mathf.Min(size.y, Mathf.Max(0, endY));

        if (IsPositionReachable(endX, endY) && !IsIgnorePathFinding(endX, endY))
        {
            finalX = endX;
            finalY = endY;
            return;
        }

        // 移动多少个格子总距离
        Vector2 v = new Vector2(endX - posX, endY - posY);
        float len = v.magnitude;
        // 方向
        Vector2 dir = v.normalized;

        float destX = posX + dir.x * r;
        float destY = posY + dir.y * r;

        float step = 0.01f;
        float vx = 0;
        float vy = 0;
        float distX = 0;
        while (distX < len)
        {
            if (!IsPositionReachable(destX, posY))
            {
                vx = step;
                break;
            }
            destX += step * dir.x;
            distX += step;
        }

        destX = ClampPos(destX - dir.x * (vx + r), posX, dir.x);

        float distY = 0;
        while (distY < len)
        {
            if (!IsPositionReachable(destX, destY))
            {
                vy = step;
                break;
            }
            destY += step * dir.y;
            distY += step;
        }

        finalX = destX;
        finalY = ClampPos(destY - dir.y * (vy + r), posY, dir.y);
    }

    ////////////////////////////////////////////////////////
    // 地图寻径
    ////////////////////////////////////////////////////////
    public override uint GetBarrierWidth()
    {
        // Path finding's width is the merged row count and its height is the column count.
        return (uint)numCellsRow;
    }

    public override uint GetBarrierHeight()
    {
        return (uint)numCellsCol;
    }

    /// <summary>
    /// Counts out-of-range cells and cells ignored for path finding as barriers, because the int
    /// IsPositionReachable rejects both.
    /// </summary>
    public override bool IsBarrier(int row, int col)
    {
        return !IsPositionReachable(row, col);
    }

    public override Vector2 GetPosition(int row, int col)
    {
        return GetCellPositionByIndex(row, col);
    }

    public override void GetMapIndex(Vector2 pos, ref int row, ref int col)
    {
        GetCellIndexByPosition(pos, ref row, ref col);
    }

    /// <summary>
    /// Needs a main player from AddMainPlayerUnit. Reads localPosition and returns the row in x and
    /// the column in y.
    /// </summary>
    public Vector2 GetMainPlayerGird()
    {
        Vector3 localPosition = _mainPlayer.gameObject.transform.localPosition;

        int mainPlayerRowNo = 0;
        int mainPlayerColNo = 0;
        GetCellIndexByPosition(new Vector2(localPosition.x, localPosition.y), ref mainPlayerRowNo, ref mainPlayerColNo);

        return new Vector2(mainPlayerRowNo, mainPlayerColNo);
    }

    /// <summary>
    /// When set, unit is asked twice in this order: first a veto, then an explicit allowance. Only
    /// when it gives neither does the target cell's barrier state decide. The source cell is not
    /// tested.
    /// </summary>
    public override bool CanCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol)
    {
        if (unit != null && unit.IsBarrier(fromRow, fromCol, toRow, toCol))
        {
            return false;
        }

        if (unit != null && unit.CanCellWalkThrough(fromRow, fromCol, toRow, toCol))
        {
            return true;
        }

        return !IsBarrier(toRow, toCol);
    }

    /// <summary>
    /// Only explicit pairs from BuildWalkableCells pass; everything else is false.
    /// </summary>
    public override bool IsCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol)
    {
        return IsCellsWalkable(fromRow, fromCol, toRow, toCol);
    }

    ////////////////////////////////////////////////////////
    // 地图的基础操作
    ////////////////////////////////////////////////////////
    #region 地图的基础操作
    [LuaInterface.NoToLuaAttribute]
    public bool IsIgnorePathFinding(int row, int col)
    {
        // Dynamic group ignore cells are checked before the static table. No range check is made
        // here; the float overload does its own.
        if (IsDynamicIngoreCell(row, col))
        {
            return true;
        }

        if (_ingorePathFindingCells == null)
        {
            return false;
        }

        return _ingorePathFindingCells.ContainsKey(row) && _ingorePathFindingCells[row].ContainsKey(col);
    }

    /// <summary>
    /// Positions are turned into clamped cell indices first; an index still out of range counts as
    /// ignored.
    /// </summary>
    public bool IsIgnorePathFinding(float x, float y)
    {
        int row = 0;
        int col = 0;
        GetCellIndexByPosition(x, y, ref row, ref col);
        if (row < 0 || row >= numCellsRow || col < 0 || col >= numCellsCol)
        {
            return true;
        }

        return IsIgnorePathFinding(row, col);
    }

    [LuaInterface.NoToLuaAttribute]
    public bool IsIgnorePathFinding(Vector2 pos)
    {
        return IsIgnorePathFinding(pos.x, pos.y);
    }

    [LuaInterface.NoToLuaAttribute]
    public bool IsPositionReachable(Vector2 pos)
    {
        return IsPositionReachable(pos.x, pos.y);
    }

    /// <summary>
    /// The bounds [0, size] are inclusive. Unlike the int overload, cells marked as ignored for
    /// path finding still count as reachable here; MovePosDiff and GetRandomWalkablePosInZone test
    /// that separately.
    /// </summary>
    public bool IsPositionReachable(float x, float y)
    {
        if (x < 0 || x > size.x || y < 0 || y > size.y)
        {
            return false;
        }

        int row = 0;
        int col = 0;
        GetCellIndexByPosition(x, y, ref row, ref col);
        if (row < 0 || row >= numCellsRow || col < 0 || col >= numCellsCol)
        {
            return false;
        }
        if (cellsType[row, col] == TerrainCellType.BARRIER)
        {
            return false;
        }
        if (IsDynamicBarrier(row, col))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A cell is reachable when it is neither a barrier nor ignored for path finding. Passing
    /// floats instead of ints selects the other overload, which has different rules.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public bool IsPositionReachable(int cellRow, int cellCol)
    {
        if (IsPositionBarrier(cellRow, cellCol))
        {
            return false;
        }

        return !IsIgnorePathFinding(cellRow, cellCol);
    }

    /// <summary>
    /// Indices outside the merged grid count as barriers, so neighbour searches at the map edge
    /// skip them.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public bool IsPositionBarrier(int cellRow, int cellCol)
    {
        if (cellRow < 0 || cellRow >= numCellsRow || cellCol < 0 || cellCol >= numCellsCol)
        {
            return true;
        }
        if (cellsType[cellRow, cellCol] == TerrainCellType.BARRIER)
        {
            return true;
        }
        if (IsDynamicBarrier(cellRow, cellCol))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True as soon as any group reports the cell; the cost grows with the number of groups.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public bool IsDynamicBarrier(int row, int col)
    {
        if (_dynamicGroups != null)
        {
            foreach (SceneBarrierGroups group in _dynamicGroups.Values)
            {
                if (group.IsBarrier(row, col))
                {
                    return true;
                }
            }
        }

        return false;
    }

    [LuaInterface.NoToLuaAttribute]
    public bool IsDynamicIngoreCell(int row, int col)
    {
        if (_dynamicGroups != null)
        {
            foreach (SceneBarrierGroups group in _dynamicGroups.Values)
            {
                if (group.IsIngoreCell(row, col))
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    ////////////////////////////////////////////////////////
    // 地图格子类型相关
    ////////////////////////////////////////////////////////
    #region 地图格子类型相关
    [LuaInterface.NoToLuaAttribute]
    public TerrainCellType GetCellTypeAtPosition(Vector2 pos)
    {
        return GetCellTypeAtPosition(pos.x, pos.y);
    }

    /// <summary>
    /// Same index formula as GetCellIndexByPosition, followed by a cellsType lookup, so the result
    /// always comes from a clamped index.
    /// </summary>
    public TerrainCellType GetCellTypeAtPosition(float x, float y)
    {
        float halfRow = cells[0] * 0.5f;
        int row = (int)cells[0];
        int col = (int)cells[1];

        float cellWidth = cellSize[0];
        float cellHeight = cellSize[1];

        Vector2 temp = new Vector2(x / cellWidth, y / cellHeight);
        float sum = col - temp.y;

        int r = (int)(sum + temp.x - halfRow);
        int c = (int)(sum - temp.x + halfRow);

        c = Mathf.Max(0, c);
        c = Mathf.Min((col - 1), c);
        r = Mathf.Max(0, r);
        r = Mathf.Min((row - 1), r);
        return cellsType[r, c];
    }

    /// <summary>
    /// No range check; indices outside cellsType throw IndexOutOfRangeException.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public TerrainCellType GetCellTypeByIndex(int cellRow, int cellCol)
    {
        return cellsType[cellRow, cellCol];
    }
    #endregion

    ////////////////////////////////////////////////////////
    // 格子位置相关
    ////////////////////////////////////////////////////////
    #region 格子位置相关
    // 根据位置获取格子索引
    [LuaInterface.NoToLuaAttribute]
    public void GetCellIndexByPosition(Vector2 pos, ref int cellRow, ref int cellCol)
    {
        // With p = pos / cellSize, sum = cells.y − p.y, row = sum + p.x − cells.x/2 and col = sum
        // − p.x + cells.x/2, both clamped. Example: cells (4,4), cellSize (2,1), pos (4,2): p =
        // (2,2), sum = 2, row = 2, col = 2.
        Vector2 temp = pos;
        float halfRow = cells[0] * 0.5f;
        int row = (int)cells[0];
        int col = (int)cells[1];

        float cellWidth = cellSize[0];
        float cellHeight = cellSize[1];

        Vector2 p = new Vector2(temp.x / cellWidth, temp.y / cellHeight);
        float sum = col - p.y;

        // The int cast truncates toward zero, so −0.5 becomes 0 before clamping. Example: pos
        // (0,5) with the values above gives sum −1, row −3 clamped to 0, and col 1.
        cellRow = (int)(sum + p.x - halfRow);
        cellCol = (int)(sum - p.x + halfRow);

        cellCol = Mathf.Max(0, cellCol);
        cellCol = Mathf.Min((col - 1), cellCol);
        cellRow = Mathf.Max(0, cellRow);
        cellRow = Mathf.Min((row - 1), cellRow);
    }

    [LuaInterface.NoToLuaAttribute]
    public void GetCellIndexByPosition(float posX, float posY, ref int cellRow, ref int cellCol)
    {
        Vector2 temp = new Vector2(posX, posY);
        float halfRow = cells[0] * 0.5f;
        int row = (int)cells[0];
        int col = (int)cells[1];

        float cellWidth = cellSize[0];
        float cellHeight = cellSize[1];

        Vector2 p = new Vector2(temp.x / cellWidth, temp.y / cellHeight);
        float sum = col - p.y;

        cellRow = (int)(sum + p.x - halfRow);
        cellCol = (int)(sum - p.x + halfRow);

        cellCol = Mathf.Max(0, cellCol);
        cellCol = Mathf.Min((col - 1), cellCol);
        cellRow = Mathf.Max(0, cellRow);
        cellRow = Mathf.Min((row - 1), cellRow);
    }

    /// <summary>
    /// Same computation with out parameters; it is the index lookup reachable from Lua, since the
    /// ref overloads carry NoToLuaAttribute.
    /// </summary>
    public void GetCellIndexByPositionForLua(float posX, float posY, out int cellRow, out int cellCol)
    {
        Vector2 temp = new Vector2(posX, posY);
        float halfRow = cells[0] * 0.5f;
        int row = (int)cells[0];
        int col = (int)cells[1];

        float cellWidth = cellSize[0];
        float cellHeight = cellSize[1];

        Vector2 p = new Vector2(posX / cellWidth, posY / cellHeight);
        float sum = col - p.y;

        cellRow = (int)(sum + p.x - halfRow);
        cellCol = (int)(sum - p.x + halfRow);

        cellCol = Mathf.Max(0, cellCol);
        cellCol = Mathf.Min((col - 1), cellCol);
        cellRow = Mathf.Max(0, cellRow);
        cellRow = Mathf.Min((row - 1), cellRow);
    }

    [LuaInterface.NoToLuaAttribute]
    public Vector2 GetCellPositionByIndex(int cellRow, int cellCol)
    {
        // Both branches reduce to x = position.x + (row − col)·cellSize.x/2 and y = position.y −
        // (row + col + 1)·cellSize.y/2. Example: position (10,20), cellSize (2,1), row 3, col 1
        // gives (12, 17.5).
        Vector2 position = new Vector2();

        if (cellCol <= cellRow)
        {
            position.x = this.position.x + Mathf.Abs(cellCol - cellRow) * cellSize.x * 0.5f;
            position.y = this.position.y - cellSize.y / 2 - cellCol * cellSize.y / 2f - cellRow * cellSize.y / 2f;
        }
        else if (cellCol > cellRow)
        {
            position.x = this.position.x - Mathf.Abs(cellCol - cellRow) * cellSize.x * 0.5f;
            position.y = this.position.y - cellSize.y / 2 - cellCol * cellSize.y / 2f - cellRow * cellSize.y / 2f;
        }

        return position;
    }

    /// <summary>
    /// The same cell centre as the Vector2 overload, through out parameters. The neighbour searches
    /// below use this overload.
    /// </summary>
    public void GetCellPositionByIndex(int cellRow, int cellCol, out float x, out float y)
    {
        if (cellCol <= cellRow)
        {
            x = this.position.x + Mathf.Abs(cellCol - cellRow) * cellSize.x * 0.5f;
            y = this.position.y - cellCol * cellSize.y / 2 - cellSize.y / 2 - cellRow * cellSize.y / 2;
        }
        else
        {
            x = this.position.x - Mathf.Abs(cellCol - cellRow) * cellSize.x * 0.5f;
            y = this.position.y - cellCol * cellSize.y / 2 - cellSize.y / 2 - cellRow * cellSize.y / 2;
        }
    }

    /// <summary>
    /// Returns false at the first missing level; a pair is accepted only when all four keys exist.
    /// </summary>
    [LuaInterface.NoToLuaAttribute]
    public bool IsCellsWalkable(int fromRow, int fromCol, int toRow, int toCol)
    {
        if (_walkableCells == null)
        {
            return false;
        }
        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> cellRows = null;
        if (!_walkableCells.TryGetValue(fromRow, out cellRows))
        {
            return false;
        }
        Dictionary<int, Dictionary<int, bool>> cellCols = null;
        if (!cellRows.TryGetValue(fromCol, out cellCols))
        {
            return false;
        }
        Dictionary<int, bool> toCells = null;
        if (!cellCols.TryGetValue(toRow, out toCells))
        {
            return false;
        }

        return toCells.ContainsKey(toCol);
    }
    #endregion

    ////////////////////////////////////////////////////////
    // 格子位置相关
    ////////////////////////////////////////////////////////
    #region 格子位置相关
    public bool FindNotBerrierAround(float x, float y, out float findX, out float findY)
    {
        // 确定点所在格子
        int rowNo = 0;
        int colNo = 0;
        GetCellIndexByPosition(x, y, ref rowNo, ref colNo);

        // Takes the first reachable neighbour in SceneUtils.aroundInfo order and returns that
        // cell's centre. The start cell itself is not tested.
        for (int i = 0; i < 8; i++)
        {
            int newRowNo = rowNo + SceneUtils.aroundInfo[i, 0];
            int newColNo = colNo + SceneUtils.aroundInfo[i, 1];

            if (!IsPositionReachable(newRowNo, newColNo))
            {
                continue;
            }

            GetCellPositionByIndex(newRowNo, newColNo, out findX, out findY);
            return true;
        }

        findX = x;
        findY = y;
        return false;
    }

    public bool FindRandomNotBerrierAround(float x, float y, out float findX, out float findY)
    {
        // The neighbours are drawn without repeats: each pass picks a random remaining slot and
        // removes it, so each of the eight is tried at most once. Example: drawing slot 3 of 8
        // tests aroundInfo[3], and slot 3 then holds the former index 4.
        List<int> list = new List<int>(8);
        for (int i = 0; i < 8; ++i)
        {
            list.Add(i);
        }

        int rowNo = 0;
        int colNo = 0;
        GetCellIndexByPosition(x, y, ref rowNo, ref colNo);

        int count = list.Count;
        while (count > 0)
        {
            // Integer Random.Range excludes its upper bound, so rand stays within the shrinking
            // list.
            int rand = UnityEngine.Random.Range(0, count);
            int newRowNo = rowNo + SceneUtils.aroundInfo[list[rand], 0];
            int newColNo = colNo + SceneUtils.aroundInfo[list[rand], 1];

            list.RemoveAt(rand);
            count--;

            if (!IsPositionReachable(newRowNo, newColNo))
            {
                continue;
            }

            GetCellPositionByIndex(newRowNo, newColNo, out findX, out findY);
            return true;
        }

        findX = x;
        findY = y;

        return false;
    }

    /// <summary>
    /// The candidates kept are the reachable neighbours of the destination cell. The one whose cell
    /// position is nearest pos wins, and dest is returned when none qualify.
    /// </summary>
    public bool FindNotBerrierAroundNearest(float posX, float posY, float destX, float destY, out float findX, out float findY)
    {
        List<int> rows = null;
        List<int> cols = null;

        int rowNo = 0;
        int colNo = 0;
        GetCellIndexByPosition(destX, destY, ref rowNo, ref colNo);

        for (int i = 0; i < 8; i++)
        {
            int newRow = rowNo + SceneUtils.aroundInfo[i, 0];
            int newCol = colNo + SceneUtils.aroundInfo[i, 1];

            if (IsPositionReachable(newRow, newCol))
            {
                // Both lists are created together, so they are either both null or both filled
                // with the same count.
                if (rows == null) rows = new List<int>();
                if (cols == null) cols = new List<int>();
                rows.Add(newRow);
                cols.Add(newCol);
            }
        }

        if (cols != null && rows != null)
        {
            // Distances are compared squared. A tie keeps the neighbour found first, and the final
            // index test can only fail if no candidate beat infinity.
            float minDistance = float.PositiveInfinity;
            int minIdxRow = -1;
            int minIdxCol = -1;

            for (int i = 0, n = cols.Count; i < n; ++i)
            {
                float newX, newY;
                GetCellPositionByIndex(rows[i], cols[i], out newX, out newY);

                float deltaX = newX - posX;
                float deltaY = newY - posY;
                float distance = deltaX * deltaX + deltaY * deltaY;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    minIdxRow = rows[i];
                    minIdxCol = cols[i];
                }
            }

            if (minIdxRow != -1 && minIdxCol != -1)
            {
                    GetCellPositionByIndex(minIdxRow, minIdxCol, out findX, out findY);
                    return true;
            }
        }

        findX = destX;
        findY = destY;

        return false;
    }
    #endregion

    ////////////////////////////////////////////////////////
    // 初始化场景信息
    ////////////////////////////////////////////////////////
    #region 初始化场景信息
    private void CalculatePosition(SceneData[] sceneDatas)
    {
        // The x and y minima are taken independently, so the origin may combine values from two
        // different entries.
        float minPosX = float.MaxValue;
        float minPosY = float.MaxValue;

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].position[0] < minPosX)
            {
                minPosX = sceneDatas[i].position[0];
            }

            if (sceneDatas[i].position[1] < minPosY)
            {
                minPosY = sceneDatas[i].position[1];
            }
        }

        position = new Vector2(minPosX, minPosY);

        // Example: with position (2, 0), cos and sin are about 0.7071, giving start (1.414, 1.414)
        // and end (2.828, 2.828), since the y terms vanish.
        angle = Mathf.Atan(1f);
        startX = position.x * Mathf.Cos(angle) - position.y * Mathf.Sin(angle);
        startY = position.x * Mathf.Sin(angle) + position.y * Mathf.Cos(angle);
        endX = position.x * 2 * Mathf.Cos(angle) - position.y / 2 * Mathf.Sin(angle);
        endY = position.x * 2 * Mathf.Sin(angle) + position.y / 2 * Mathf.Cos(angle);
    }

    private void CalculateCameraRange(SceneData[] sceneDatas)
    {
        // The maxima start at 0 and the minima at float.MaxValue. Example: ranges (0,0,10,8) and
        // (5,−2,20,6) give [0, −2, 20, 8]; all-negative maxima would still report 0.
        float maxPosX = 0;
        float maxPosY = 0;
        float minPosX = float.MaxValue;
        float minPosY = float.MaxValue;

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].camRanges[2] > maxPosX)
            {
                maxPosX = sceneDatas[i].camRanges[2];
            }
            if (sceneDatas[i].camRanges[3] > maxPosY)
            {
                maxPosY = sceneDatas[i].camRanges[3];
            }
            if (sceneDatas[i].camRanges[0] < minPosX)
            {
                minPosX = sceneDatas[i].camRanges[0];
            }
            if (sceneDatas[i].camRanges[1] < minPosY)
            {
                minPosY = sceneDatas[i].camRanges[1];
            }
        }

        _cameraRange = new float[] { minPosX, minPosY, maxPosX, maxPosY };
    }

    /// <summary>
    /// A later entry can set the flag but cannot clear it.
    /// </summary>
    private void CalculatePreloadAll(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].preloadAll)
            {
                preloadAll = sceneDatas[i].preloadAll;
            }
        }
    }

    private void CalculateDimension(SceneData[] sceneDatas)
    {
        // Example: two entries of size (40,20) at (0,0) and (40,0) have row offsets 0 and 0 and
        // column offsets 0 and 1. After adding 1 these are 1 and 2, each is passed through
        // GetNearestCeilToPowOf4, and the larger result becomes blocksDimension.
        if (sceneDatas.Length > 1)
        {
            int maxHOffset = -1;
            int maxVOffset = -1;
            for (int i = 0; i < sceneDatas.Length; ++i)
            {
                int hoffset = (int)(sceneDatas[i].position[1] / sceneDatas[i].size[1]);
                int voffset = (int)(sceneDatas[i].position[0] / sceneDatas[i].size[0]);
                if (hoffset > maxHOffset)
                {
                    maxHOffset = hoffset;
                }
                if (voffset > maxVOffset)
                {
                    maxVOffset = voffset;
                }
            }
            maxHOffset++;
            maxVOffset++;

            maxHOffset = SceneUtils.GetNearestCeilToPowOf4(maxHOffset);
            maxVOffset = SceneUtils.GetNearestCeilToPowOf4(maxVOffset);
            blocksDimension = Mathf.Max(maxHOffset, maxVOffset);
        }
        else
        {
            blocksDimension = 1;
        }
        int rows = (int)cells.x;
        int cols = (int)cells.y;
        numCellsRow = blocksDimension * rows;
        numCellsCol = blocksDimension * cols;
    }

    /// <summary>
    /// _triggers is always created, even without data, so the trigger methods work on an empty map.
    /// A duplicate triggerId across entries makes Dictionary.Add throw ArgumentException.
    /// </summary>
    protected void BuildTriggers(SceneData[] sceneDatas)
    {
        _triggers = new SceneTriggers();
        _triggersData = new Dictionary<int, SceneTriggerData>();

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].triggers != null)
            {
                for (int j = 0; j < sceneDatas[i].triggers.Length; ++j)
                {
                    _triggersData.Add(sceneDatas[i].triggers[j].triggerId, sceneDatas[i].triggers[j]);
                }
            }
        }
    }

    /// <summary>
    /// Created lazily on the first entry that has nodes; a duplicate id across entries throws.
    /// </summary>
    protected void BuildPositionNodes(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            if (sceneDatas[i].positionNodes != null)
            {
                if (_positionNodes == null)
                {
                    _positionNodes = new Dictionary<int, ScenePositionNodeData>();
                }
                for (int j = 0; j < sceneDatas[i].positionNodes.Length; j++)
                {
                    _positionNodes.Add(sceneDatas[i].positionNodes[j].id, sceneDatas[i].positionNodes[j]);
                }
            }
        }
    }

    /// <summary>
    /// Always created, so the zone lookups never see a null table after BuildScene. A duplicate
    /// zoneId throws.
    /// </summary>
    protected void BuildMonstersZone(SceneData[] sceneDatas)
    {
        _mstZoneDatas = new Dictionary<int, SceneMstZoneData>();

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].mstZones != null)
            {
                for (int j = 0; j < sceneDatas[i].mstZones.Length; ++j)
                {
                    _mstZoneDatas.Add(sceneDatas[i].mstZones[j].zoneId, sceneDatas[i].mstZones[j]);
                }
            }
        }
    }

    /// <summary>
    /// Each point's cell centre is computed once here. trans[2] and trans[3] go to
    /// SceneTransmitPoints unchanged, and a duplicate toSceneId throws.
    /// </summary>
    protected void BuildTransmitPoints(SceneData[] sceneDatas)
    {
        _sceneTransmitPoints = new SceneTransmitPoints();
        _sceneTransmitPointsData = new Dictionary<int, SceneTransmitPointData>();
        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].transmitPoint != null)
            {
                for (int j = 0; j < sceneDatas[i].transmitPoint.Length; ++j)
                {
                    var point = sceneDatas[i].transmitPoint[j];
                    Vector2 cellPos = GetCellPositionByIndex((int)point.trans[0], (int)point.trans[1]);
                    _sceneTransmitPoints.AddTransmitPoints(point.toSceneId, cellPos.x, cellPos.y, point.trans[2], point.trans[3]);
                    _sceneTransmitPointsData.Add(point.toSceneId, point);
                }
            }
        }
    }

    protected void BuildTransmitGroups(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].transmitGroup != null)
            {
                for (int j = 0; j < sceneDatas[i].transmitGroup.Length; ++j)
                {
                    var group = sceneDatas[i].transmitGroup[j];
                    if (_sceneTransmitGroups == null)
                    {
                        _sceneTransmitGroups = new SceneTransmitGroups();
                    }
                    // The id is offset by 10000 times the entry index, so id 3 in the entry at
                    // index 1 becomes 10003. trans[0..7] are passed in order.
                    _sceneTransmitGroups.AddTransmitGroups(group.id + i * 10000, group.trans[0], group.trans[1], group.trans[2], group.trans[3], group.trans[4], group.trans[5], group.trans[6], group.trans[7]);
                    if (_sceneTransmitGroupsData == null)
                    {
                        _sceneTransmitGroupsData = new List<SceneTransmitGroupData>();
                    }
                    _sceneTransmitGroupsData.Add(group);
                }
            }
        }

        // Registers this map for group events; it has an effect only when some entry defined
        // groups.
        SetTransmitGroupsListener(this);
    }

    /// <summary>
    /// Ids run from 1 in encounter order across all entries. zone[0..1] is the centre, zone[2..3]
    /// the size, and zone[4] is passed to Calculate.
    /// </summary>
    protected void BuildPathRects(SceneData[] sceneDatas)
    {
        int id = 1;

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].pathZones != null)
            {
                for (int j = 0; j < sceneDatas[i].pathZones.Length; ++j)
                {
                    var zone = sceneDatas[i].pathZones[j];
                    if (_pathRects == null)
                    {
                        _pathRects = new List<ScenePathRect>();
                    }
                    Rect r;
                    // The size must be set before the centre: the Rect.center setter moves the
                    // rect keeping its size. For zone (10,10,4,2) this gives x 8..12 and y 9..11;
                    // the other order would give 10..14.
                    r = new Rect();
                    r.size = new Vector2(zone.zone[2], zone.zone[3]);
                    r.center = new Vector2(zone.zone[0], zone.zone[1]);
                    ScenePathRect scenePathRect = new ScenePathRect();
                    scenePathRect.id = id;
                    id++;
                    scenePathRect.Calculate(r, zone.zone[4]);
                    _pathRects.Add(scenePathRect);
                }
            }
        }
        SetTransmitGroupsListener(this);
    }


    /// <summary>
    /// Cells not covered by any entry keep the enum's zero value.
    /// </summary>
    protected void CreateTerrainCells(SceneData[] sceneDatas)
    {
        cellsType = new TerrainCellType[this.numCellsRow, this.numCellsCol];

        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            int r = (int)(sceneDatas[i].position[1] / sceneDatas[i].size[1]);
            int c = (int)(sceneDatas[i].position[0] / sceneDatas[i].size[0]);
            for (int j = 0; j < sceneDatas[i].cellTypes.Length; ++j)
            {
                // cellTypes is read row by row with cells[1] columns, then shifted by the entry's
                // block offset. Example: cells (4,4), block r 0, c 1, j 5 gives local (1,1) and
                // global (1,5).
                int row = j / sceneDatas[i].cells[1];
                int col = j % sceneDatas[i].cells[1];
                int mainIndexRow = r * sceneDatas[i].cells[0] + row;
                int mainIndexCol = c * sceneDatas[i].cells[1] + col;
                cellsType[mainIndexRow, mainIndexCol] = (TerrainCellType)sceneDatas[i].cellTypes[j];

                // Ignore cells are matched on global indices, and the whole list is scanned for
                // every cell. A cell listed twice makes Dictionary.Add throw.
                if (sceneDatas[i].ignPdCells != null)
                {
                    for (int k = 0; k < sceneDatas[i].ignPdCells.Length; ++k)
                    {
                        if (sceneDatas[i].ignPdCells[k].row == mainIndexRow && sceneDatas[i].ignPdCells[k].col == mainIndexCol)
                        {
                            if (_ingorePathFindingCells == null)
                            {
                                _ingorePathFindingCells = new Dictionary<int, Dictionary<int, bool>>();
                            }
                            Dictionary<int, bool> cols = null;
                            if (!_ingorePathFindingCells.TryGetValue(mainIndexRow, out cols))
                            {
                                cols = new Dictionary<int, bool>();
                                _ingorePathFindingCells.Add(mainIndexRow, cols);
                            }

                            cols.Add(mainIndexCol, true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both controllers share the map's centre and size, for example position (0,−20) with size
    /// (40,20) gives centre (20,−10), as well as the same 0.05 value and depth.
    /// </summary>
    private void CreateObjectController()
    {
        Vector2 center = new Vector2(this.position.x + this.size.x * 0.5f, this.position.y + this.size.y * 0.5f);
        _objectsStaticController = new SceneObjectController(center, size, 0.05f, depth);
        _objectsDynamicController = new SceneObjectController(center, size, 0.05f, depth);

        // Both controllers always report to the same listener.
        if (_objectListener == null)
        {
            _objectsStaticController.SetObjectListener(this);
            _objectsDynamicController.SetObjectListener(this);
        }
        else
        {
            _objectsStaticController.SetObjectListener(_objectListener);
            _objectsDynamicController.SetObjectListener(_objectListener);
        }

        // Applies a parent given to SetObjectsParent before the controllers existed.
        if(_objectParent != null)
        {
            _objectsStaticController.SetObjectsParent(_objectParent);
            _objectsDynamicController.SetObjectsParent(_objectParent);
            _objectParent = null;
        }
    }

    /// <summary>
    /// BuildDepthAreas runs first and sets hasDepthArea; AddSceneUnit and AddMainPlayerUnit read
    /// that flag once units appear.
    /// </summary>
    protected void BuildTree(SceneData[] sceneDatas)
    {
        BuildDepthAreas(sceneDatas);
        BuildElements(sceneDatas);
        BuildNpcs(sceneDatas);
        BuildTmx(sceneDatas);
    }

    private void BuildElements(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            SceneElementData[] elements = sceneDatas[i].elements;
            for (int j = 0; j < elements.Length; j++)
            {
                // trans layout: [0..1] cell row and column, [2..4] rotation, [5..7] scale, [8..9]
                // offset in units of scale, and [10..11] extra texture scale.
                Vector2 cellPos = GetCellPositionByIndex((int)elements[j].trans[0], (int)elements[j].trans[1]);
                Vector3 pos = new Vector3(cellPos.x, cellPos.y, DepthFilter.Filter(cellPos.y, size.y, (ElementLayer)elements[j].layer, elements[j].zOrder));
                Vector3 rot = new Vector3(elements[j].trans[2], elements[j].trans[3], elements[j].trans[4]);
                Vector3 sca = new Vector3(elements[j].trans[5], elements[j].trans[6], elements[j].trans[7]);
                // The offset uses the scale before the texture factors below are applied.
                Vector2 off = new Vector2(elements[j].trans[8] * sca.x, elements[j].trans[9] * sca.y);
                if (SceneUtils.IsElementTexture(elements[j].assetPath))
                {
                    sca.x *= elements[j].trans[10];
                    sca.y *= elements[j].trans[11];
                    // Texture elements are built with zero rotation, so trans[2..4] affect only
                    // non-texture elements.
                    SceneObjectTexture obj = new SceneObjectTexture(elements[j].assetPath, SceneUtils.DefaultElementPrefab, pos, sca, Vector3.zero, off, elements[j].center, (ElementLayer)elements[j].layer);
                    _objectsStaticController.AddSceneObject(obj);
                }
                else
                {
                    SceneObjectElement obj = new SceneObjectElement(elements[j].assetPath, pos, sca, rot, off, elements[j].center, (ElementLayer)elements[j].layer);
                    obj.movement = elements[j].move;
                    obj.movementSpdX = elements[j].moveSpeedX;
                    obj.movementSpdY = elements[j].moveSpeedY;
                    _objectsStaticController.AddSceneObject(obj);
                }
            }
        }
    }

    /// <summary>
    /// area layout as read: [0..1] position, [3..5] rotation, [6..7] scale in x and y, which also
    /// serve as the offset. Any area sets hasDepthArea.
    /// </summary>
    private void BuildDepthAreas(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            if (sceneDatas[i].depthAreas != null)
            {
                foreach (var depthArea in sceneDatas[i].depthAreas)
                {
                    Vector3 pos = new Vector3(depthArea.area[0], depthArea.area[1], 0);
                    Vector3 rot = new Vector3(depthArea.area[3], depthArea.area[4], depthArea.area[5]);
                    // The z scale is DepthFilter.cameraDepth × 3, or 4200 when cameraDepth is
                    // zero.
                    Vector3 sca = new Vector3(depthArea.area[6], depthArea.area[7], DepthFilter.cameraDepth == 0 ? 4200 : DepthFilter.cameraDepth * 3);
                    Vector2 off = new Vector2(depthArea.area[6], depthArea.area[7]);
                    SceneObjectDepthArea obj = new SceneObjectDepthArea(SceneUtils.DefaultDepthAreaPrefab, pos, sca, rot, off, 0, ElementLayer.None);
                    obj.line = depthArea.line;
                    _objectsStaticController.AddSceneObject(obj);
                    hasDepthArea = true;
                }
            }
        }
    }

    private void BuildTiles(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            for (int j = 0; j < sceneDatas[i].tiles[0]; j++)
            {
                for (int k = 0; k < sceneDatas[i].tiles[1]; k++)
                {
                    string terrainPath = SceneUtils.GetTilePrefabsRelativeGameAssetPath(sceneDatas[i].sceneName, j, k);
                    Vector3 pos = new Vector3(sceneDatas[i].position[0] + sceneDatas[i].tileSize[0] * k + sceneDatas[i].tileSize[0] * 0.5f,
                                               sceneDatas[i].position[1] + sceneDatas[i].tileSize[1] * j + sceneDatas[i].tileSize[1] * 0.5f,
                                               0);
                    Vector3 scale = new Vector3(sceneDatas[i].tileSize[0], sceneDatas[i].tileSize[1], 1);
                    Vector2 offsetSize = new Vector2(sceneDatas[i].tileSize[0], sceneDatas[i].tileSize[1]);
                    SceneObjectBase terrainObject = new SceneObjectTerrain(terrainPath, pos, scale, Vector3.zero, offsetSize, 0, ElementLayer.Terrain);
                    _objectsStaticController.AddSceneObject(terrainObject);
                }
            }
        }
    }

    /// <summary>
    /// One tmx object per entry, placed at the entry's 3D position; this map is passed to it.
    /// </summary>
    private void BuildTmx(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            string tmxPath = SceneUtils.GetTmxPrefabsRelativeGameAssetPath(sceneDatas[i].sceneName);
            SceneObjectTmx tmxObject = new SceneObjectTmx(tmxPath, new Vector3(sceneDatas[i].position[0], sceneDatas[i].position[1], sceneDatas[i].position[2]), Vector3.one, Vector3.zero, new Vector2(16, 8), 0, ElementLayer.None, this);
            _objectsStaticController.AddSceneObject(tmxObject);
        }
    }

    private void BuildMask(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            int cellWidth = sceneDatas[0].cells[0];
            int cellHeight = sceneDatas[0].cells[1];
            for (int j = 0; j < cellWidth; j++)
            {
                for (int k = 0; k < cellHeight; k++)
                {
                    int n = j * cellWidth + k;
                    Vector2 cellPos = GetCellPositionByIndex(j, k);
                    string maskPath = SceneUtils.GetMaskPrefabAssetPath();
                    SceneObjectMask mask = new SceneObjectMask(n, maskPath, new Vector2(j, k), new Vector3(cellPos.x, cellPos.y, 0), Vector3.one, Vector3.zero, Vector2.one, 0, ElementLayer.Overlay);
                    _objectsStaticController.AddMaskObject(mask);
                }
            }
        }
    }

    private void BuildAirWalls(SceneData[] sceneDatas)
    {
        int index = 0;
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            if (sceneDatas[i].airWalls == null)
            {
                continue;
            }
            for (int j = 0; j < sceneDatas[i].airWalls.Length; j++)
            {
                Vector3 pos = new Vector3(sceneDatas[i].airWalls[j].trans[0], sceneDatas[i].airWalls[j].trans[1], sceneDatas[i].airWalls[j].trans[2]);
                Vector3 sca = new Vector3(sceneDatas[i].airWalls[j].trans[3], sceneDatas[i].airWalls[j].trans[4], sceneDatas[i].airWalls[j].trans[5]);
                Vector3 rot = new Vector3(sceneDatas[i].airWalls[j].trans[6], sceneDatas[i].airWalls[j].trans[7], sceneDatas[i].airWalls[j].trans[8]);
                Vector2 off = new Vector2(5, 5);
                SceneObjectBase obj = new SceneObjectBase(SceneUtils.DefaultAirWallPrefab[sceneDatas[i].airWalls[j].type], pos, rot, sca, off, 0, ElementLayer.None);
                obj.objName = index.ToString();
                index++;
                _objectsStaticController.AddSceneObject(obj);
            }
        }
    }

    /// <summary>
    /// 构建可以走的阻挡通道
    /// </summary>
    /// <param name="sceneDatas"></param>
    protected void BuildWalkableCells(SceneData[] sceneDatas)
    {
        // Cell lists are pairs of local (row, col) values shifted to global indices. Example:
        // block r 1, c 0, cells (4,4) turns local (2,3) into (6,3). Both directions are stored, so
        // IsCellsWalkable is symmetric.
        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].walkableCells == null)
            {
                continue;
            }

            int r = (int)(sceneDatas[i].position[1] / sceneDatas[i].size[1]);
            int c = (int)(sceneDatas[i].position[0] / sceneDatas[i].size[0]);

            for (int j = 0; j < sceneDatas[i].walkableCells.Length; j++)
            {
                int fromRow = r * sceneDatas[i].cells[0] + sceneDatas[i].walkableCells[j].fromRow;
                int fromCol = c * sceneDatas[i].cells[1] + sceneDatas[i].walkableCells[j].fromCol;

                // The loop advances by two, so cells needs an even length.
                for (int k = 0; k < sceneDatas[i].walkableCells[j].cells.Length; k += 2)
                {
                    int toRow = r * sceneDatas[i].cells[0] + sceneDatas[i].walkableCells[j].cells[k];
                    int toCol = c * sceneDatas[i].cells[1] + sceneDatas[i].walkableCells[j].cells[k + 1];

                    AddWalkableCells(fromRow, fromCol, toRow, toCol);
                    AddWalkableCells(toRow, toCol, fromRow, fromCol);
                }
            }
        }
    }

    /// <summary>
    /// Groups with the same groupId in different entries merge into one SceneBarrierGroups. Cell
    /// and ignore lists are local (row, col) pairs shifted by the entry's block offset.
    /// </summary>
    protected void BuildDyanmicGroups(SceneData[] sceneDatas)
    {
        for (int i = 0; i < sceneDatas.Length; ++i)
        {
            if (sceneDatas[i].dynGroups == null)
            {
                continue;
            }

            if (_dynamicGroups == null)
            {
                _dynamicGroups = new Dictionary<int, SceneBarrierGroups>();
            }

            int r = (int)(sceneDatas[i].position[1] / sceneDatas[i].size[1]);
            int c = (int)(sceneDatas[i].position[0] / sceneDatas[i].size[0]);

            for (int j = 0; j < sceneDatas[i].dynGroups.Length; j++)
            {
                SceneBarrierGroups group = null;
                // The first entry that mentions a groupId creates the group, and later ones add to
                // it.
                if (!_dynamicGroups.TryGetValue(sceneDatas[i].dynGroups[j].groupId, out group))
                {
                    group = new SceneBarrierGroups();
                    group.groupId = sceneDatas[i].dynGroups[j].groupId;
                    _dynamicGroups.Add(group.groupId, group);
                }

                if (sceneDatas[i].dynGroups[j].cells != null)
                {
                    for (int k = 0; k < sceneDatas[i].dynGroups[j].cells.Length; k += 2)
                    {
                        int row = r * sceneDatas[i].cells[0] + sceneDatas[i].dynGroups[j].cells[k];
                        int col = c * sceneDatas[i].cells[1] + sceneDatas[i].dynGroups[j].cells[k + 1];
                        group.AddCell(row, col);
                    }
                }

                if (sceneDatas[i].dynGroups[j].airWalls != null)
                {
                    for (int k = 0; k < sceneDatas[i].dynGroups[j].airWalls.Length; k++)
                    {
                        if (sceneDatas[i].dynGroups[j].airWalls[k].cellsIngore != null)
                        {
                            for (int t = 0; t < sceneDatas[i].dynGroups[j].airWalls[k].cellsIngore.Length; t += 2)
                            {
                                int row = r * sceneDatas[i].cells[0] + sceneDatas[i].dynGroups[j].airWalls[k].cellsIngore[t];
                                int col = c * sceneDatas[i].cells[1] + sceneDatas[i].dynGroups[j].airWalls[k].cellsIngore[t + 1];
                                group.AddCellIngore(row, col);
                            }
                        }
                        group.AddAirWall(sceneDatas[i].dynGroups[j].airWalls[k].airWall);
                    }
                }
            }
        }
    }

    /// <summary>
    /// trans layout: [0..2] position, [3..5] scale, [6..8] rotation. The constructor takes rotation
    /// before scale, and the groupId tag lets the static controller remove the walls again.
    /// </summary>
    private void BuildDynamicAirWalls(int groupId, SceneAirWall airWall)
    {
        Vector3 pos = new Vector3(airWall.trans[0], airWall.trans[1], airWall.trans[2]);
        Vector3 sca = new Vector3(airWall.trans[3], airWall.trans[4], airWall.trans[5]);
        Vector3 rot = new Vector3(airWall.trans[6], airWall.trans[7], airWall.trans[8]);
        Vector2 off = new Vector2(5, 5);
        SceneObjectDynamicAirWall obj = new SceneObjectDynamicAirWall(groupId, SceneUtils.DefaultAirWallPrefab[airWall.type], pos, rot, sca, off, 0, ElementLayer.None);
        _objectsStaticController.AddAirWallObject(obj);
    }

    /// <summary>
    /// Levels are created lazily, and the final indexer assignment makes a repeated pair harmless.
    /// </summary>
    private void AddWalkableCells(int fromRow, int fromCol, int toRow, int toCol)
    {
        if (_walkableCells == null)
        {
            _walkableCells = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>>();
        }

        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> cellRows = null;
        if (!_walkableCells.TryGetValue(fromRow, out cellRows))
        {
            cellRows = new Dictionary<int, Dictionary<int, Dictionary<int, bool>>>();
            _walkableCells.Add(fromRow, cellRows);
        }

        Dictionary<int, Dictionary<int, bool>> cellCols = null;
        if (!cellRows.TryGetValue(fromCol, out cellCols))
        {
            cellCols = new Dictionary<int, Dictionary<int, bool>>();
            cellRows.Add(fromCol, cellCols);
        }

        Dictionary<int, bool> toCells = null;
        if (!cellCols.TryGetValue(toRow, out toCells))
        {
            toCells = new Dictionary<int, bool>();
            cellCols.Add(toRow, toCells);
        }

        toCells[toCol] = true;
    }

    /// <summary>
    /// NPCs with func 0 are spawned immediately; the rest wait in _npcs for CreateNpc(int). A
    /// duplicate id among the waiting ones throws.
    /// </summary>
    private void BuildNpcs(SceneData[] sceneDatas)
    {
        _npcs = new Dictionary<int, SceneNpcData>();
        for (int i = 0; i < sceneDatas.Length; i++)
        {
            SceneNpcData[] npcs = sceneDatas[i].npcs;
            for (int j = 0; j < npcs.Length; j++)
            {
                if (npcs[j].func == 0)
                {
                    CreateNpc(npcs[j]);
                }
                else
                {
                    _npcs.Add(npcs[j].npcId, npcs[j]);
                }
            }
        }
    }

    /// <summary>
    /// trans layout: [0..1] cell row and column, [2..4] rotation, [5..7] scale, [8..9] offset in
    /// units of scale, and optionally [10..12] the HUD offset. The Lua model callback can replace
    /// the asset path here.
    /// </summary>
    private void CreateNpc(SceneNpcData npcData)
    {
        Vector2 cellPos = GetCellPositionByIndex((int)npcData.trans[0], (int)npcData.trans[1]);
        Vector3 pos = new Vector3(cellPos[0], cellPos[1], DepthFilter.Filter(cellPos[1], size.y, ElementLayer.Normal));
        Vector3 rot = new Vector3(npcData.trans[2], npcData.trans[3], npcData.trans[4]);
        Vector3 sca = new Vector3(npcData.trans[5], npcData.trans[6], npcData.trans[7]);
        Vector2 off = new Vector2(npcData.trans[8] * sca.x, npcData.trans[9] * sca.y);

        string insAssetPath = null;
        if (_onNpcModel != null)
        {
            if (_onNpcObj != null)
            {
                insAssetPath = _onNpcModel.Invoke<LuaInterface.LuaTable, int, string>(_onNpcObj, npcData.npcId);
            }
            else
            {
                insAssetPath = _onNpcModel.Invoke<int, string>(npcData.npcId);
            }
        }
        if (string.IsNullOrEmpty(insAssetPath))
        {
            insAssetPath = npcData.assetPath;
        }
        SceneObjectNpc obj = new SceneObjectNpc(npcData.npcId, insAssetPath, pos, sca, rot, off, npcData.center, ElementLayer.Normal);
        // An NPC counts as moving only with a non-null path list and a positive speed, and that
        // choice sends it to the dynamic controller.
        obj.motion = npcData.paths != null && npcData.moveSpeed > 0;
        if (npcData.trans.Length > 12)
        {
            obj.hudOffset = new Vector3(npcData.trans[10], npcData.trans[11], npcData.trans[12]);
        }
        if (obj.motion)
        {
            _objectsDynamicController.AddSceneNpcObject(obj, npcData.paths, npcData.moveSpeed, npcData.reverse);
        }
        else
        {
            _objectsStaticController.AddSceneNpcObject(obj, npcData.paths, npcData.moveSpeed, npcData.reverse);
        }
    }
    #endregion
}
