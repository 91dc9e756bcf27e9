/*
 * Builds a scene from loaded scene data, then streams scene objects' GameObjects in and out as a
 * detector moves, and keeps per-kind registries of units. WholeSceneEx runs the base builders over
 * _sceneDatas in a fixed order and then drops that data. SceneObjectBase holds an object's
 * transform values and bounds. When shown, it gets and retains a Resource, builds a GameObject
 * through SceneObjectManager once the load is done, and hands both back when hidden.
 * SceneObjectController keeps a quadtree. On a throttled refresh, Update collects the objects the
 * quadtree reports for the detector, hides those that dropped out and shows the new ones. The add
 * and remove methods keep the listener, the quadtree and the dictionaries in step, and the
 * subclasses set up the new GameObject in OnResourcesLoadDone.
 */
using System;
using System.Collections.Generic;
using Framework;
using UnityEngine;

public class WholeSceneEx : WholeScene
{

    public WholeSceneEx()
    {
    }

    /// <summary>
    /// Returns one tile prefab path per cell, row by row for each scene piece: tiles[0] rows by
    /// tiles[1] columns. For example, tiles {2,3} gives six paths in the order
    /// (0,0),(0,1),(0,2),(1,0),(1,1),(1,2). Call it before BuildScene, because BuildScene sets
    /// _sceneDatas to null and the Length read here would then throw.
    /// </summary>
    public List<string> GetTerrainResources()
    {
        var list = new List<string>();
        for (var i = 0; i < _sceneDatas.Length; i++)
        {
            for (var cellRow = 0; cellRow < _sceneDatas[i].tiles[0]; cellRow++)
            {
                for (var cellCol = 0; cellCol < _sceneDatas[i].tiles[1]; cellCol++)
                {
                    var assetGameName = SceneUtils.GetTilePrefabsRelativeGameAssetPath(_sceneDatas[i].sceneName, cellRow, cellCol);
                    list.Add(assetGameName);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Runs every builder over the same scene data in the listed order, then drops the data and
    /// marks the scene built before the first Update.
    /// </summary>
    public void BuildScene()
    {
        BuildTriggers(_sceneDatas);
        BuildPositionNodes(_sceneDatas);
        BuildMonstersZone(_sceneDatas);
        BuildTransmitPoints(_sceneDatas);
        BuildTransmitGroups(_sceneDatas);
        CreateTerrainCells(_sceneDatas);
        BuildWalkableCells(_sceneDatas);
        BuildDyanmicGroups(_sceneDatas);
        BuildPathRects(_sceneDatas);
        BuildTree(_sceneDatas);

        // After this, _sceneDatas is gone, so GetTerrainResources and a second BuildScene no
        // longer have any scene data to work on.
        _sceneDatas = null;
        _isBuilt = true;
        Update();
    }

    protected void CreateTerrainCells(SceneData[] sceneDatas)
    {
        // The base's grid: cellTypes row-major per piece at the piece's block offset, with the
        // ignore-path-finding cells.
        base.CreateTerrainCells(sceneDatas);
    }
}




/// <summary>
/// Base for all scene objects
/// </summary>
public class SceneObjectBase : ISceneObject
{

    protected Vector3 _position;        //对象在世界中的坐标
    protected Vector3 _scale;           //对象的缩放系数
    protected Vector3 _rotate;          //对象的旋转欧拉角
    protected Rect    _bounds;          //对象用于检测是否可见的包围盒
    /// <summary>
    /// Key handed to SceneObjectManager both to load the resource and to get and return the
    /// GameObject.
    /// </summary>
    public string assetPath;
    /// <summary>
    /// When not empty, this replaces the name of the instantiated GameObject.
    /// </summary>
    public string objName;
    
    protected LinkedListNode<ISceneObject>  _linkListNode;      //在ObjectController's List中的node
    protected QuadTreeNode                  _treeNode;          //在quadtree中的node
    protected Framework.Resource           _resource;//加载的资源句柄
    protected GameObject                    _gameObject;        //对象在Unity中的GameObject
    protected bool                          _isVisible;         //对象是否可见

    /// <summary>
    /// Parent given to OnVisible, stored because the GameObject may only be created later when the
    /// load completes.
    /// </summary>
    protected Transform _parent;
    /// <summary>
    /// Read by OnResourcesLoadDone to release a resource whose load finishes after destruction; the
    /// controller also skips destroyed objects when showing or hiding.
    /// </summary>
    protected bool _isDestroyed;
    /// <summary>
    /// Required before a GameObject is hidden, since OnInVisible asks it for the objects parent.
    /// </summary>
    protected SceneObjectController _controller;
    
    /// <summary>
    /// The bounds are centred at position.x horizontally and at position.y plus size.y times
    /// sizeCenter vertically. For example, position (10,4), size (2,6) and sizeCenter 0.5 give a
    /// centre of (10,7), so the rect spans x 9..11 and y 4..10. A sizeCenter of 0 centres the rect
    /// on the position itself.
    /// </summary>
    public SceneObjectBase(string assetPath,Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer layer)
    {
        _sizeCenter = sizeCenter;
        this.assetPath = assetPath;
        _position = position;
        _rotate = rotate;
        _scale = scale;
        _elementLayer = layer;
        _bounds = new Rect();
        _bounds.size = size;
        _bounds.center=new Vector2(_position.x, _position.y + size.y * _sizeCenter);
    }

    public GameObject GetGameObject()
    {
        return _gameObject;
    }

    public Rect Bounds
    {
        get { return _bounds; }
    }

    public bool IsVisible
    {
        get { return _isVisible; }
    }

    public Vector3 Position
    {
        get { return _position; }
    }

    public Vector3 Scale
    {
        get { return _scale; }
    }

    public Vector3 Rotation
    {
        get { return _rotate; }
    }

    public bool IsDestroyed
    {
        get { return _isDestroyed; }
        set { _isDestroyed = value; }
    }


    /// <summary>
    /// The first time it is shown, the object requests the resource with a load callback and also
    /// calls OnResourcesLoadDone directly. An already finished load therefore builds the GameObject
    /// now, while for a pending load the IsDone check makes the direct call do nothing. Returns
    /// false on every path.
    /// </summary>
    public virtual bool OnVisible(Transform parent)
    {
        _isVisible = true;
        _parent = parent;

        if (_gameObject == null)
        {
            if (_resource == null)
            {
                _resource = SceneObjectManager.GetResource(assetPath, OnResourcesLoadDone);
                // This Retain is paired with the Release in OnInVisible, or in OnResourcesLoadDone
                // on failure or destruction.
                _resource.Retain();
            }
            OnResourcesLoadDone(_resource);
        }
        else
        { 
            // An object that still holds its GameObject is only re-activated; no resource is
            // requested.
            _gameObject.SetActive(true);
        }
        return false;
    }

    /// <summary>
    /// _isVisible is cleared first, so a load that completes afterwards does not create a
    /// GameObject.
    /// </summary>
    public virtual void OnInVisible()
    {
        _isVisible = false;
        if (_gameObject != null)
        {
            var objParent = _controller.GetObjectsParent();
            // The GameObject is moved back under the controller's objects parent before it is
            // handed to DelGameObject, undoing any re-parenting done in OnResourcesLoadDone.
            if (_gameObject.transform.parent != objParent)
            {
                _gameObject.transform.parent = objParent;
            }

            SceneObjectManager.DelGameObject(assetPath, _gameObject);
            _gameObject = null;
        }
        if (_resource != null)
        {
            _resource.Release();
            _resource = null;
        }
    }

    public LinkedListNode<ISceneObject> GetLinkedListNode()
    {
        return _linkListNode;
    }

    public void SetLinkedListNode(LinkedListNode<ISceneObject> node)
    {
        _linkListNode = node;
    }

    public QuadTreeNode GetTreeNode()
    {
        return _treeNode;
    }

    public void SetTreeNode(QuadTreeNode node)
    {
        _treeNode = node;
    }

    /// <summary>
    /// Only x and y change; z keeps its old value, and an existing GameObject's transform is not
    /// moved here. The bounds are recomputed with the constructor's formula. If they leave the
    /// current quadtree node, the object is taken out of that node and re-added through the
    /// controller, which may also show it at once. Without a controller it stays out of the tree
    /// with no node.
    /// </summary>
    public void SetPosition(float x, float y)
    {
        _position.x = x;
        _position.y = y;
        _bounds.center = new Vector2(_position.x, _position.y + _bounds.size.y * _sizeCenter);

        if ( _treeNode!=null)
        {
            if (!(_treeNode.IsContains(this)))
            {
                var node = _treeNode;
                node.Remove(this);
                _treeNode = null;
                if ( _controller !=null )
                {
                    _controller.AddSceneObject(this);
                }
            }
        }

    }

    public SceneObjectController GetController()
    {
        return _controller;
    }

    public void SetController(SceneObjectController controller)
    {
        _controller = controller;
    }

    /// <summary>
    /// Uses the stored _resource, not the res argument. Nothing happens until the load is done and
    /// the object is visible. On success it creates and places the GameObject; on failure it
    /// releases the resource, so the next OnVisible requests it again.
    /// </summary>
    protected virtual void OnResourcesLoadDone(Resource res)
    {
        if( _isDestroyed)
        {
            if (_resource != null)
            {
                _resource.Release();
                _resource = null;
            }
            return;
        }
        if ( _resource!=null)
        {
            if ( _resource.IsDone)
            {
                if ( _isVisible)
                {
                    if ( _resource.IsSuccess)
                    {
                        _gameObject = SceneObjectManager.NewGameObject(assetPath);
                        if (_gameObject != null)
                        {
                            _gameObject.SetActive(true);
                            if (_parent != null)
                            {
                                _gameObject.transform.parent = _parent;
                            }

                            _gameObject.transform.position = _position;       //设置完坐标后，跟本身Prefab上的坐标不重合了
                            _gameObject.transform.localScale = _scale; //缩放
                            _gameObject.transform.eulerAngles = _rotate;//旋转
                            if ( !string.IsNullOrEmpty(objName))
                            {
                                _gameObject.name = objName;
                            }
                            AdjustLayer();
                        }


                    }
                    else
                    {
                        _resource.Release();
                        _resource = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the layer to a sorting order: LowerGround -3000 draws below Terrain -2000, which draws
    /// below Ground -1000, which draws below Overlay 0. Any other layer keeps the prefab's order.
    /// </summary>
    protected void AdjustLayer()
    {
        if (_elementLayer == ElementLayer.Terrain)
        {
            GoUtil.SetSortingOrder(_gameObject, -2000, true);
        }
        else if (_elementLayer == ElementLayer.LowerGround)
        {
            GoUtil.SetSortingOrder(_gameObject, -3000, true);
        }
        else if (_elementLayer == ElementLayer.Ground)
        {
            GoUtil.SetSortingOrder(_gameObject, -1000, true);
        }
        else if (_elementLayer == ElementLayer.Overlay)
        {
            GoUtil.SetSortingOrder(_gameObject, 0, true);
        }

    }


    /// <summary>
    /// Fraction of the bounds height that the bounds centre sits above position.y.
    /// </summary>
    protected float _sizeCenter;
    protected ElementLayer _elementLayer;
}


public class SceneObjectCommon : SceneObjectBase
{
    /// <summary>
    /// First key in the controller's common-object registry and the prefix of the GameObject's
    /// name.
    /// </summary>
    public string objectTag;
    public string userData;
    public int itemId;
    /// <summary>
    /// Second registry key under objectTag; with the tag it forms the name, for example tag "door"
    /// and id 7 give "door_7".
    /// </summary>
    public int objectId;
    public bool motion;

    public SceneObjectCommon(int objectId,string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
        : base(assetPath, position, scale,rotate, size,sizeCenter, elementLayer)
    {
        this.objectId = objectId;
    }

    /// <summary>
    /// Passes a null parent, so the base does not attach the GameObject anywhere.
    /// </summary>
    public override bool OnVisible(Transform parent)
    {
        base.OnVisible(null);

        return false;
    }

    /// <summary>
    /// The listener is told before the base hands back the GameObject, so it can still reach it.
    /// </summary>
    public override void OnInVisible()
    {
        if (_controller != null && _controller.objectListener!=null)
        {
            _controller.objectListener.OnObjectInVisible(this);
        }
        base.OnInVisible();
    }


    /// <summary>
    /// Runs after the base has built the GameObject. Only when a listener exists does it notify the
    /// listener, zero the local x and y under whatever parent the GameObject then has, and rename
    /// it, overriding objName.
    /// </summary>
    protected override void OnResourcesLoadDone(Framework.Resource res)
    {
        base.OnResourcesLoadDone(res);
        if (_gameObject != null)
        {
            if (_controller != null && _controller.objectListener != null)
            {
                _controller.objectListener.OnObjectVisible(this);
                if (_gameObject.transform.parent != null)
                    _gameObject.transform.localPosition = new Vector3(0,0,_position.z); 

                _gameObject.name = objectTag + "_" + objectId.ToString();

            }
        }
    }
}



/// <summary>
/// Owns the quadtree of scene objects, decides which objects the current detector can see, and
/// keeps the registries of units.
/// </summary>
public class SceneObjectController
{
    private QuadTree _quadTree;
    /// <summary>
    /// Seconds accumulated toward the next refresh. It starts at the maximum so that the first
    /// moving frame already refreshes: with a maximum of 0.2, the first deltaTime pushes it past
    /// 0.2.
    /// </summary>
    private float _refreshTime;
    /// <summary>
    /// Detector position at the last refresh. It starts at (0,0), so a detector sitting exactly
    /// there gets no refresh until it moves.
    /// </summary>
    private Vector2 _oldRefreshPosition;

    private List<ISceneObject> _visibleObjects = new List<ISceneObject>();// list of objects that are already marked 'visible'
    /// <summary>
    /// Filled by TriggerHandle during a quadtree Trigger and emptied by HandlesObjs in the same
    /// refresh.
    /// </summary>
    private List<ISceneObject> _currVisibleObjects = new List<ISceneObject>();
    private List<ISceneObject> _outOfBoundsObjects = new List<ISceneObject>();// Temporary list to mark objects visible, that are out of bounds
    /// <summary>
    /// Cached so each Trigger call reuses one delegate instead of converting the method group
    /// again.
    /// </summary>
    private TriggerHandle _triggerHandle;
    private float _maxRefreshTime;
    private IDetector _currentDetector;

    /// <summary>
    /// Parent passed to OnVisible, and the place where SceneObjectBase.OnInVisible returns
    /// GameObjects.
    /// </summary>
    private Transform _objectsParent;

    private Dictionary<int, SceneObjectNpc> _npcs;
    private Dictionary<string, SceneObjectPlayer> _players;
    private Dictionary<int, SceneObjectMonster> _monsters;
    private Dictionary<int, List<SceneObjectDynamicAirWall>> _airWalls;
    private Dictionary<string, Dictionary<int, SceneObjectCommon>> _commonObjects;
    private Dictionary<int, SceneObjectMask> _mask;

    public IObjectListener objectListener;

    /// <summary>
    /// The quadtree depth is 5 unless given.
    /// </summary>
    public SceneObjectController(Vector2 center,Vector2 size,float maxRefreshTime,int quadTreeDepth = 5)
    {
        _quadTree = new QuadTree(center,size,quadTreeDepth);
        _triggerHandle = TriggerHandle;
        _maxRefreshTime = maxRefreshTime;
        _refreshTime = maxRefreshTime;
    }

    public void SetObjectsParent(Transform parent)
    {
        _objectsParent = parent;
    }

    public Transform GetObjectsParent()
    {
        return _objectsParent;
    }

    public void SetObjectListener(IObjectListener objectListener)
    {
        this.objectListener = objectListener;
    }

    /// <summary>
    /// The detector and listener are cleared first, so hiding objects below sends no listener
    /// callbacks. Visible objects are hidden and flagged destroyed. Registered objects are only
    /// flagged, which makes a load still in flight release its resource when it completes. The
    /// dictionaries themselves are not emptied. With the quadtree gone, later AddSceneObject calls
    /// do nothing.
    /// </summary>
    public void Clear()
    {
        _currentDetector = null;
        objectListener = null;
        if (_quadTree!=null)
        {
            _quadTree.Clear();
            _quadTree = null;
        }
        _triggerHandle = null;

        for (var i = 0; i < _visibleObjects.Count; i++)
        {
            _visibleObjects[i].OnInVisible();
            _visibleObjects[i].IsDestroyed = true;
        }

        if ( _npcs!=null)
        {
            foreach (var kv in _npcs)
            {
                kv.Value.IsDestroyed = true;
            }
        }

        if ( _airWalls!=null)
        {
            foreach (var kv1 in _airWalls)
            {
                var list = kv1.Value;
                for(var i=0;i< list.Count;i++)
                {
                    list[i].IsDestroyed = true;
                }
            }
        }

        if (_players != null)
        {
            foreach( var kv in  _players)
            {
                kv.Value.IsDestroyed = true;
            }
        }

        if (_monsters != null)
        {
            foreach (var kv in _monsters)
            {
                kv.Value.IsDestroyed = true;
            }
        }

        if (_commonObjects != null)
        {
            foreach (var kv in _commonObjects)
            {
               var _commonObject = kv.Value;
               foreach (var kv1 in _commonObject)
               {
                    kv1.Value.IsDestroyed = true;
               }
            }
        }

        _visibleObjects.Clear();
        _currVisibleObjects.Clear();
        _outOfBoundsObjects.Clear();
        RemoveMaskObject();
    }


    #region Scene Objects

    /// <summary>
    /// Does nothing once Clear has dropped the quadtree, or for a null object.
    /// </summary>
    public void AddSceneObject( ISceneObject obj )
    {
        if (_quadTree == null|| obj == null)
        {
            return;
        }
        _quadTree.Add(obj);
        obj.SetController(this);
        // While a detector is set, an added object that the detector reaches is shown at once.
        if ( _currentDetector!=null && !obj.IsVisible && _currentDetector.IsDetected(obj.Bounds))
        {
            OnObjectVisible(obj);
        }
    }

    /// <summary>
    /// Masks are keyed by obj.Index. A second mask with an existing Index is still shown and listed
    /// as visible, but the dictionary keeps the first one.
    /// </summary>
    public void AddMaskObject( SceneObjectMask obj)
    {
        obj.SetController( this );
        // Masks are shown at once and never go into the quadtree, so the detector never finds
        // them: its next refresh hides them, as RemoveMaskObject and Clear do.
        OnObjectVisible(obj);

        if (_mask == null)
        {
            _mask = new Dictionary<int, SceneObjectMask>();
        }

        SceneObjectMask data = null;
        if (!_mask.TryGetValue(obj.Index, out data))
        {
            _mask.Add(obj.Index, obj);
        }

    }

    /// <summary>
    /// Reads _mask using the loop counter as the key, that is keys 0 through Count-1, hides each
    /// one, then empties the dictionary.
    /// </summary>
    public void RemoveMaskObject()
    {
        if (_mask == null)
        {
            return;
        }

        for (int i = 0; i < _mask.Count; i++)
        {
            _mask[i].OnInVisible();
        }

        _mask.Clear();
    }

    /// <summary>
    /// Walls are grouped by groupId so that RemoveAirWalls can drop a whole group at once.
    /// </summary>
    public void AddAirWallObject( SceneObjectDynamicAirWall obj)
    {
        AddSceneObject(obj);
        if (_airWalls == null)
        {
            _airWalls = new Dictionary<int, List<SceneObjectDynamicAirWall>>();
        }
        List<SceneObjectDynamicAirWall> list = null;
        if ( !_airWalls.TryGetValue(obj.groupId,out list))
        {
            list = new List<SceneObjectDynamicAirWall>();
            _airWalls.Add(obj.groupId, list);
        }
        list.Add(obj);
    }


    /// <summary>
    /// Each wall is hidden, flagged destroyed and taken out of its tree node. A wall still in
    /// _visibleObjects stays there until the next refresh, where HandlesObjs skips it as destroyed;
    /// OnObjectVisible will not show it again.
    /// </summary>
    public void RemoveAirWalls(int groupId )
    {
        if ( _airWalls!=null )
        {
            List<SceneObjectDynamicAirWall> list = null;
            if ( _airWalls.TryGetValue(groupId,out list))
            {
                for (var i = 0; i < list.Count; i++)
                {
                    list[i].OnInVisible();
                    list[i].IsDestroyed = true;
                    var node = list[i].GetTreeNode();
                    if (node != null)
                    {
                        node.Remove(list[i]);
                    }
                }
                _airWalls.Remove(groupId);
            }
        }
    }

    #endregion

    #region NPC

    /// <summary>
    /// The listener is told and the quadtree is updated before the dictionary Add. A duplicate
    /// npcId therefore throws from Dictionary.Add only after those steps have run.
    /// </summary>
    public void AddSceneNpcObject(SceneObjectNpc obj, SceneNpcPath[] paths, float moveSpeed, bool reverse)
    {
        if (objectListener != null)
        {
            objectListener.OnNpcCreated(obj, paths, moveSpeed, reverse);
        }
        AddSceneObject(obj);

        if (_npcs == null)
        {
            _npcs = new Dictionary<int, SceneObjectNpc>();
        }

        _npcs.Add(obj.npcId, obj);
    }

    /// <summary>
    /// Hides the NPC before telling the listener, then flags it destroyed so a pending load
    /// releases its resource. Returns false for an unknown id.
    /// </summary>
    public bool RemoveSceneNpcObject( int id)
    {
        SceneObjectNpc n = GetNpcObject(id);
        if ( n!=null)
        {
            n.OnInVisible();
            if( objectListener!=null)
            {
                objectListener.OnNpcDestroyed(n);
            }
            n.IsDestroyed = true;
            QuadTreeNode node = n.GetTreeNode();
            if (node != null)
            {
                node.Remove(n);
            }
            _npcs.Remove(id);
            return true;
        }
        return false;
    }

    public SceneObjectNpc GetNpcObject(int id)
    {
        if (_npcs != null)
        {
            SceneObjectNpc targetObj = null;
            if (_npcs.TryGetValue(id, out targetObj))
            {
                return targetObj;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false when no NPC has this id; otherwise the result of UpdateUnitPosition.
    /// </summary>
    public bool UpdateNpcUnitPosition(int npcId, float x, float y)
    {
        SceneObjectNpc obj = GetNpcObject(npcId);
        return UpdateUnitPosition(obj, x, y);
    }
    #endregion

    #region Mst

    public void AddSceneMstObject(SceneObjectMonster obj )
    {
        if ( objectListener!=null)
        {
            objectListener.OnMonsterCreated(obj);
        }
        AddSceneObject(obj);

        if (_monsters == null )
        {
            _monsters = new Dictionary<int, SceneObjectMonster>();
        }

        // A duplicate objectId throws here, after the listener and the quadtree have already taken
        // the monster.
        _monsters.Add(obj.objectId, obj);
    }

    public bool RemoveSceneMstObject(int id)
    {
        SceneObjectMonster n = GetMstObject(id);
        if (n != null)
        {
            n.OnInVisible();
            if (objectListener != null)
            {
                objectListener.OnMonsterDestroyed(n);
            }
            n.IsDestroyed = true;
            QuadTreeNode node = n.GetTreeNode();
            if (node != null)
            {
                node.Remove(n);
            }

            _monsters.Remove(id);
            return true;
        }
        return false;
    }

    public SceneObjectMonster GetMstObject(int id)
    {
        if (_monsters != null)
        {
            SceneObjectMonster targetObj = null;
            if (_monsters.TryGetValue(id, out targetObj))
            {
                return targetObj;
            }
        }
        return null;
    }

    public bool UpdateMstUnitPosition(int mstId, float x, float y, WholeScene ws)
    {
        SceneObjectMonster obj = GetMstObject(mstId);
        return UpdateUnitPosition(obj, x, y);
    }

    #endregion


    #region Common


    /// <summary>
    /// Groups are created per objectTag on demand. The same objectId may appear under different
    /// tags, but a repeat within one tag throws at Add.
    /// </summary>
    public void AddSceneCommonObject(SceneObjectCommon obj)
    {
        if (objectListener != null)
        {
            objectListener.OnObjectCreated(obj);
        }
        AddSceneObject(obj);

        if (_commonObjects == null)
        {
            _commonObjects = new Dictionary<string, Dictionary<int, SceneObjectCommon>>();
        }
        Dictionary<int, SceneObjectCommon> kindObjects = null;
        if (!_commonObjects.TryGetValue(obj.objectTag,out kindObjects))
        {
            kindObjects = new Dictionary<int, SceneObjectCommon>();
            _commonObjects.Add(obj.objectTag, kindObjects);
        }
        kindObjects.Add(obj.objectId, obj);
    }

    /// <summary>
    /// For common objects the listener hears OnObjectInVisible from the override of OnInVisible
    /// first, then OnObjectDestroyed.
    /// </summary>
    public bool RemoveSceneCommonObject(string tag, int id)
    {
        SceneObjectCommon n = GetCommonObject(tag, id);
        if (n != null)
        {
            n.OnInVisible();
            if (objectListener != null)
            {
                objectListener.OnObjectDestroyed(n);
            }
            n.IsDestroyed = true;
            QuadTreeNode node = n.GetTreeNode();
            if (node != null)
            {
                node.Remove(n);
            }

            // The tag lookup here cannot fail, because GetCommonObject just found the object under
            // it; an emptied tag group is kept.
            _commonObjects[tag].Remove(id);
            return true;
        }
        return false;
    }

    public SceneObjectCommon GetCommonObject(string tag, int id)
    {
        if (_commonObjects != null)
        {
            Dictionary<int, SceneObjectCommon> kindObjects = null;
            if (_commonObjects.TryGetValue(tag, out kindObjects))
            {
                SceneObjectCommon targetObj = null;
                kindObjects.TryGetValue(id,out targetObj);
                return targetObj;
            }
        }
        return null;
    }

    public bool UpdateCommonObjectUnitPosition(string tag, int id, float x, float y)
    {
        SceneObjectCommon obj = GetCommonObject(tag, id);
        return UpdateUnitPosition(obj, x, y);

    }
    #endregion

    #region mask
    public void AddSceneMaskObject(SceneObjectMask obj)
    {
    }
    #endregion


    #region Net Player


    public void AddScenePlayerObject(SceneObjectPlayer obj)
    {
        if (objectListener != null)
        {
            objectListener.OnPlayerCreated(obj);
        }
        AddSceneObject(obj);

        if (_players == null)
        {
            _players = new Dictionary<string, SceneObjectPlayer>();
        }

        // A playerId that is already present throws here, after the listener and the quadtree have
        // taken the player.
        _players.Add(obj.playerId, obj);

    }

    public bool RemoveScenePlayerObject(string id)
    {
        SceneObjectPlayer n = GetPlayerObject(id);
        if (n != null)
        {
            n.OnInVisible();
            if (objectListener != null)
            {
                objectListener.OnPlayerDestroyed(n);
            }
            n.IsDestroyed = true;
            QuadTreeNode node = n.GetTreeNode();
            if (node != null)
            {
                node.Remove(n);
            }

            _players.Remove(id);
            return true;
        }
        return false;
    }

    public SceneObjectPlayer GetPlayerObject(string id)
    {
        if (_players != null)
        {
            SceneObjectPlayer targetObj = null;
            if (_players.TryGetValue(id, out targetObj))
            {
                return targetObj;
            }
        }
        return null;
    }

    public bool UpdatePlayerUnitPosition(string id, float x, float y)
    {
        SceneObjectPlayer obj = GetPlayerObject(id);
        return UpdateUnitPosition(obj, x, y);

    }
    #endregion


    /// <summary>
    /// Moves the object, then asks its tree node whether the current detector triggers it, and
    /// brings the visible list in line. A listed object that is no longer triggered is removed and
    /// hidden; an unlisted one that is triggered is shown. With no detector, nothing counts as
    /// triggered, so a listed object is hidden. Returns false only when obj is null.
    /// </summary>
    protected bool UpdateUnitPosition(SceneObjectBase obj,float x,float y)
    {
        if (obj != null)
        {
            obj.SetPosition(x, y);


            bool serverTrigger = false;
            if (_currentDetector != null && _quadTree != null)
            {
                QuadTreeNode node = obj.GetTreeNode();
                if (node != null)
                {
                    serverTrigger = node.IsTriggered(_currentDetector, obj);
                }
            }

            // List.Contains is a linear scan over every visible object.
            if (_visibleObjects.Contains(obj))
            {
                if (!serverTrigger)
                {
                    _visibleObjects.Remove(obj);
                    if (obj.IsVisible)
                    {
                        obj.OnInVisible();
                    }
                }
            }
            else
            {
                if (serverTrigger)
                {
                    OnObjectVisible(obj);
                }
            }

            return true;
        }
        return false;
    }

    public void SetDetector( IDetector detector)
    {
        _currentDetector = detector;
    }

    /// <summary>
    /// Works only while a detector is set and its position differs from the one at the last
    /// refresh, so time accumulates only on frames where the detector has moved. For example, with
    /// a maximum of 0.25 and frames of 0.1 seconds, the third moving frame reaches 0.3 and
    /// refreshes. A detector that stops after a refresh causes no further refreshes.
    /// </summary>
    public void Update(WholeScene ws)
    {
        if ( _currentDetector == null )
        {
            return;
        }

        if (_oldRefreshPosition != _currentDetector.Position)
        {
            HandlesMask(ws);
            _refreshTime += Time.deltaTime;
            if (_refreshTime > _maxRefreshTime)
            {
                _oldRefreshPosition = _currentDetector.Position;
                _refreshTime = 0;
                // The quadtree reports each triggered object through TriggerHandle into
                // _currVisibleObjects, which HandlesObjs then compares with the previous set.
                _quadTree.Trigger(_currentDetector, _triggerHandle);
                HandlesObjs();
            }
        }
    }

    private void TriggerHandle(ISceneObject obj)
    {
        _currVisibleObjects.Add(obj);
    }

    /// <summary>
    /// The player's grid position is truncated to int toward zero before each mask is queried;
    /// masks are read with the loop counter as the key.
    /// </summary>
    private void HandlesMask( WholeScene ws )
    {
        if (_mask != null)
        {
            for (int i = 0; i < _mask.Count; i++)
            {
                var gird = new Vector2Int(0, 0);
                var posInMask = new Vector2Int(0, 0);
                Vector2 v = ws.GetMainPlayerGird();
                var isOnView = _mask[i].isOnView((int)v.x, (int)v.y);
            }
        }
    }

    /// <summary>
    /// Compares the previous visible set with the current one. For example, visible {A,B} and
    /// current {B,C} hide A, keep B without reloading it, and show C, leaving {B,C}. An empty
    /// current set hides everything that was visible. Destroyed objects are skipped, since their
    /// remover already hid them.
    /// </summary>
    private void HandlesObjs()
    {
        if (_currVisibleObjects.Count > 0)
        {
            for (int i = 0; i < _visibleObjects.Count; i++)
            {
                if (!_currVisibleObjects.Contains(_visibleObjects[i]))
                {
                    _outOfBoundsObjects.Add(_visibleObjects[i]);
                }
            }
        }
        else
            if (_visibleObjects.Count > 0)
        {
            _outOfBoundsObjects.AddRange(_visibleObjects.ToArray());
        }

        if (_outOfBoundsObjects.Count > 0)
        {

            for (int i = 0; i < _outOfBoundsObjects.Count; i++)
            {
                if ( _outOfBoundsObjects[i].IsDestroyed )
                {
                    continue;
                }

                _outOfBoundsObjects[i].OnInVisible();
            }
            _outOfBoundsObjects.Clear();
        }
        // The list is rebuilt only through OnObjectVisible, so destroyed objects drop out of it
        // here.
        _visibleObjects.Clear();
        for (int i = 0; i < _currVisibleObjects.Count; i++)
        {
            OnObjectVisible(_currVisibleObjects[i]);
        }
        _currVisibleObjects.Clear();
    }
    // Add a visible object to the visible object list
    private void OnObjectVisible(ISceneObject obj)
    {
        // A destroyed object is neither shown nor listed.
        if (obj.IsDestroyed)
            return;

        // An object that is already visible is only listed again, so its GameObject is not
        // requested a second time.
        if (!obj.IsVisible)
        {
            obj.OnVisible(_objectsParent);
        }
        _visibleObjects.Add(obj);
    }
}




public class SceneObjectDepthArea : SceneObjectBase
{
    /// <summary>
    /// Must hold at least six values; they are passed to CalculateLine in order.
    /// </summary>
    public float[] line;

    public SceneObjectDepthArea(string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
        : base(assetPath, position, scale,rotate, size,sizeCenter, elementLayer)
    {

    }

    /// <summary>
    /// Runs every time a GameObject is created, that is each time the area becomes visible again.
    /// </summary>
    protected override void OnResourcesLoadDone(Resource res)
    {
        base.OnResourcesLoadDone(res);
        if (_gameObject != null)
        {
            UnitDepthAreadAdapter adapter = _gameObject.GetComponent<UnitDepthAreadAdapter>();
            adapter.CalculateLine(line[0], line[1], line[2], line[3], line[4],line[5]);
        }
    }
}

public class SceneObjectDynamicAirWall : SceneObjectBase
{
    /// <summary>
    /// Key under which the controller groups this wall for RemoveAirWalls.
    /// </summary>
    public int groupId;

    public SceneObjectDynamicAirWall(int groupId, string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
        : base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
    {
        this.groupId = groupId;
    }
}


public class SceneObjectElement : SceneObjectBase
{
    public bool movement;
    public float movementSpdX;
    public float movementSpdY;

    public SceneObjectElement(string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
        : base(assetPath, position, scale,rotate, size,sizeCenter, elementLayer)
    {

    }

    /// <summary>
    /// The scroll speeds are applied only when movement is set and at least one speed is non-zero;
    /// for example, movement true with X 0.5 and Y 0 sets both fields. An existing scroll component
    /// anywhere in the children is reused; otherwise one is added to the root GameObject.
    /// </summary>
    protected override void OnResourcesLoadDone(Resource res)
    {
        base.OnResourcesLoadDone(res);
        if (_gameObject != null)
        {
            if ( movement )
            {
                if (movementSpdX != 0 || movementSpdY != 0 )
                {
                    ScrollMaterialUV_FollowMainCamera scroll = _gameObject.GetComponentInChildren< ScrollMaterialUV_FollowMainCamera>();
                    if (scroll == null )
                    {
                        scroll = _gameObject.AddComponent<ScrollMaterialUV_FollowMainCamera>();
                    }

                    scroll.scrollSpeed_X = movementSpdX;
                    scroll.scrollSpeed_Y = movementSpdY;
                }
           }
        }
    }
}
