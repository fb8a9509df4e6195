/*
 * Opens a UniWebView with its toolbar shown, either at a StreamingAssets URL built from fileName
 * or with the HTML in htmlText. Both paths share CreateWebView, which hosts the view on a
 * GameObject named WebView.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalHTMLSceneManager: MonoBehaviour
{
	public string fileName;
	public string htmlText;

	public void LoadFromFile()
	{
		UniWebView webview = CreateWebView();

		webview.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
		webview.Load();
		webview.Show();
	}

	public void LoadFromText()
	{
		UniWebView webview = CreateWebView();

		webview.LoadHTMLString(htmlText);
		webview.Show();
	}

	UniWebView CreateWebView()
	{
		GameObject go = GameObject.Find("WebView");
		if (go == null)
		{
			go = new GameObject("WebView");
		}
		// A new UniWebView component is added on every call, even when the WebView object already
		// exists and is reused.
		var webview = go.AddComponent<UniWebView>();
		webview.toolBarShow = true;
		return webview;
	}
}
