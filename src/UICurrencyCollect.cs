/*
 * Flies a currency icon in two legs, then destroys it. It first moves to a random point near the
 * start, pauses 0.1 s, then flies to the end. Both overloads raise the icon and its parent to last
 * sibling so it draws on top, and differ only in whether the end is a Transform or a Vector2.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UICurrencyCollect : MonoBehaviour
{
	/// <summary>
	/// t1 and t2 are the durations of the first and second legs.
	/// </summary>
	private float t1 = 0.6f;

	private float t2 = 0.2f;

	/// <summary>
	/// Each holds one waypoint, so DOPath runs from the current position to it; reused on each
	/// call.
	/// </summary>
	private Vector3[] _v_middle = new Vector3[1] { new Vector3(0f, 0f, 0f) };

	private Vector3[] _v_end = new Vector3[1] { new Vector3(0f, 0f, 0f) };

	private Transform targetPos;

	private Vector3 _startPos1;

	private Vector3 _endPos;

	private CanvasGroup cg;

	private void Start()
	{
		cg = GetComponent<CanvasGroup>();
	}

	private void Update()
	{
	}

	public void SetFlyParam(float mTime)
	{
		// Worked: mTime 1 gives 0.6 s per leg, plus the 0.1 s pause, 1.3 s in all.
		t1 = mTime * 0.6f;
		t2 = mTime * 0.6f;
	}

	public void InitAnimation(Transform targetPosFinal)
	{
		_startPos1 = base.transform.position;
		_endPos = targetPosFinal.position;
		base.transform.SetAsLastSibling();
		base.transform.parent.transform.SetAsLastSibling();
		// x from -2 to 2.49 and y from 0.5 to 2.49.
		float x = UnityEngine.Random.Range(-200, 250) / 100f;
		float y = UnityEngine.Random.Range(50, 250) / 100f;
		_v_middle[0] = _startPos1 + new Vector3(x, y, 0f);
		_v_end[0] = _endPos;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(base.transform.DOPath(_v_middle, t1, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear));
		// Short hover between the two legs.
		sequence.AppendInterval(0.1f);
		sequence.Append(base.transform.DOPath(_v_end, t2, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear));
		sequence.AppendCallback(delegate
		{
			// The object is destroyed here, so callers must not keep or reuse it.
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	public void InitAnimation(Vector2 endPos)
	{
		_startPos1 = base.transform.position;
		base.transform.SetAsLastSibling();
		base.transform.parent.transform.SetAsLastSibling();
		float x = UnityEngine.Random.Range(-200, 250) / 100;
		float y = UnityEngine.Random.Range(50, 250) / 100;
		_v_middle[0] = _startPos1 + new Vector3(x, y, 0f);
		// z becomes 0 when the Vector2 converts to Vector3.
		_v_end[0] = endPos;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(base.transform.DOPath(_v_middle, t1, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear));
		sequence.AppendInterval(0.1f);
		sequence.Append(base.transform.DOPath(_v_end, t2, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear));
		sequence.AppendCallback(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
