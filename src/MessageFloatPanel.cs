/*
 * Shows a floating message: any enter parameter is turned into text with ToString, and a click
 * anywhere on the panel closes it by name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MessageFloatPanel : BaseUI, IPointerClickHandler
{
    public TextMeshProUGUI text;

    public MessageFloatPanel()
    {
        UIType = EUIType.MessageBox;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void OnEnter<T>(T content)
    {
        text.text = content.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<UIManager>.Instance.CloseUI("MessageFloatPanel");
    }
}
