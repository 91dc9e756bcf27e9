// Stand-in for spine-unity's Spine.Unity.SkeletonGraphic: a skeleton shown in the UI, a Graphic with a
// Skeleton and an AnimationState made from its skeletonDataAsset (on Awake, or on first use), moved
// on every frame by Time.deltaTime times timeScale. It starts with startingAnimation (looping with
// startingLoop). Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : Graphic, ISkeletonAnimation, IAnimationStateComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        private Skeleton m_Skeleton;
        private AnimationState m_State;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return m_Skeleton;
            }
        }

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return m_State;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (m_Skeleton != null && !overwrite)
            {
                return;
            }
            SkeletonData data = skeletonDataAsset == null ? null : skeletonDataAsset.GetSkeletonData(false);
            m_Skeleton = data == null ? null : new Skeleton(data);
            m_State = data == null ? null : new AnimationState(data);
            if (m_State != null && !string.IsNullOrEmpty(startingAnimation))
            {
                m_State.SetAnimation(0, startingAnimation, startingLoop);
            }
        }

        protected override void Awake()
        {
            Initialize(false);
        }

        void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            AnimationState state = AnimationState;
            if (state != null)
            {
                state.Update(deltaTime * timeScale);
            }
        }

        /// <summary>
        /// Would draw the pose; the stand-in draws nothing.
        /// </summary>
        public void LateUpdate()
        {
        }
    }
}
