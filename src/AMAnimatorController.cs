using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Plays a cut-scene take. Play reads the take through AMJsonTakeCache and resPrivider and gives
/// each object an action names (its go) an AMObject and an AMNodeList: the player for AMPlayerName,
/// a copy made through resPrivider for a name among the take's modelNames, otherwise the active
/// GameObject of that name. An action whose method is position, rotation or scale is a transform
/// track (AMTransformNode), any other an event (AMEventNode); the first point of an object's first
/// track of a kind is where the object starts in the take.
///
/// Each frame the take's time advances by the frame time unless lockTime holds it (a story or a
/// bullet wait sets lockTime to its own delay; -1, set by SkipToFrame or by the game, lets time run
/// again), then the node lists run and the objects apply their transforms. When the time has passed
/// the end of every action, the take ends: the copies it made are destroyed and isPlaying turns
/// false. SkipTo jumps to a later time at once.
///
/// Positions in the take are relative to the player as it stood when the take started (initMat),
/// mirrored in x when its skeleton is flipped; without a player they are world positions.
/// </summary>
public class AMAnimatorController : MonoBehaviour
{
    public static string AMPlayerName = "Player";

    /// <summary>
    /// Target names of position tracks: a name starting with WorldRefPosition or CamRefPosition
    /// gives world positions, ReflectPosition mirrors x to the side the player faces.
    /// </summary>
    public static string WorldRefPosition = "WorldRefPosition";
    public static string CamRefPosition = "CamRefPosition";
    public static string ReflectPosition = "ReflectPosition";

    private static readonly string[] TransformMethods = { "position", "rotation", "scale" };

    public IAMResourcesPrivider resPrivider;
    public IAMEventHandler evtHandler;
    public GameObject player;
    public AMObject playerObject;
    public Matrix4x4 initMat = Matrix4x4.identity;
    public int collisionCount;
    public float lockTime = -1f;
    public float currTime;
    public bool isPlaying;

    private readonly Dictionary<string, AMObject> _objects = new Dictionary<string, AMObject>();
    private readonly Dictionary<string, AMNodeList> _nodeLists = new Dictionary<string, AMNodeList>();
    private float _endTime;

    /// <summary>
    /// Starts the take at takePath from time 0 (its events at 0 fire now); false, and nothing
    /// plays, when resPrivider has no such take.
    /// </summary>
    public bool Play(string takePath)
    {
        Stop();
        JSONTake take = AMJsonTakeCache.GetJSONTake(takePath, resPrivider);
        if (take == null)
        {
            return false;
        }
        currTime = 0f;
        lockTime = -1f;
        collisionCount = 0;
        _endTime = 0f;
        playerObject = new AMObject();
        playerObject.controller = this;
        initMat = Matrix4x4.identity;
        if (player != null)
        {
            playerObject.name = AMPlayerName;
            playerObject.obj = player;
            SkeletonAnimation skeleton = player.GetComponentInChildren<SkeletonAnimation>();
            initMat = (skeleton != null ? skeleton.transform : player.transform).localToWorldMatrix;
            if (IsSpineFlipX())
            {
                initMat = initMat * AMTargetPosition.spineFliXRotationMatrix;
            }
        }

        HashSet<string> started = new HashSet<string>();
        foreach (JSONAction action in take.actions)
        {
            AMObject obj = GetObject(action.go ?? string.Empty, take.modelNames);
            int type = Array.IndexOf(TransformMethods, action.method);
            if (type >= 0)
            {
                if (action.path.Length > 0 && started.Add(obj.name + "/" + type))
                {
                    obj.value[type] = obj.valueRef[type] = obj.valueOrigin[type] = action.path[0].toVector3();
                }
                _nodeLists[obj.name].AddNode(obj, type, action, Targets(action));
            }
            else
            {
                _nodeLists[obj.name].AddEventNode(obj, action);
            }
            _endTime = Mathf.Max(_endTime, action.delay + action.time);
        }
        isPlaying = true;
        Simulate();
        return true;
    }

    /// <summary>
    /// Ends the take now: the copies it made are destroyed and nothing more fires.
    /// </summary>
    public void Stop()
    {
        foreach (AMNodeList list in _nodeLists.Values)
        {
            list.Clear();
        }
        foreach (AMObject obj in _objects.Values)
        {
            obj.Destory();
        }
        _nodeLists.Clear();
        _objects.Clear();
        isPlaying = false;
    }

