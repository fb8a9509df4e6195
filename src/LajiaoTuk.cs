using DG.Tweening;
using Runtime.Tools;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Empty behaviour; it holds no state and does nothing each frame.
/// </summary>
public class LajiaoTuk : MonoBehaviour
{

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
