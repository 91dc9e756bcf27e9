/*
 * IDetector that reports its transform's x and y, and tests whether a detectorSize rectangle
 * centered there overlaps a given rectangle. CreateDetector adds the component, or reuses one
 * already on the object, and sets its size.
 */
using UnityEngine;

public class TransformDetector : MonoBehaviour, IDetector
{

    public Vector2 detectorSize;

    private Transform _trans;
    private Rect _bounds;
    private Vector2 _position;

    public static TransformDetector CreateDetector(GameObject go, float sizeX, float sizeY)
    {
        var detector = go.GetComponent<TransformDetector>();
        if (detector == null)
        {
            detector = go.AddComponent<TransformDetector>();
        }
        detector.detectorSize.x = sizeX;
        detector.detectorSize.y = sizeY;
        return detector;
    }
	
    void Awake()
    {
        _trans = transform;
    }
    
    #region IDetector interface

    public Vector2 Position
    {
        get
        {
            Vector3 pos = _trans.position;
            _position.x = pos.x;
            _position.y = pos.y;
            // Reuses one cached field. Because Vector2 is a struct, each caller gets its own copy.
            return _position;
        }
    }

    public bool IsDetected(Rect bounds)
    {
        // Size is set before center because Rect keeps its minimum corner when resized. Setting
        // the size after the center would shift the rectangle away from the position.
        _bounds.size = detectorSize;
        _bounds.center = Position;
        return SceneUtils.IsIntersect(_bounds, bounds);
    }

    #endregion
}
