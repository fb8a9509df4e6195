/*
 * Counts down once a second in a UI Text, then activates the webview object and stops the
 * repeating call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour
{
	public GameObject webview;
	public Text countDownText;

	private int countDown = 10;


	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("Show", 1f, 1f);
	}

	void Show()
	{
		// The count drops before it is shown, so the first text, one second after Start, reads 9s.
		// The tenth call reaches 0 and shows the view.
		countDown--;
		countDownText.text = "Show web view in " + countDown + "s";
		if (countDown == 0)
		{
			webview.SetActive(true);
			CancelInvoke();
		}
	}
}
