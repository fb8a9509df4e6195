/*
 * Wraps a Spine SkeletonGraphic. Awake caches the component so other scripts can call Play early.
 * Start subscribes to the animation state's Start, Complete and Event callbacks and forwards them
 * as UnityActions. Start and Complete carry aniState, the last requested name; Event carries the
 * event's name. aniState begins as the object's name.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class SkeletonGraphicController : MonoBehaviour
{
	private SkeletonGraphic _skeletonGraphic;

	private Spine.AnimationState _spineAnimationState;

	public UnityAction<string> OnAnimationComplete;

	public UnityAction<string> OnAnimationStart;

	public UnityAction<string> OnStateEvent;

	/// <summary>
	/// Listeners get this stored name, not the finishing entry's own animation.
	/// </summary>
	private string aniState;

	public bool SwitchWithClearTrack;

	private void Awake()
	{
		_skeletonGraphic = GetComponent<SkeletonGraphic>();
	}

	private void Start()
	{
		_spineAnimationState = _skeletonGraphic.AnimationState;
		// Subscriptions happen in Start, so animations set before then raise no forwarded
		// callbacks.
		_spineAnimationState.Start += OnSpineAnimationStart;
		_spineAnimationState.Complete += AnimationEntry_Complete;
		_spineAnimationState.Event += StateEvent;
		aniState = _skeletonGraphic.name;
	}

	private void OnSpineAnimationStart(TrackEntry trackentry)
	{
		OnAnimationStart?.Invoke(aniState);
	}

	private void StateEvent(TrackEntry trackentry, Spine.Event e)
	{
		OnStateEvent?.Invoke(e.Data.Name);
	}

	private void AnimationEntry_Complete(TrackEntry trackentry)
	{
		OnAnimationComplete?.Invoke(aniState);
	}

	public string GetAniName()
	{
		return aniState;
	}

	/// <summary>
	/// Always restarts, without looping, even if the name is unchanged.
	/// </summary>
	public void PlayForce(string state, int trackIndex = 0)
	{
		aniState = state;
		SetAnimation(state, loop: false);
	}

	/// <summary>
	/// Same name is a no-op even if isLoop differs or the clip ended; use PlayForce to replay.
	/// </summary>
	public void Play(string state, bool isLoop = false, int trackIndex = 0)
	{
		if (aniState != state)
		{
			aniState = state;
			SetAnimation(state, isLoop);
		}
	}

	public void SetSkin(string skinName)
	{
		_skeletonGraphic.Skeleton.SetSkin(skinName);
	}

	public void SetTimeScale(float timeScale)
	{
		_skeletonGraphic.timeScale = timeScale;
	}

	private void SetAnimation(string aniName, bool loop, int trackIndex = 0)
	{
		_skeletonGraphic.AnimationState.SetAnimation(trackIndex, aniName, loop);
	}

	/// <summary>
	/// Bone world coordinates are in skeleton space, so TransformPoint maps them through this
	/// graphic's transform.
	/// </summary>
	public Vector3 GetBonePos(string slotName)
	{
		Slot slot = _skeletonGraphic.Skeleton.FindSlot(slotName);
		return _skeletonGraphic.transform.TransformPoint(new Vector3(slot.Bone.WorldX, slot.Bone.WorldY, 0f));
	}
}
