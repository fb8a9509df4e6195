using UnityEngine;
using UnityEngine.UI;

namespace Runtime.WebView
{
    public class WebViewManager : MonoSingleton<WebViewManager>
    {
        public void Show(string url)
        {
            // Each call creates a new GameObject named UniWebView whose view loads and shows url.
            var uiObj = new GameObject("UniWebView");
            var webview = uiObj.AddComponent<UniWebView>();
            webview.url = url;
            webview.Load();
            webview.Show();
        }
    }
}
