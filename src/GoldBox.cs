/*
 * A timed reward box button. Each time it is enabled, it restarts a countdown from
 * GlobalConfig.AdBoxDisappearTime and a loop that triggers the Jump animation every jumpCd
 * seconds. The countdown shows whole seconds and calls the registered expiry callback at zero.
 * Disabling the box stops both coroutines. Clicks are passed to the single callback set through
 * SetOnClickListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GoldBox : MonoBehaviour
{
    public Button goldBox;
    public TextMeshProUGUI countDownText;
    public Animator goldBoxAni;
    public float countDownTime;
    public float jumpCd = 5f;

    private Action onClick;
    private Action onCountDownOver;

    // Start is called before the first frame update
    void Start()
    {
        goldBox.onClick.AddListener(OnClickGoldBox);
    }

    public void SetOnCountDownOver(Action act)
    {
        onCountDownOver = act;
    }

    private void OnEnable()
    {
        // 60秒之内必须点击，否则这次机会消失
        countDownTime = GlobalConfig.AdBoxDisappearTime;
        StartCoroutine(CountDownIE());
        StartCoroutine(Jump());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
    
    private IEnumerator CountDownIE()
    {
        // The value is shown before it is decremented. A time of 3 shows 3s, 2s and 1s, then calls
        // the callback about three seconds after enabling. A time of zero or less calls it at
        // once.
        while (countDownTime > 0)
        {
            countDownText.text = countDownTime + "s";
            yield return new WaitForSeconds(1);
            countDownTime--;
        }
        
        onCountDownOver?.Invoke();
    }

    // 每隔一段时间让宝箱跳动一次
    private IEnumerator Jump()
    {
        while (true)
        {
            yield return new WaitForSeconds(jumpCd);
            goldBoxAni.SetTrigger("Jump");
        }
    }
    
    private void OnClickGoldBox()
    {
        Debug.Log("点击了宝箱");
        onClick?.Invoke();
    }

    public void SetOnClickListener(Action act)
    {
        onClick = act;
    }
}
