/*
 * Logs a production message every MakerTime seconds, driven by a coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialMaker : MonoBehaviour
{
    public float MakerTime;
    void Start()
    {
        StartCoroutine(Timer());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator Timer()
    {
       // The loop has no exit; it waits before each call, so the first log comes one full
       // MakerTime after Start.
       while(true) {
            yield return new WaitForSeconds(MakerTime);
             _GenMaterial();
       }
    }

    void _GenMaterial()
    {
        Debug.Log("生产商品");
    }

    void LevelUp()
    {
    }
}
