/*
 * Wraps a Spine SkeletonAnimation found on the same GameObject. Start subscribes to its
 * AnimationState start, complete and event callbacks and re-raises them through UnityActions. Play
 * and PlayForce record the requested name in aniState and forward to SetAnimation. The start and
 * complete listeners receive that recorded name, not the name carried by the firing track entry.
 * Start relies on Awake having fetched the component first.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Tools
{
    public class SkeletonAnimationController : MonoBehaviour
    {
        private Spine.Unity.SkeletonAnimation _skeletonAnimation;
        private Spine.AnimationState _spineAnimationState;

        public UnityAction<string> OnAnimationComplete;
        public UnityAction<string> OnAnimationStart;
        public UnityAction<string> OnStateEvent;
        
        /// <summary>
        /// Last name requested through Play or PlayForce, seeded in Start from the component's
        /// AnimationName. With several tracks it may not match the track whose callback fired.
        /// </summary>
        private string aniState;
        public bool SwitchWithClearTrack;

        private void Awake()
        {
            _skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();
        }

        private void Start()
        {
            _spineAnimationState = _skeletonAnimation.state;
            _spineAnimationState.Start += OnSpineAnimationStart;
            _spineAnimationState.Complete += AnimationEntry_Complete;
            _spineAnimationState.Event += StateEvent;
            
            aniState = _skeletonAnimation.AnimationName;
        }

        private void OnSpineAnimationStart(Spine.TrackEntry trackentry)
        {
            // Reports aniState rather than reading the animation from trackentry.
            OnAnimationStart?.Invoke(aniState);
        }

        private void StateEvent(Spine.TrackEntry trackentry, Spine.Event e)
        {
            OnStateEvent?.Invoke(e.Data.Name);
        }

        private void AnimationEntry_Complete(Spine.TrackEntry trackentry)
        {
            OnAnimationComplete?.Invoke(aniState);
        }

        public string GetAniName()
        {
            return aniState;
        }

        /// <summary>
        /// Skips the same-name check in Play, so the animation always restarts, and it never loops.
        /// </summary>
        public void PlayForce(string state, int trackIndex = 0)
        {
            aniState = state;
            SetAnimation(state, false, trackIndex);
        }

        public void Play(string state, bool isLoop = false, int trackIndex = 0)
        {
            // Calling Play("run") every frame leaves the running animation alone. A changed isLoop
            // or trackIndex is also ignored while the name matches.
            if (aniState == state)
            {
                return;
            }

            aniState = state;
            SetAnimation(state, isLoop, trackIndex);
        }

        public void SetSkin(string skinName)
        {
            _skeletonAnimation.skeleton.SetSkin(skinName);
        }

        public void SetTimeScale(float timeScale)
        {
            _skeletonAnimation.timeScale = timeScale;
        }

        private void SetAnimation(string aniName, bool loop, int trackIndex = 0)
        {
            // Resets slots to their setup pose and empties the track before the new animation is
            // set.
            if (SwitchWithClearTrack)
            {
                _skeletonAnimation.skeleton.SetSlotsToSetupPose();
                _skeletonAnimation.state.ClearTrack(trackIndex);
            }

            _skeletonAnimation.state.SetAnimation(trackIndex, aniName, loop);
        }

        public Vector3 GetBonePos(string slotName)
        {
            
            var slot = _skeletonAnimation.skeleton.FindSlot(slotName);
            
            // Bone world coordinates are in the skeleton's local space; TransformPoint turns them
            // into scene world space with z at 0.
            return _skeletonAnimation.transform.TransformPoint(new Vector3(slot.Bone.WorldX, slot.Bone.WorldY, 0));
        }
        
    }
}
