/*
 * Shows an off-screen render in the UI: the RawImage on this object displays the render texture of
 * a PhotoProducer borrowed from PhotoProducerCache. TurnOn borrows a producer sized to this
 * RectTransform or to a given size, and TurnOff or destruction hands it back. OnEnable, OnDisable
 * and TurnOn keep the producer's container active only while this object is, which also switches
 * its camera. ShowTarget moves objects into the producer's target container and onto the cache's
 * culling layer, so that only the producer camera draws them. The camera and target methods need a
 * successful TurnOn first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class PhotoBase : MonoBehaviour
    {
        public static PhotoBase Add(GameObject go)
        {
            return GameObjectUtil.AddComponentOnce<PhotoBase>(go);
        }

        protected virtual void Awake()
        {
            // The material is read from the cache at Awake, so SetPhotoMaterial must be called
            // before this component wakes for it to take effect. The image ignores raycasts until
            // EnableClick(true).
            _rawImg = GameObjectUtil.AddComponentOnce<RawImage>(gameObject);
            _rawImg.raycastTarget = false;
            _rawImg.texture = null;
            _rawImg.material = PhotoProducerCache.Instance.GetPhotoMaterial();
        }

        protected virtual void OnEnable()
        {
            if (_producer != null)
            {
                _producer.producerContainer.SetActive(true);
            }
        }

        protected virtual void OnDisable()
        {
            // A destroyed container compares equal to null in Unity, so it is checked as well.
            if (_producer != null && _producer.producerContainer != null)
            {
                _producer.producerContainer.SetActive(false);
            }
        }


        public void EnableClick(bool isEnable)
        {
            if (isEnable)
            {
                _rawImg.raycastTarget = true;
            }
            else
            {
                _rawImg.raycastTarget = false;
            }
        }

        public PhotoProducer producer
        {
            get { return _producer; }
        }

        public void SetCameraPosition(float x, float y, float z)
        {
            // Fills the shared GlobalObject.gVec3. Assigning it copies the struct into
            // localPosition, which is relative to the producer's container.
            GlobalObject.gVec3.x = x;
            GlobalObject.gVec3.y = y;
            GlobalObject.gVec3.z = z;
            _producer.rtCamera.transform.localPosition = GlobalObject.gVec3;
        }

        public void SetCameraRotation(float x, float y, float z)
        {
            _producer.rtCamera.transform.localRotation = Quaternion.Euler(x, y, z);
        }

        public void ShowTarget(GameObject go, bool allSameLayer)
        {
            if(allSameLayer)
            {
                // With allSameLayer false only the root gets the layer. Children on other layers
                // are then not drawn by the producer camera, whose mask holds only that one layer.
                GameObjectUtil.SetLayerRecursively(go, PhotoProducerCache.Instance.GetCullingLayer());
            }
            else
            {
                go.layer = PhotoProducerCache.Instance.GetCullingLayer();
            }
            // Passing false keeps the object's local transform, so it sits at the same local
            // position inside the producer rig.
            go.transform.SetParent(_producer.targetContainer.transform, false);
        }

        public void RemoveAllTargets()
        {
            GameObjectUtil.ClearChildren(_producer.targetContainer);
        }

        public void TurnOn()
        {
            if(_producer == null)
            {
                // The size is rounded up, so a 100.2 by 50 rect asks for 101 by 50. A zero or
                // negative size makes Fetch return null, and the component stays off.
                Rect rect = (gameObject.transform as RectTransform).rect;
                _producer = PhotoProducerCache.Instance.Fetch(Mathf.CeilToInt(rect.width), Mathf.CeilToInt(rect.height));
                if (_producer == null)
                {
                    return;
                }
                _rawImg.texture = _producer.renderTexture;
            }

            // Later calls skip the fetch and only bring the container's active state in line with
            // this object.
            if (gameObject.activeInHierarchy)
            {
                _producer.producerContainer.SetActive(true);
            }
            else
            {
                _producer.producerContainer.SetActive(false);
            }
        }

        /// <summary>
        /// Width and height must round up to positive values, because the fetched producer is used
        /// without a null check.
        /// </summary>
        public void TurnOn(float width, float height)
        {
            if (_producer == null)
            {
                _producer = PhotoProducerCache.Instance.Fetch(Mathf.CeilToInt(width), Mathf.CeilToInt(height));
                _rawImg.texture =  _producer.renderTexture;
            }

            if (gameObject.activeInHierarchy)
            {
                _producer.producerContainer.SetActive(true);
            }
            else
            {
                _producer.producerContainer.SetActive(false);
            }
        }

        public bool IsOn
        {
            // True from a successful TurnOn until TurnOff.
            get { return _producer != null; }
        }

        public void TurnOff()
        {
            // Does nothing once the producer has been handed back.
            if(_producer != null)
            {
                PhotoProducerCache.Instance.Return(_producer);
                _producer = null;
            }
        }

        private void OnDestroy()
        {
            TurnOff();
        }

        #region member data

        protected PhotoProducer _producer;
        protected RawImage _rawImg;
        #endregion
    }
}
