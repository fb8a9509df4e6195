// Stand-in for UniWebView's web view component: no browser here, it keeps what it loaded and whether it is shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;
    public bool toolBarShow;
    // Options set on the object in the scene: load url when the component starts, show once a load completes.
    public bool loadOnStart;
    public bool autoShowWhenLoadComplete;

    // What the view holds: the URL it last loaded, or the HTML text it was given instead.
    public string loadedUrl { get; private set; }
    public string loadedHtml { get; private set; }
    public bool isShown { get; private set; }

    void Start()
    {
        if (loadOnStart)
        {
            Load();
        }
    }

    public void Load()
    {
        loadedUrl = url;
        loadedHtml = null;
        Debug.Log("UniWebView: load " + url);
        LoadComplete();
    }

    public void LoadHTMLString(string htmlString)
    {
        loadedUrl = null;
        loadedHtml = htmlString;
        Debug.Log("UniWebView: load HTML " + htmlString);
        LoadComplete();
    }

    void LoadComplete()
    {
        if (autoShowWhenLoadComplete)
        {
            Show();
        }
    }

    public void Show()
    {
        isShown = true;
        Debug.Log("UniWebView: show");
    }
}
