/*
 * Spawns coins at posIdx on OnFart, scaling them in and scattering them to random points inside
 * this object's BoxCollider2D. On mouse up, every spawned coin in coinList is swapped for a UI
 * coin under a CoinParent on the target canvas, and UICurrencyCollect animates it toward
 * targetPos. targetPos is the MainPanel coin when that panel is shown; otherwise it keeps its
 * Inspector value.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TukLajiao : MonoBehaviour
{

    public GameObject sceneCoin;
    private List<Transform> coinList = new List<Transform>();

    private List<Transform> uiCoins = new List<Transform>();
    private BoxCollider2D boxCollider2D;
    public Transform posIdx;
    public Transform targetPos;
    private int idx = 0;

    public GameObject Coin;
    
    // Start is called before the first frame update
    void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        // GetShowUI returns null here if MainPanel is not shown yet, so OnFart looks it up again
        // before each spawn.
        MainPanel mainPanel = MonoSingleton<UIManager>.Instance.GetShowUI("MainPanel")  as MainPanel;
        Debug.Log(mainPanel);
        if(mainPanel != null)
        {
            targetPos = mainPanel.coin.transform;
            Debug.Log(targetPos);
        }
    }

    public void OnFart()
    {
        MainPanel mainPanel = MonoSingleton<UIManager>.Instance.GetShowUI("MainPanel") as MainPanel;
        if(mainPanel != null)
        {
            targetPos = mainPanel.coin.transform;
        }
        GameObject coin = Instantiate(sceneCoin, transform.position, Quaternion.identity);
        coinList.Add(coin.transform);
        // Using the list count as sorting order draws each new coin above the earlier ones, e.g.
        // the third coin gets order 3.
        coin.GetComponent<SpriteRenderer>().sortingOrder = coinList.Count;
        // The coin is created at this object's position but moved at once to posIdx, so posIdx is
        // the real start point.
        coin.transform.position = posIdx.transform.position;
        Vector2 rd = GetRandomPos();
        // Starting from zero scale, the coin grows to 0.5 while moving to the random point, both
        // over 0.2 seconds.
        coin.transform.localScale = Vector3.zero;
        coin.transform.DOScale(0.5f, 0.2f);
        coin.transform.DOMove(rd, 0.2f);
    }

    Vector2 GetRandomPos()
    {
        // The random point lies within the collider's axis-aligned world bounds, not necessarily
        // inside its exact shape.
        var tuBounds = boxCollider2D.bounds;
        float randomX = Random.Range(tuBounds.min.x, tuBounds.max.x);
        float randomY = Random.Range(tuBounds.min.y, tuBounds.max.y);
        return new Vector2(randomX, randomY);
    }

    void FlyCoinToUI(Transform tr)
    {
        // targetPos must sit under a root that has a Canvas, or root is null and the lookup below
        // fails.
        Canvas root = targetPos.root.GetComponent<Canvas>();
        // CoinParent is created once per canvas and reused. It is set as last sibling so the coins
        // draw above the other UI.
        Transform coinTr = root.gameObject.transform.Find("CoinParent");
        if (coinTr == null)
        {
            GameObject go = new GameObject("CoinParent");
            go.AddComponent<RectTransform>();
            coinTr = go.transform;
            coinTr.SetParent(root.gameObject.transform);
            coinTr.SetAsLastSibling();
        }
        coinTr.localScale = Vector3.one;
        RectTransform canvasTr = coinTr.gameObject.GetComponent<RectTransform>();
        Debug.Log(tr.position);
        Vector2 imageUILocalPos = WorldToGUIPosition(canvasTr, Camera.main, tr.position);
        // Zeroing the parent's anchored position keeps it aligned with the center-based positions
        // from WorldToGUIPosition.
        coinTr.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        GameObject uiCoin = Instantiate(Coin, Vector3.zero, Quaternion.identity, coinTr.transform);
        uiCoin.transform.localPosition = imageUILocalPos;
        uiCoin.transform.localScale = Vector3.one * 0.5f;
        // Each coin gets its own duration from 0.5 to 0.7 seconds, so the scale-up of a batch is
        // staggered.
        float internalTime = Random.Range(0.5f, 0.7f);
        uiCoin.transform.DOScale(1, internalTime);
        uiCoin.GetComponent<UICurrencyCollect>().InitAnimation(targetPos);
    }


    private void OnMouseUp() 
    {
        // Each coin's world position is read by FlyCoinToUI before Destroy; the list is cleared
        // after the loop because changing it inside foreach would throw.
        foreach(var t in coinList)
        {
            FlyCoinToUI(t);
            Destroy(t.gameObject);
        }
        coinList.Clear();
    }

    Vector2 WorldToScreenPoint(Vector3 worldPoint)
    {
        return RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint) ;
    }


    /// <summary>   
    /// 世界坐标转UI坐标 
    /// </summary>  
    /// <param name="rect">In which RectTransform you want to see</param>  
    /// <param name="main">World-X? Orthographic-X?</param>   
    /// <param name="objWorldPos">The Obj's World Position</param>   
    private Vector3 WorldToGUIPosition(RectTransform rect, Camera main, Vector3 objWorldPos)
    {
        // Viewport coordinates run 0 to 1, and shifting by half the rect size gives
        // center-relative positions. For example, width 1080 and viewport x 0.75 give 810 - 540 =
        // 270.
        Vector2 objScreenViewport = main.WorldToViewportPoint(objWorldPos);
        float canvasWidth = rect.rect.width;
        float canvasHeight = rect.rect.height;
        return new Vector2(canvasWidth * objScreenViewport.x - canvasWidth * 0.5f, canvasHeight * objScreenViewport.y - canvasHeight * 0.5f);
    }
}
