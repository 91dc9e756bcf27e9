// 功能：调整场景分辨率
using UnityEngine;
using UnityEngine.UI;
using Framework;

/// <summary>
/// Lets the scene cameras render into a RenderTexture sized at a percentage of the screen, which a
/// stretched RawImage under SCENEROOT2D/MAP then displays. EnableAdjustResolution(true) must come
/// before SetResolution for the texture to be built.
/// </summary>
public class SceneResolution : SingletonMonoBehaviour<SceneResolution>
{
    //render texture的格式参数，因为普通的rgb设备不支持alpha通道，所有加上一个alpha通道的格式
    private RenderTextureFormat _rtFormat = RenderTextureFormat.ARGB32;
    //depth
    private int _rtDepth = 32;
    //render texture
    private RenderTexture _sceneRenderTexture;
    //system raw image
    private RawImage _sceneRawImage;
    //场景分辨率百分比
    public float _percent = 1.0f;
    /// <summary>
    /// Holds the pixel size last computed by SetResolution or SetDirectResolution.
    /// </summary>
    public int _width;
    public int _height;
    //主相机-背景
    private GameObject _clearCamera;
    //材质
    private Material _rtMaterial;
    //反走样
    private int _antiAliasing = 1;
    //原始屏幕分辨率
    int _originalWidth;
    int _originalHeight;
    //主相机
    private Camera[] _sceneCameras;
    //是否启用
    private bool _isEnable;

    public float percent
    {
        get
        {
            return _percent;
        }
    }

    public static SceneResolution Get(GameObject go)
    {
        SceneResolution sceneResolution = GameObjectUtil.AddComponentOnce<SceneResolution>(go);
        return sceneResolution;
    }

    protected override void Awake()
    {
        base.Awake();
        //运动的摄像机
        GameObject sceneCamera = GameObject.Find("MainCamera");
        // Awake needs GameObjects named MainCamera and ClearCamera to exist, otherwise these lines
        // throw. Child cameras, inactive ones included, are captured once here. A camera created
        // later only gets the texture through JudgeCameraTargetTexture.
        _sceneCameras = sceneCamera.GetComponentsInChildren<Camera>(true);
        _clearCamera = GameObject.Find("ClearCamera");
        //先关闭掉
        _clearCamera.SetActive(false);
        _originalWidth = Screen.width;
        _originalHeight = Screen.height;
    }

    private void _CreateRawImage()
    {
        // The RawImage is built once and reused. It does not take raycasts, and it stays hidden
        // until a texture is assigned.
        if (_sceneRawImage == null)
        {
            GameObject HUD = GameObject.Find("SCENEROOT2D/MAP");
            GameObject rawGo = GameObjectUtil.AddNewChildToParent(HUD, "SceneRT");
            rawGo.layer = HUD.layer;
            _sceneRawImage = GameObjectUtil.AddComponentOnce<RawImage>(rawGo);
            _sceneRawImage.raycastTarget = false;
            _sceneRawImage.gameObject.SetActive(false);
            if (_rtMaterial != null)
            {
                _sceneRawImage.material = _rtMaterial;
            }
            RectTransform rt = rawGo.transform as RectTransform;
            if (rt != null)
            {
                // The shared GlobalObject.gVec2 serves as scratch space. Vector2 is a struct, so
                // each assignment copies it and later writes do not move the anchors. Anchors 0 to
                // 1 with a zero sizeDelta stretch the image over the whole parent.
                GlobalObject.gVec2.x = 0.0f;
                GlobalObject.gVec2.y = 0.0f;
                rt.anchorMin = GlobalObject.gVec2;
                GlobalObject.gVec2.x = 1.0f;
                GlobalObject.gVec2.y = 1.0f;
                rt.anchorMax = GlobalObject.gVec2;
                GlobalObject.gVec2.x = 0.0f;
                GlobalObject.gVec2.y = 0.0f;
                rt.sizeDelta = GlobalObject.gVec2;
            }
        }
    }

    public void SetMaterial(Material mat)
    {
        _rtMaterial = mat;
        if (_sceneRawImage != null)
        {
            _sceneRawImage.material = _rtMaterial;
        }
    }

    public void SetDirectResolution(float percent)
    {
        // Unlike SetResolution, this changes the real screen resolution in fullscreen and does not
        // clamp percent. For example, 1920x1080 at 0.5 gives 960x540.
        _width = Mathf.RoundToInt(Screen.width * percent);
        _height = Mathf.RoundToInt(Screen.height * percent);
        Screen.SetResolution(_width, _height, true);
    }

    public void SetResolution(float percent, int antiAliasing = 1)
    {
        // Out-of-range values fall back to full size, so 0, negatives and 1.2 all become 1. For
        // example, 0.75 on 1280x720 gives 960x540.
        if (percent <= 0 || percent > 1.0f)
        {
            percent = 1.0f;
        }
        _percent = percent;
        _width = Mathf.RoundToInt(Screen.width * _percent);
        _height = Mathf.RoundToInt(Screen.height * _percent);
        _antiAliasing = antiAliasing;
        if (_antiAliasing < 1)
        {
            _antiAliasing = 1;
        }
        // While disabled, only the numbers are stored. EnableAdjustResolution builds no texture
        // itself, so a SetResolution call after enabling is what creates it.
        if (_isEnable)
        {
            int camCount = _sceneCameras.Length;
            if (_sceneRenderTexture != null)
            {
                // Cameras are detached before DestroyImmediate so none is left pointing at the
                // destroyed texture.
                for (int i = 0; i < camCount; i++)
                {
                    _sceneCameras[i].targetTexture = null;
                }
                DestroyImmediate(_sceneRenderTexture);                
            }
            _sceneRenderTexture = new RenderTexture(_width, _height, _rtDepth, _rtFormat);
            _sceneRenderTexture.antiAliasing = _antiAliasing;
            for (int i = 0; i < camCount; i++)
            {
                _sceneCameras[i].targetTexture = _sceneRenderTexture;
            }
            _CreateRawImage();
            _sceneRawImage.texture = _sceneRenderTexture;
            _sceneRawImage.gameObject.SetActive(true);
        }
    }

    public void EnableAdjustResolution(bool isEnable)
    {
        // A repeat call with the same value returns early, so the percent reset and cleanup below
        // run only on a real change.
        if (_isEnable == isEnable)
        {
            return;
        }
        _isEnable = isEnable;
        // Toggling resets _percent to 1 but leaves _width and _height unchanged.
        _percent = 1f;
        int camCount = _sceneCameras.Length;
        if (isEnable)
        {
            _clearCamera.SetActive(true);
        }
        else
        {            
            //切换屏幕分辨率，重置SceneCamera的targetTexture为空，永远渲染在整个屏幕大小
            _clearCamera.SetActive(false);
            for (int i = 0; i < camCount; i++)
            {
                _sceneCameras[i].targetTexture = null;
            }
            if (_sceneRenderTexture != null)
            {
                DestroyImmediate(_sceneRenderTexture);
                _sceneRenderTexture = null;
            }
            // The RawImage is only hidden and emptied, not destroyed, so a later SetResolution
            // reuses it.
            if(_sceneRawImage != null)
            {
                _sceneRawImage.texture = null;
                _sceneRawImage.gameObject.SetActive(false);
            }
        }
    }

    public void JudgeCameraTargetTexture(GameObject target)
    {
        // Does nothing unless a scene texture exists. The target must carry a Camera component.
        if (_sceneRenderTexture != null)
        {
            Camera camera = target.GetComponent<Camera>();
            camera.targetTexture = _sceneRenderTexture;
        }
    }


}
