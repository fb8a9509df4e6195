using UnityEngine;
using UnityEngine.UI;

namespace Runtime.WebView
{
    public class WebViewManager : MonoSingleton<WebViewManager>
    {
        public void Show(string url)
        {
            // Each call creates a new GameObject named UniWebView carrying the component.
            var uiObj = new GameObject("UniWebView");
            uiObj.AddComponent<UniWebView>();
        }
    }
}
