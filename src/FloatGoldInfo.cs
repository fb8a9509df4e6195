using DG.Tweening;
using TMPro;
using UnityEngine;

public class FloatGoldInfo : MonoBehaviour
{
    public RectTransform priceTip;
    private Vector2 floatTipDefaultPos;
    public TextMeshProUGUI priceTipText;
    public float FloatTipOffsetY;
    public float FloatTipTime;
    
    /// <summary>
    /// Raises the tip by FloatTipOffsetY over FloatTipTime, then hides it and puts it back at its
    /// start position so it can be used again. A float still running is stopped, and its start kept.
    /// </summary>
    public void Float(int gold)
    {
            priceTip.DOKill();
            if (!priceTip.gameObject.activeSelf)
            {
                floatTipDefaultPos = priceTip.position;
            }
            priceTip.gameObject.SetActive(true);
            priceTipText.text = $"+{gold}";
            priceTip.DOMoveY(floatTipDefaultPos.y + FloatTipOffsetY, FloatTipTime).OnComplete(() =>
            {
                priceTip.position = floatTipDefaultPos;
                priceTip.gameObject.SetActive(false);
                priceTipText.text = "";
            });
    }
}
