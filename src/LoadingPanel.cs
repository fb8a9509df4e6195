/*
 * Popup loading screen. It waits for GameManager.InitSDK to call back, then loads TestScene2
 * asynchronously with activation held. A displayed value, processValue, creeps 0.03 per frame
 * toward the real progress, then on to past 1. Only then does it activate the scene and close
 * itself and CadpaPanel. Update scrolls the background texture, draws the bar and percentage, and
 * shows the SDK info string.
 */
using System.Collections;
using Runtime.Commands;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPanel : BaseUI
{
	public AsyncOperation async;

	public Image background;

	public TextMeshProUGUI progressText;

	public Image progressBar;

	public float processValue;

	public float scrollSpeed = 0.5f;

	public Text did;

	public Button cadpaButton;

	public LoadingPanel()
	{
		base.UIType = EUIType.Popup;
	}

	private void Start()
	{
		Singleton<GameManager>.Instance.InitSDK(delegate
		{
			StartCoroutine(StartLoadingScene());
		});
		cadpaButton.onClick.AddListener(delegate
		{
			MonoSingleton<UIManager>.Instance.ShowUI("CadpaPanel", null);
		});
	}

	private IEnumerator StartLoadingScene()
	{
		float maxSpeed = 0.03f;
		async = SceneManager.LoadSceneAsync("TestScene2");
		// With activation held, Unity stops progress at 0.9, which ends the outer loop.
		async.allowSceneActivation = false;
		while (async.progress < 0.9f)
		{
			while (processValue < async.progress)
			{
				// At 0.03 per frame, reaching 0.9 from 0 takes at least 30 frames.
				processValue += maxSpeed;
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		while (processValue < 1f)
		{
			processValue += maxSpeed;
			yield return new WaitForEndOfFrame();
		}
		// Activation happens only once the value exceeds 1.
		if (processValue > 1f)
		{
			async.allowSceneActivation = true;
			MonoSingleton<UIManager>.Instance.CloseUI("LoadingPanel");
			MonoSingleton<UIManager>.Instance.CloseUI("CadpaPanel");
		}
	}

	private void Update()
	{
		float offset = -Time.time * scrollSpeed;
		background.material.mainTextureOffset = new Vector2(offset, offset);
		// Clamped so the display never passes 100%; 0.876 shows "87%".
		float progress = Mathf.Min(processValue, 1f);
		progressBar.fillAmount = progress;
		progressText.text = Mathf.Floor(progress * 100f) + "%";
		did.text = Singleton<SDKManager>.Instance.initInfoStr;
	}
}
