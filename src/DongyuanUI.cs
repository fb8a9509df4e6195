using UnityEngine;

/// <summary>
/// Spins the object around z each frame.
/// </summary>
public class DongyuanUI : MonoBehaviour
{
	public float speed = 50f;

	private float axisZ;

	private void Start()
	{
	}

	private void Update()
	{
		// axisZ keeps growing more negative, but Rotate with an angle normalises the axis, so only
		// speed × deltaTime sets the angle.
		axisZ -= 20f;
		base.transform.Rotate(new Vector3(0f, 0f, axisZ), speed * Time.deltaTime);
	}
}
