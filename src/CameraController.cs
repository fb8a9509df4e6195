/*
 * Scrolls an orthographic camera vertically by one-finger drag, then lets it glide with decaying
 * speed after release, kept between the bottom and top markers. Update reads input only while
 * UIManager reports no popup. HandleInputInNative picks by touch count: one touch starts or moves
 * the drag, none runs the glide, and two or more stop it and flag a resync. Start sizes the camera
 * before placing it, because placement uses orthographicSize. LimitPosition runs after every move
 * and stops the glide at either bound.
 */
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviour
{
	/// <summary>
	/// Last pointer position in screen pixels, the reference for the next frame's world offset.
	/// </summary>
	private Vector2 prevMousePos = Vector3.zero;

	/// <summary>
	/// World units per second from the last drag frame; it drives the glide, and zero means at
	/// rest.
	/// </summary>
	private Vector3 Speed = Vector3.zero;

	private Vector3 offSet = Vector3.zero;

	private Vector3 startMousePosition = Vector3.zero;

	/// <summary>
	/// Share of speed kept per second: Speed is scaled by rate^deltaTime, so 0.1 over a 0.5 s frame
	/// keeps about 32%.
	/// </summary>
	public float decelerationRate = 0.1f;

	public float moveOffset = 7.5f;

	public float DesignWidth = 750f;

	public float DesignHeight = 1334f;

	public Transform bottom;

	public Transform top;

	public Camera m_camera;

	/// <summary>
	/// Set while two or more fingers are down, so the next one-finger move restarts from its own
	/// position instead of jumping.
	/// </summary>
	private bool haveMoreTouch;

	public float PhoneWidth;

	public float PhoneHeight;

	public float RateOfPhone;

	public float RateOfDesign;

	private void Update()
	{
		if (!MonoSingleton<UIManager>.Instance.HavePupupUIShow())
		{
			HandleInputInNative();
		}
	}

	public void MoveRightScreen()
	{
		// Tweens x by moveOffset over 0.5 s; this path does not go through LimitPosition.
		base.transform.DOMove(new Vector3(base.transform.position.x + moveOffset, base.transform.position.y, base.transform.position.z), 0.5f);
	}

	public void MoveLeftScreen()
	{
		base.transform.DOMove(new Vector3(base.transform.position.x - moveOffset, base.transform.position.y, base.transform.position.z), 0.5f);
	}

	private void OnNativeMove(Touch touch)
	{
		Vector3 touchPosition = touch.position;
		if (haveMoreTouch)
		{
			haveMoreTouch = false;
			prevMousePos = touchPosition;
		}
		// offSet only feeds Speed for the glide; the drag itself moves by the raw touch delta
		// below.
		offSet = m_camera.ScreenToWorldPoint(touchPosition) - m_camera.ScreenToWorldPoint(prevMousePos);
		offSet.x = 0f;
		prevMousePos = touchPosition;
		Speed = offSet / Time.deltaTime;
		// Dragging the finger up moves the camera down, at 100 pixels per world unit.
		base.transform.Translate(new Vector3(0f, -touch.deltaPosition.y * 0.01f, 0f), Space.World);
		LimitPosition();
	}

	private void HandleInputInNative()
	{
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			switch (touch.phase)
			{
			case TouchPhase.Began:
				prevMousePos = touch.position;
				Speed = Vector3.zero;
				break;
			case TouchPhase.Moved:
				OnNativeMove(touch);
				break;
			}
			return;
		}
		if (Input.touchCount == 0)
		{
			// Glide: runs only after a drag left a nonzero Speed.
			if (!Speed.Equals(Vector3.zero))
			{
				Speed *= Mathf.Pow(decelerationRate, Time.deltaTime);
				// Below 1 unit per second the glide snaps to a stop, so it always ends.
				if (Mathf.Abs(Vector3.Magnitude(Speed)) < 1f)
				{
					Speed = Vector3.zero;
				}
				Vector3 delta = Speed * Time.deltaTime;
				delta.x = 0f;
				// Subtracted because Speed follows the finger, and the camera moves the opposite
				// way.
				base.transform.localPosition -= delta;
				LimitPosition();
			}
		}
		else
		{
			// Multi-touch freezes the glide and marks the next single touch for resync.
			haveMoreTouch = true;
			prevMousePos = Input.GetTouch(0).position;
			Speed = Vector3.zero;
		}
	}

	private void Start()
	{
		AdjustCameraSize();
		// Puts the view's top edge on the top marker.
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, top.position.y - GetComponent<Camera>().orthographicSize, base.transform.localPosition.z);
	}

	private void AdjustCameraSize()
	{
		PhoneWidth = Screen.width;
		PhoneHeight = Screen.height;
		RateOfPhone = PhoneHeight / PhoneWidth;
		RateOfDesign = DesignHeight / DesignWidth;
		// This first value is overwritten two lines below.
		m_camera.orthographicSize = PhoneHeight / 200f;
		float baseSize = RateOfPhone * DesignWidth / 200f * PhoneWidth / DesignWidth;
		// Worked: on a 1080×1920 screen with the 750×1334 design, 1920/200 × 750/1080 ≈ 6.67; the
		// view is then 2 × 6.67 × 1080/1920 = 7.5 units wide, DesignWidth/100 on any aspect, which
		// equals the default moveOffset.
		m_camera.orthographicSize = baseSize * DesignWidth / PhoneWidth;
	}

	/// <summary>
	/// The bottom check runs second, so if the view is taller than the gap, it rests on the bottom
	/// marker.
	/// </summary>
	private void LimitPosition()
	{
		if (base.transform.localPosition.y + GetComponent<Camera>().orthographicSize > top.position.y)
		{
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, top.position.y - GetComponent<Camera>().orthographicSize, base.transform.localPosition.z);
			Speed = Vector3.zero;
		}
		if (base.transform.localPosition.y - GetComponent<Camera>().orthographicSize < bottom.position.y)
		{
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, bottom.position.y + GetComponent<Camera>().orthographicSize, base.transform.localPosition.z);
			Speed = Vector3.zero;
		}
	}

	public void MoveToRightArea()
	{
		Debug.Log(111);
	}

	public void MoveToLeftArea()
	{
	}

	/// <summary>
	/// Mouse variant: moves by the world offset itself, so content stays under the cursor, then
	/// glides the same way.
	/// </summary>
	private void HandleMouseInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			prevMousePos = Input.mousePosition;
			startMousePosition = Input.mousePosition;
		}
		if (Input.GetMouseButton(0))
		{
			Vector3 mousePosition = Input.mousePosition;
			offSet = m_camera.ScreenToWorldPoint(mousePosition) - m_camera.ScreenToWorldPoint(prevMousePos);
			offSet.x = 0f;
			base.transform.localPosition -= offSet;
			LimitPosition();
			prevMousePos = mousePosition;
			Speed = offSet / Time.deltaTime;
		}
		else
		{
			if (Speed.Equals(Vector3.zero))
			{
				return;
			}
			Speed *= Mathf.Pow(decelerationRate, Time.deltaTime);
			if (Mathf.Abs(Vector3.Magnitude(Speed)) < 1f)
			{
				Speed = Vector3.zero;
			}
			Vector3 delta = Speed * Time.deltaTime;
			delta.x = 0f;
			base.transform.localPosition -= delta;
			LimitPosition();
		}
	}
}
