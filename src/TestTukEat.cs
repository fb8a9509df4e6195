/*
 * Drives a character's Animator flags from the A, B and C keys and shows a dialog bubble.
 * ShowDialog picks its text from the shared clickCount, and isShowing keeps the TukLazy message
 * from stacking. The TukLazy handler is registered with MsgCenter in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TestTukEat : MonoBehaviour
{
    public Transform dialog;
    Animator _animator;

    private string[] infos = new string[] {"???", "谁在点我?", "有什么事吗?", "不要打扰我吃饭"};
    public TextMeshProUGUI info;

    bool isShowing = false;
    int clickCount = 0;

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        dialog.gameObject.SetActive(false);
        // OnTukLazy runs whenever a TukLazy message is sent, once this Start has run.
        Singleton<MsgCenter>.Instance.Register(MsgType.TukLazy, OnTukLazy);
    }

    void OnTukLazy()
    {
        // While a lazy message is up, further TukLazy messages are ignored until TimerClose clears
        // isShowing two seconds later.
        if(isShowing) return;
        ShowDialog("好像有兔在偷懒...", true);
        isShowing = true;
        StartCoroutine(TimerClose());
    }

    IEnumerator TimerClose()
    {
        yield return new WaitForSeconds(2f);
        isShowing = false;
        dialog.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            _animator.SetBool("Surprise", true);
        }
        if(Input.GetKeyDown(KeyCode.B))
        {
            dialog.gameObject.SetActive(false);
            _animator.SetBool("Surprise", false);
            _animator.SetBool("Tu", false);
        }
        if(Input.GetKeyDown(KeyCode.C))
        {
            dialog.gameObject.SetActive(false);
            _animator.SetBool("Tu", true);
        }
    }

    public void ShowSurprise()
    {
        // The integer Range excludes 100, giving 1 to 99; values below 50 are 49 of those 99, so
        // the dialog opens a little under half the time.
        if(Random.Range(1, 100) < 50)
        {
            ShowDialog();
        }
    }

    public void ShowTu()
    {
        ShowDialog("吃太多了。。。", true);
    }

    void OnMouseUp()
    {

    }

    public void ContinueEat()
    {
        StartCoroutine(ContinueEatIE());
    }

    IEnumerator ContinueEatIE()
    {
        yield return new WaitForSeconds(1f);
        dialog.gameObject.SetActive(false);
        _animator.SetBool("Surprise", false);
        _animator.SetBool("Tu", false);
    }

    /// <summary>
    /// A non-empty str is written first, but a non-custom call then overwrites it; custom calls
    /// return before clickCount changes.
    /// </summary>
    void ShowDialog(string str="", bool custom=false)
    {
        dialog.gameObject.SetActive(true);
        if(str != "")
        {
            info.text = str;
        }
        if(custom) return;
        // clickCount 0 to 3 gives a random line, 4, 5 and 6 give fixed lines, with 6 showing the
        // number 7. At 7 the text resets clickCount to 0, and the increment below makes it 1, so
        // later cycles show only three random lines.
        if(clickCount < 4)
        {
            int randomIdx = Random.Range(0, infos.Length);
            Debug.Log(infos[randomIdx]);
            info.text = infos[randomIdx];
        } else if (clickCount == 4)
        {
            info.text = "不要再点啦!!!";
        }
        else if (clickCount == 5)
        {
            info.text = "你都把我给点吐了";
        }
        else if (clickCount == 6)
        {
            info.text = $"你点了我{clickCount + 1}次了 是不是没完了";
        } 
        else 
        {
            info.text = "服了你了";
            clickCount = 0;
        }
        clickCount++;
    }

}
