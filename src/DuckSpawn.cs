/*
 * Spawns ducks at random points inside this object's box collider on a repeating timer. Each Timer
 * run waits DuckFrequencyTime seconds and rolls against DuckAIBornProbability out of 10000. A miss
 * restarts the timer, while a hit spawns one duck and ends that chain until the duck's destroy
 * callback starts a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DuckSpawn : MonoBehaviour
{
    public GameObject duckAI;
    private BoxCollider2D _boxCollider2D;

    private bool haveDuck = false;
    private void Start()
    {
        _boxCollider2D = GetComponent<BoxCollider2D>();
        
        StartCoroutine(Timer());
    }

    private void SpawnDuck()
    {
        var pos = GetRandomPos();

        var singleDuck = Instantiate(duckAI, pos, Quaternion.identity);
        singleDuck.transform.parent = transform;
        // The duck starts at zero scale and grows to full size over 0.2 seconds with DOTween.
        singleDuck.transform.localScale = Vector3.zero;
        singleDuck.transform.DOScale(1f, 0.2f);
        singleDuck.GetComponent<DuckAI1>().SetOnDestroy(OnDuckDestroy);
        singleDuck.GetComponent<DuckAI1>().polygonCollider2D = GetComponent<PolygonCollider2D>();
    }

    Vector2 GetRandomPos()
    {
        var bounds = _boxCollider2D.bounds;
        
        var x = UnityEngine.Random.Range(bounds.min.x, bounds.max.x);
        var y = UnityEngine.Random.Range(bounds.min.y, bounds.max.y);

        return new Vector2(x, y);
    }

    void OnDuckDestroy()
    {
        StartCoroutine(Timer());
    }
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(GlobalConfig.DuckFrequencyTime);
        // With DuckAIBornProbability at 100000, every roll of 0..9999 passes, so a duck spawns
        // after each 8-second wait.
        if(UnityEngine.Random.Range(0,10000)<GlobalConfig.DuckAIBornProbability)
            SpawnDuck();
        else
        {
            StartCoroutine(Timer());
        }
    }
}
