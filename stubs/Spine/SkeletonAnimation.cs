// Stand-in for spine-unity's components and assets (SkeletonAnimation, SkeletonGraphic, SkeletonDataAsset, AnimationReferenceAsset).
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        AnimationStateData stateData;

        public AnimationStateData GetAnimationStateData()
        {
            return stateData ??= new AnimationStateData(new SkeletonData());
        }
    }

    public class AnimationReferenceAsset : ScriptableObject
    {
    }

    // A world-space skeleton; its state advances every frame by game time times timeScale.
    public class SkeletonAnimation : MonoBehaviour
    {
        // Blank skeletons need no asset: without one a blank data asset is made on Awake.
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;

        public Skeleton skeleton;
        public Spine.AnimationState state;

        public string AnimationName => state.GetCurrent(0)?.Animation.Name;

        void Awake()
        {
            if (skeletonDataAsset == null) skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            var data = skeletonDataAsset.GetAnimationStateData();
            skeleton = new Skeleton(data.SkeletonData);
            state = new Spine.AnimationState(data);
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }

    // The UI counterpart of SkeletonAnimation, drawn on a canvas.
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;

        public Skeleton Skeleton { get; private set; }
        public Spine.AnimationState AnimationState { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            if (skeletonDataAsset == null) skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            var data = skeletonDataAsset.GetAnimationStateData();
            Skeleton = new Skeleton(data.SkeletonData);
            AnimationState = new Spine.AnimationState(data);
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
