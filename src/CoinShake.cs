/*
 * Signals a lack of coins by jittering the object left and right, then plays the coin-lack sound.
 * Shake captures the rest position, snaps back to it and starts GoShake, which restores it at the
 * end.
 */
using System.Collections;
using UnityEngine;

public class CoinShake : MonoBehaviour
{
	public Vector3 shakeRate = new Vector3(0.04f, 0.04f, 0.04f);

	public float shakeTime = 0.2f;

	public float shakeDertaTime = 0.05f;

	private Vector3 defaultPos = Vector3.zero;

	public void Shake()
	{
		// A zero defaultPos counts as unset, so an object resting at the origin recaptures its
		// position on every call.
		if (defaultPos.Equals(Vector3.zero))
		{
			defaultPos = base.gameObject.transform.position;
		}
		base.gameObject.transform.position = defaultPos;
		StartCoroutine(GoShake());
		AudioManager.Instance.PlayCoinLackSound();
	}

	public IEnumerator GoShake()
	{
		Vector3 oriPosition = defaultPos;
		for (float i = 0f; i < shakeTime; i += shakeDertaTime)
		{
			// With the defaults, i × 20 floors to 0, 1, 2, 3, giving left, right, left, right.
			if (Mathf.Floor(i * (1f / shakeDertaTime)) % 2f == 0f)
			{
				base.gameObject.transform.position = oriPosition - shakeRate.x * Vector3.right;
			}
			else
			{
				base.gameObject.transform.position = oriPosition + shakeRate.x * Vector3.right;
			}
			yield return new WaitForSeconds(shakeDertaTime);
		}
		base.gameObject.transform.position = defaultPos;
	}
}
