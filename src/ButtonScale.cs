/*
 * Gives a press feel by tweening this object's scale to 90% on pointer down and back to full size
 * on release, each over 0.05 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private Button button;

	private void Start()
	{
		button = GetComponent<Button>();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		base.transform.DOScale(Vector3.one * 0.9f, 0.05f);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		base.transform.DOScale(Vector3.one, 0.05f);
	}
}
