// Stand-in for UniWebView's helper: builds file URLs for StreamingAssets.
using System.IO;
using UnityEngine;

public class UniWebViewHelper
{
    public static string streamingAssetURLForPath(string path)
    {
        return "file://" + Path.Combine(Application.streamingAssetsPath, path);
    }
}
