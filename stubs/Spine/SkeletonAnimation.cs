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
        // Blank skeletons need no asset from the host: each component starts with a blank one (copies share their original's).
        public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        public float timeScale = 1f;

        public Skeleton skeleton;
        public Spine.AnimationState state;

        public string AnimationName => state.GetCurrent(0)?.Animation.Name;

        void Awake()
        {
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
        public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        public float timeScale = 1f;

        public Skeleton Skeleton { get; private set; }
        public Spine.AnimationState AnimationState { get; private set; }

        protected override void Awake()
        {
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
