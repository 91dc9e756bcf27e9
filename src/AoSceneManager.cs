/*
 * Owns the single active WholeScene and forwards Unity's per-frame Update to it. Scene-query
 * events are passed on to Lua callbacks. Awake builds a root object on the FindWay layer with a
 * BoxCollider and a SceneQuery component that reports back to this manager. Scenes are parented
 * under that root, and the collider is resized to each scene's size. Each CreateScene overload
 * first destroys the current scene. Only the string-config overload loads data asynchronously; the
 * others enter the scene before returning.
 */
using UnityEngine;
using Framework;
using LuaInterface;

public class AoSceneManager : SingletonMonoBehaviour<AoSceneManager>, ISceneQueryListener
{
    #region private members

    private WholeScene _currScene;
    private Transform _objectParent;
    private SceneQuery _sceneQuery;
    private LuaFunction _onSceneQueryListener;
    private LuaTable _onSceneQueryListenerObj;
    private LuaFunction _onSceneFindWayListener;
    private LuaFunction _onSceneQueryNoneListener;

    #endregion

    #region public methods


    /// <summary>
    /// Creates the manager GameObject only when no instance exists. Awake on the new component then
    /// sets up the root and the query.
    /// </summary>
    public static void CreateSceneManager()
    {
        if (!Exists)
        {
            var go = new GameObject("AoSceneManager");
            go.AddComponent<AoSceneManager>();
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The collider keeps its default size until CalculateFindWaySize fits it to a scene.
        if (_objectParent == null)
        {
            var go = new GameObject("SceneObjectsRoot");
            _objectParent = go.transform;
            go.AddComponent<BoxCollider>();
            go.layer = LayerMask.NameToLayer("FindWay");
        }

        if (_sceneQuery == null)
        {
            _sceneQuery = _objectParent.gameObject.AddComponent<SceneQuery>();
            // The manager receives query events through this listener and hands them on to the Lua
            // callbacks stored by AddSceneQueryListener.
            _sceneQuery.SetListener(this);
        }
    }

    [NoToLuaAttribute]
    public void Update()
    {
        if (_currScene != null)
        {
            _currScene.Update();
        }
    }

    public WholeScene GetCurrScene()
    {
        return _currScene;
    }

    [NoToLuaAttribute]
    public WholeScene CreateScene(string[] sceneConfigs)
    {
        // Returns the new scene at once, before its data arrives. Data, parent, OnEnter and
        // collider size are only applied when the last load callback finishes, and only while
        // this scene is still the current one. With an empty config array that never happens.
        DestroyScene();
        _currScene = new WholeScene();
        WholeScene scene = _currScene;
        int len = sceneConfigs.Length;

        int resLoadCount = len;
        SceneData[] sceneDatas = new SceneData[len];
        for (int i = 0; i < len; i++)
        {
            // A copy made for each iteration. The for variable i is shared by every lambda, so a
            // callback running after the loop would otherwise see i at its final value.
            int index = i;
            Singleton<ResourceCache>.Instance.GetResource(sceneConfigs[i],
                (Resource res) =>
                {
                    var textAsset = res.GetMainAsset() as TextAsset;

                    sceneDatas[index] = JsonUtility.FromJson<SceneData>(textAsset.text);

                    // The counter is shared by all callbacks of this call. The scene is filled
                    // only after the last one, whatever order the loads finish in.
                    resLoadCount--;
                    if (resLoadCount == 0 && _currScene == scene)
                    {
                        _currScene.SetSceneDatas(sceneDatas);
                        _currScene.SetObjectsParent(_objectParent);
                        _currScene.OnEnter();
                        CalculateFindWaySize();
                    }
                },
                0, true);
        }
        return _currScene;
    }

    public WholeScene CreateSceneNoLoadIfNotExists(string[] sceneConfigs,LuaFunction onNpcVisible, LuaFunction onNpcCreate, LuaFunction onNpcDestroy, LuaFunction onNpcModel, LuaTable onNpcVisibleObj)
    {
        DestroyScene();

        int len = sceneConfigs.Length;

        SceneData[] sceneDatas = new SceneData[len];
        for (var i = 0; i < len; i++)
        {
            // Reads each config synchronously from the resource cache, then builds the scene
            // through the SceneData overload below, so the scene has entered before this method
            // returns.
            var res = Singleton<ResourceCache>.Instance.GetResourceNoLoadIfNotExists(sceneConfigs[i]);
            var textAsset = res.GetMainAsset() as TextAsset;
            sceneDatas[i] = JsonUtility.FromJson<SceneData>(textAsset.text);
        }

        return CreateScene(sceneDatas, onNpcVisible, onNpcCreate, onNpcDestroy, onNpcModel, onNpcVisibleObj);
    }

    [NoToLuaAttribute]
    public WholeScene CreateScene(SceneData[] sceneConfigs, LuaFunction onNpcVisible, LuaFunction onNpcCreate, LuaFunction onNpcDestroy, LuaFunction onNpcModel, LuaTable onNpcVisibleObj)
    {
        DestroyScene();
        _currScene = new WholeSceneEx();
        // The Lua NPC handlers are attached before OnEnter, so they are in place when the scene
        // starts.
        _currScene.RegisterOnNpcHandler(onNpcVisible, onNpcCreate, onNpcDestroy, onNpcModel, onNpcVisibleObj);

        _currScene.SetObjectsParent(_objectParent);
        _currScene.SetSceneDatas(sceneConfigs);
        _currScene.OnEnter();
        CalculateFindWaySize();
        return _currScene;
    }

    [NoToLuaAttribute]
    public WholeScene CreateScene(SceneData[] sceneConfigs)
    {
        DestroyScene();
        _currScene = new WholeScene(sceneConfigs);
        _currScene.SetObjectsParent(_objectParent);
        _currScene.OnEnter();
        CalculateFindWaySize();
        return _currScene;
    }

    [NoToLuaAttribute]
    public WholeScene CreateScene(SceneData[] sceneConfigs, IObjectListener npcListener)
    {
        DestroyScene();
        _currScene = new WholeScene(sceneConfigs, npcListener);
        _currScene.SetObjectsParent(_objectParent);
        _currScene.OnEnter();
        CalculateFindWaySize();
        return _currScene;
    }

    /// <summary>
    /// Fits the root's BoxCollider to the scene rectangle from (0,0) to size, one unit deep from z
    /// 0 to 1. Example: size (100, 60) gives center (50, 30, 0.5) and size (100, 60, 1). Needs a
    /// current scene whose data is set.
    /// </summary>
    private void CalculateFindWaySize()
    {
        BoxCollider boxCollider = _objectParent.GetComponent<BoxCollider>();
        boxCollider.center = new Vector3(_currScene.size.x*0.5f, _currScene.size.y*0.5f, 0.5f);
        boxCollider.size = new Vector3(_currScene.size.x, _currScene.size.y, 1.0f);
    }

    public void SetDectector(IDetector dectector)
    {
        // Ignored when no scene exists, so a detector passed in before CreateScene is not kept.
        if (_currScene != null)
        {
            _currScene.SetDetector(dectector);
        }
    }

    public void DestroyScene()
    {
        if (_currScene != null)
        {
            // OnExit runs before the reference is dropped. The async loader compares against
            // _currScene, so a scene destroyed while loading never gets its data.
            _currScene.OnExit();
            _currScene = null;
        }
    }


    [NoToLuaAttribute]
    public void OnFindWay(float x, float y)
    {
        if (_onSceneFindWayListener != null)
        {
            // When a Lua table is stored, it goes in as the first argument to all three callbacks,
            // method-style. Otherwise the callback gets only the event values.
            if (_onSceneQueryListenerObj != null)
                _onSceneFindWayListener.Call(_onSceneQueryListenerObj, x, y);
            else
                _onSceneFindWayListener.Call(x, y);
        }
    }

    [NoToLuaAttribute]
    public void OnSelectObject(GameObject go)
    {
        if (_onSceneQueryListener != null)
        {
            if (_onSceneQueryListenerObj != null)
                _onSceneQueryListener.Call(_onSceneQueryListenerObj, go);
            else
                _onSceneQueryListener.Call(go);
        }
    }

    [NoToLuaAttribute]
    public void OnTouchNone(Vector2 position)
    {
        if (_onSceneQueryNoneListener != null)
        {
            if (_onSceneQueryListenerObj != null)
                _onSceneQueryNoneListener.Call(_onSceneQueryListenerObj, position);
            else
                _onSceneQueryNoneListener.Call(position);
        }
    }

    [NoToLuaAttribute]
    public bool HasPathTo(float x, float y)
    {
        // False when no scene exists.
        return _currScene != null && _currScene.HasPathTo(x, y);
    }

    public void AddSceneQueryListener(LuaFunction onSceneQueryListener, LuaFunction onSceneFindWayListener,LuaFunction onSceneQueryNoneListener, LuaTable onSceneQueryObj)
    {
        // Replaces all four at once. A null function leaves that event unhandled, and the one
        // table applies to all of them.
        _onSceneFindWayListener = onSceneFindWayListener;
        _onSceneQueryListener = onSceneQueryListener;
        _onSceneQueryListenerObj = onSceneQueryObj;
        _onSceneQueryNoneListener = onSceneQueryNoneListener;
    }

    public void RemoveSceneQueryListener()
    {
        _onSceneFindWayListener = null;
        _onSceneQueryListener = null;
        _onSceneQueryListenerObj = null;
        _onSceneQueryNoneListener = null;
    }

    public void SetFindWayLayer(int fwLayer)
    {
        // These setters pass straight to the SceneQuery built in Awake.
        _sceneQuery.SetFindWayLayer(fwLayer);
    }

    public void SetQuaryLayerMask(int qLayerMask)
    {
        _sceneQuery.SetQuaryLayerMask(qLayerMask);
    }

    public void SetQuaryDistance(int dist)
    {
        _sceneQuery.SetQuaryDistance(dist);
    }

    #endregion
}