    /// <summary>
    /// Jumps to time: every node due by then fires, the tracks move to their places at that time,
    /// and the events already fired are brought forward to it.
    /// </summary>
    public void SkipTo(float time)
    {
        currTime = time;
        foreach (AMNodeList list in _nodeLists.Values)
        {
            list.SkipTo(currTime);
        }
        foreach (AMObject obj in _objects.Values)
        {
            obj.Update();
        }
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        if (lockTime < 0f)
        {
            currTime += Time.deltaTime;
        }
        Simulate();
        if (lockTime < 0f && currTime >= _endTime)
        {
            Stop();
        }
    }

    private void Simulate()
    {
        foreach (AMNodeList list in _nodeLists.Values)
        {
            list.Update(currTime);
        }
        foreach (AMObject obj in _objects.Values)
        {
            obj.Update();
        }
    }

    private AMObject GetObject(string name, string[] modelNames)
    {
        AMObject obj;
        if (_objects.TryGetValue(name, out obj))
        {
            return obj;
        }
        if (name == AMPlayerName && player != null)
        {
            obj = playerObject;
        }
        else
        {
            obj = new AMObject();
            obj.name = name;
            obj.controller = this;
            if (Array.IndexOf(modelNames, name) >= 0)
            {
                obj.obj = resPrivider.Instantiate(name) as GameObject;
                obj.isObjNeedDestroy = true;
            }
            else
            {
                obj.obj = GameObject.Find(name);
            }
        }
        if (obj.obj != null)
        {
            obj.initPosition = obj.obj.transform.position;
            obj.initQuat = obj.obj.transform.rotation;
        }
        obj.isFlipX = IsSpineFlipX();
        _objects[name] = obj;
        AMNodeList list = new AMNodeList();
        list.name = name;
        list.controller = this;
        _nodeLists[name] = list;
        return obj;
    }

    /// <summary>
    /// The transforms of the objects a track's strings name (null where none is found).
    /// </summary>
    private Transform[] Targets(JSONAction action)
    {
        Transform[] targets = new Transform[action.strings.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            GameObject go = GetGameObject(action.strings[i]);
            targets[i] = go == null ? null : go.transform;
        }
        return targets;
    }

    /// <summary>
    /// The object the take knows by this name, else the active GameObject of that name; null for
    /// none or an empty name.
    /// </summary>
    public GameObject GetGameObject(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        AMObject obj;
        if (_objects.TryGetValue(name, out obj) && obj.obj != null)
        {
            return obj.obj;
        }
        return GameObject.Find(name);
    }

    /// <summary>
    /// The object whose space the positions of the named object are given in: the player's, for
    /// every object of a take.
    /// </summary>
    public AMObject GetRefCoordObject(string name)
    {
        return playerObject;
    }

    /// <summary>
    /// Whether the player's skeleton is flipped (false without a player or skeleton).
    /// </summary>
    public bool IsSpineFlipX()
    {
        SkeletonAnimation skeleton = player == null ? null : player.GetComponentInChildren<SkeletonAnimation>();
        return skeleton != null && skeleton.Skeleton != null && skeleton.Skeleton.FlipX;
    }

    /// <summary>
    /// worldPos in the space of tf, mirrored as the player's skeleton is when coordNeedFlipX is set.
    /// </summary>
    public Vector3 WorldToLocalForWithFlipX(Transform tf, Vector3 worldPos, bool coordNeedFlipX)
    {
        if (!coordNeedFlipX)
        {
            return tf.worldToLocalMatrix.MultiplyPoint3x4(worldPos);
        }
        return AMTargetPosition.WorldToLocalForSpineWithFlipX(tf, worldPos, IsSpineFlipX());
    }

    /// <summary>
    /// The world position of obj placed at local in the space of coordObj: for the player, the
    /// space it had when the take started (initMat, as the player's own track uses it); for any
    /// other object its space now, mirrored as the player's skeleton is when coordNeedFlipX is set;
    /// local as it is without a coordinate object.
    /// </summary>
    public Vector3 GetFinalPosition(GameObject obj, GameObject coordObj, Vector3 local, bool coordNeedFlipX)
    {
        if (coordObj == null)
        {
            return local;
        }
        if (coordObj == player)
        {
            if (IsSpineFlipX())
            {
                local.z = -local.z;
            }
            return initMat.MultiplyPoint3x4(local);
        }
        return AMTargetPosition.LocalToWorldForSpineWithFlipX(coordObj.transform, local, coordNeedFlipX, IsSpineFlipX());
    }
}
