/*
 * Turns a drawing layer, a y position and a zOrder into a z value inside that layer's depth band.
 * Initialize splits the distance from 0 to the camera's z into fifths. The low static layer gets
 * the first fifth, the dynamic layer the middle three, the high static layer the last, and screen
 * effects a fixed band from 10 to 180. Filter places static layers at the edge of their band and
 * spreads dynamic objects across their band by y. FilterWithDepthAdapter then shifts a unit's
 * depth relative to a line from UnitDepthAreadAdapter.
 */
using UnityEngine;
using LuaInterface;

public class DepthFilter
{
    public static float cameraDepth = 0;


    private static float[] _layerMaxDepths;
    private static float[] _layerMinDepths;

    public static void Initialize(float cameraZ)
    {
        // Example with cameraZ -10, where each fifth is -2: low static runs from -1.999 to -0.001,
        // dynamic from -7.999 to -2.001, and high static from -9.999 to -8.001. Each band is kept
        // apart from its neighbours by a small gap.
        cameraDepth = Mathf.Abs(cameraZ);
        // Four entries, indexed by each ElementLayer's integer value.
        _layerMaxDepths = new float[4];
        _layerMinDepths = new float[4];
        float averageLayerRange = cameraZ/5f;
        _layerMaxDepths[(int)ElementLayer.STATIC_LOW_SCENE] = -0.001f;
        _layerMinDepths[(int)ElementLayer.STATIC_LOW_SCENE] = averageLayerRange + 0.001f;
        _layerMaxDepths[(int)ElementLayer.DYNAMIC_SCENE] = averageLayerRange - 0.001f;
        _layerMinDepths[(int)ElementLayer.DYNAMIC_SCENE] = 4 * averageLayerRange  + 0.001f;
        _layerMaxDepths[(int) ElementLayer.STAIC_HIGH_SCENE] = 4*averageLayerRange - 0.001f;
        _layerMinDepths[(int) ElementLayer.STAIC_HIGH_SCENE] = cameraZ + 0.001f;
        
        _layerMaxDepths[(int) ElementLayer.SCREEN_EFFECT] = 180f;
        _layerMinDepths[(int) ElementLayer.SCREEN_EFFECT] = 10f;
    }

    [NoToLuaAttribute]
    public static float Filter(float yPos, float maxY, ElementLayer layer, int zOrder = 0)
    {
        if (layer != ElementLayer.DYNAMIC_SCENE)
        {
            float minDepth = GetMinDepth(layer);
            float maxDepth = GetMaxDepth(layer);
            // Static layers sit at their max depth, and each zOrder step moves 0.001 toward the
            // min. The clamp keeps large zOrders inside the band.
            float foldedZValue = maxDepth - zOrder*0.001f;

            return Mathf.Max(minDepth, Mathf.Min(foldedZValue, maxDepth));
        }
        else
        {
            float minDepth = GetMinDepth(layer);
            float maxDepth = GetMaxDepth(layer);
            // Linear in y: y 0 maps to minDepth and y maxY maps to maxDepth. Example with the
            // cameraZ -10 bands: y at half of maxY gives -7.999 + 0.5 × 5.998 = -5.0, less 0.001
            // per zOrder.
            float foldedZValue = minDepth + (yPos/maxY)*(maxDepth - minDepth) - zOrder*0.001f;
            return Mathf.Max(minDepth, Mathf.Min(foldedZValue, maxDepth));
        }
    }

    [NoToLuaAttribute]
    public static float FilterWithDepthAdapter(float xPos, float yPos, float maxY, ElementLayer layer, int zOrder, UnitDepthAreadAdapter adapter)
    {
        StraightLineEquation line = adapter.GetLine();
        float baseY = line.GetYBase();
        float base_x = line.GetValue(xPos);//基线的y值  

        // baseZ is the depth the line's starting point would get at the line's own zOrder. posZ is
        // the unit's plain depth.
        float baseZ = Filter(baseY, maxY, layer, line.zOrder);
        float posZ = Filter(yPos, maxY, layer, zOrder);

        float minDepth = GetMinDepth(layer);
        float maxDepth = GetMaxDepth(layer);
        if (line.IsOcclusion(xPos,yPos))
        {
            // On the side the line's direction points to, the unit moves from baseZ toward
            // maxDepth by 1/|posZ|. Otherwise it moves toward minDepth by |posZ| divided by the
            // band width. Both results are clamped to the layer's band.
            return Mathf.Max(minDepth, Mathf.Min(baseZ + 1f / Mathf.Abs(posZ), maxDepth));
        }
        else
        {
            return Mathf.Max(minDepth, Mathf.Min(baseZ - Mathf.Abs(posZ) / (maxDepth - minDepth), maxDepth));
        }
    }

    private static float GetMinDepth(ElementLayer layer)
    {
        if (_layerMinDepths != null)
        {
            return _layerMinDepths[(int) layer];
        }
        else
        {
            // Before Initialize, the min falls back to the main camera's z and the max to -0.001,
            // for every layer.
            return Camera.main.transform.position.z;
        }
    }

    private static float GetMaxDepth(ElementLayer layer)
    {
        if (_layerMaxDepths != null)
        {
            return _layerMaxDepths[(int)layer];
        }
        else
        {
            return -0.001f;
        }
    }
}
