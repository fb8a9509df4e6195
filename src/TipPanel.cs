/*
 * Speech-bubble tip delivered by a head. Show reuses the open TipPanel or opens a new one. The
 * head slides from the hide marker to the default marker, and the bubble pops in with the text.
 * After showInfoTime the bubble shrinks, the head slides back and the panel closes.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class TipPanel : BaseUI
{
    public RectTransform head;
    public RectTransform dialogObjRT;
    public RectTransform defaultPosRT;
    public RectTransform hidePosRT;
    public RectTransform dialogBorder;
    public TextMeshProUGUI infoText;
    public float headMoveTime = 1f;
    private string info;
    public float showInfoTime = 1f;

    public static void Show(string info)
    {
        if (MonoSingleton<UIManager>.Instance.IsUIShow("TipPanel"))
        {
            var panel = MonoSingleton<UIManager>.Instance.GetShowUI("TipPanel") as TipPanel;
            panel.SetText(info);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.ShowUI<string>("TipPanel", info);
        }
    }

    public TipPanel()
    {
        UIType = EUIType.CellPanel;
    }


    public override void OnEnter<T>(T param)
    {
        dialogObjRT.position = hidePosRT.position;
        SetText(param.ToString());
    }

    /// <summary>
    /// Each call stops running tweens and the pending close timer, so a new tip restarts the
    /// display time; a head already within 0.01 of the default marker shows the text at once
    /// instead of moving.
    /// </summary>
    public void SetText(string info)
    {
        this.info = info;
        dialogBorder.gameObject.SetActive(false);
        dialogBorder.DOKill();
        dialogObjRT.DOKill();
        StopAllCoroutines();
        if (Vector2.Distance(defaultPosRT.position, dialogObjRT.position) < 0.01f)
        {
            OnHeadMoveEnd();
            return;
        }

        dialogObjRT.DOMove(defaultPosRT.position, headMoveTime).OnComplete(OnHeadMoveEnd);
    }

    private void OnHeadMoveEnd()
    {
        dialogBorder.gameObject.SetActive(true);
        infoText.text = info;
        // The bubble grows from zero to full size over 0.1 s.
        dialogBorder.localScale = Vector3.zero;
        dialogBorder.DOScale(1f, 0.1f);
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(showInfoTime);
        dialogBorder.DOScale(0, 0.1f).OnComplete(() =>
        {
            dialogObjRT.DOMove(hidePosRT.position, 0.1f).OnComplete(() =>
            {
                MonoSingleton<UIManager>.Instance.CloseUI("TipPanel");
            });
        });
    }
}
