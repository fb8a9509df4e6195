/*
 * Opens the given URL through Unity's Application.OpenURL.
 */
using UnityEngine;

/// <summary>
/// 打开链接
/// </summary>
public class OpenURL : MonoBehaviour
{
    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }
}
