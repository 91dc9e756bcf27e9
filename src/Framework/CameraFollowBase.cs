/*
 * MonoBehaviour that moves its camera toward a target pose. Callers change toArg, or bind a
 * transform whose position becomes the focus every frame. LateUpdate smooths curArg toward toArg
 * through CameraFollowTransition, asks ApplyParameters for a position and rotation, adds the shake
 * offset, and sets the field of view on this camera and its child cameras. ApplyDirectly jumps to
 * the target without smoothing, and because the base ApplyParameters is empty, a subclass must set
 * _cameraPos and _cameraRotation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class CameraFollowBase : MonoBehaviour
    {
        /// <summary>
        /// Child cameras that mirror the main camera's field of view; Awake fills this list.
        /// </summary>
        protected List<Camera> _childrenCameras = new List<Camera>();

        protected Camera _camera;
        protected Transform _cameraTrs;
        protected Vector3 _cameraPos; //坐标
        protected Quaternion _cameraRotation; //朝向
        protected CameraFollowArg _toArg = new CameraFollowArg();
        protected CameraFollowArg _curArg = new CameraFollowArg();
        protected CameraFollowTransition _transition = new CameraFollowTransition();
        protected CameraShake _shaker = new CameraShake();
        private  Transform _autoFocusTrs; //自动聚焦对象的trs
        private Vector3 _autoFocusTempPos;

        public CameraFollowArg toArg
        {
            get { return _toArg; }
        }

        public CameraFollowArg curArg
        {
            get { return _curArg; }
        }

        public CameraShake shaker
        {
            get { return _shaker; }
        }

        /// <summary>
        /// trs must not be null, since its position is read at once. The focus is copied into the
        /// target right away and again in each LateUpdate.
        /// </summary>
        public void SetAutoFocusTransfrom(Transform trs)
        {
            _autoFocusTrs = trs;
            _autoFocusTempPos = _autoFocusTrs.position;
            _toArg.SetFocusPos(_autoFocusTempPos.x, _autoFocusTempPos.y, _autoFocusTempPos.z);
        }

        public void ClearAutoFocusTransform()
        {
            _autoFocusTrs = null;
        }

        public float SmoothLag
        {
            get { return _transition.SmoothLag; }
            set { _transition.SmoothLag = value; }
        }

        public float PosSmoothLag
        {
            get { return _transition.PosSmoothLag; }
            set { _transition.PosSmoothLag = value; }
        }

        protected virtual void Awake()
        {
            _camera = GetComponent<Camera>();
            _cameraTrs = transform;
            _shaker.SetCameraTransform(_cameraTrs);
            // GetComponentsInChildren also returns this object's own camera, so it is removed
            // below; the loop runs backward so that removals keep indices valid.
            GetComponentsInChildren<Camera>(true, _childrenCameras);
            int count = _childrenCameras.Count;
            for (int i = count - 1; i > -1; --i)
            {
                if (_childrenCameras[i] == _camera)
                {
                    _childrenCameras.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// LateUpdate runs after the frame's Update calls, so a focus transform moved this frame is
        /// read at its new place.
        /// </summary>
        private void LateUpdate()
        {
            if (_autoFocusTrs != null)
            {
                _autoFocusTempPos = _autoFocusTrs.position;
                _toArg.SetFocusPos(_autoFocusTempPos.x, _autoFocusTempPos.y, _autoFocusTempPos.z);
            }

            bool isShaking = _shaker.isShaking();
            bool isEqual = _toArg.IsEqual(_curArg);
            // When the target matches the current pose and no shake is running, the camera
            // transform is left untouched.
            bool useAnimation = !isEqual || isShaking;
            if (useAnimation)
            {
                _transition.SmoothParameters(_curArg, _toArg);
                ApplyParameters();

                _shaker.StepOffset();

                SetFov(_curArg.fov);
                // The shake offset is added after ApplyParameters, so it moves the camera without
                // changing the stored pose.
                _cameraTrs.position = _cameraPos + _shaker.offset;
                _cameraTrs.rotation = _cameraRotation;
            }
        }

        private void SetFov(float fov)
        {
            _camera.fieldOfView = fov;
            int count = _childrenCameras.Count;
            for (int i = count - 1; i > -1; --i)
            {
                _childrenCameras[i].fieldOfView = fov;
            }
        }

        /// <summary>
        /// Copies the target into the current pose and zeroes the smoothing velocities, so a later
        /// smoothed move starts from rest.
        /// </summary>
        public void ApplyDirectly()
        {
            _curArg.Copy(_toArg);
            _transition.Clear();

            ApplyParameters();

            SetFov(_curArg.fov);
            _cameraTrs.position = _cameraPos + _shaker.offset;
            _cameraTrs.rotation = _cameraRotation;
        }

        protected virtual void ApplyParameters()
        {
        }
    }
}
