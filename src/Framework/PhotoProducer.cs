/*
 * Builds an off-screen rendering rig. A root container is placed at a spaced-out position from
 * PhotoProducerCounter, with a target container under it for the objects to draw. A camera under
 * the root renders its culling mask into its own render texture. The root is kept across scene
 * loads, and Dispose destroys both the root and the texture.
 */
using UnityEngine;

namespace Framework
{
    public class PhotoProducer
    {
        public PhotoProducer(int width, int height, int cullingMask, int rtDepth, RenderTextureFormat rtFormat, int antiAliasing)
        {
            // The name uses the counter before GenPosition advances it, so the name and the
            // position come from the same number.
            _rtContainer = new GameObject("PhotoProducer_" + PhotoProducerCounter.GetCounter());
            _targetContainer = new GameObject("TargetContainer");
            _targetContainer.transform.SetParent(_rtContainer.transform, false);
            _rtContainer.transform.position = PhotoProducerCounter.GenPosition();
            
            GameObject cameraObject = new GameObject("Camera");

            cameraObject.transform.SetParent(_rtContainer.transform, false);
            cameraObject.AddComponent<Camera>();
            this._rtCamera = cameraObject.GetComponent<Camera>();
            this._rtCamera.useOcclusionCulling = false;
            this._rtCamera.enabled = true;
            this._rtCamera.clearFlags = CameraClearFlags.SolidColor;
            // Clearing to transparent black leaves alpha zero wherever no target is drawn, so only
            // the targets show in the UI.
            this._rtCamera.backgroundColor = new Color(0f, 0f, 0f, 0f);
            this._rtCamera.cullingMask = cullingMask;
            this._rtCamera.targetTexture = this._rt;
            this._rtCamera.farClipPlane = 1000;
            this._rtCamera.allowHDR = false;
            this._rtCamera.allowMSAA = false;
            
            // Depth bits, format and anti-aliasing samples come from PhotoProducerCache's settings
            // at creation time.
            this._rt = new RenderTexture(width, height, rtDepth, rtFormat);
            this._rt.antiAliasing = antiAliasing;
            // This assignment binds the camera to the texture just created.
            this._rtCamera.targetTexture = this._rt;
            
            // Kept across scene loads so that pooled producers stay usable.
            GameObject.DontDestroyOnLoad(this._rtContainer);
        }

        public GameObject producerContainer { get { return _rtContainer; } }
        public GameObject targetContainer { get { return _targetContainer; } }
        public Camera rtCamera { get { return _rtCamera; } }
        public RenderTexture renderTexture { get{ return _rt;} }

        public void Dispose()
        {
            GameObjectUtil.Destroy(_rtContainer);
            GameObjectUtil.Destroy(_rt);
        }

        #region member data

        private GameObject _rtContainer;
        private GameObject _targetContainer;
        private Camera _rtCamera;
        private RenderTexture _rt;
        #endregion
    }
}
