/*
 * Shows a one-button message box: the caller passes a MessageBoxData as the enter parameter, the
 * button closes the panel through UIManager, and closing runs the stored callback.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxData
{
    public string content;
    public Action callback;

    public MessageBoxData(string content, Action callback)
    {
        this.content = content;
        this.callback = callback;
    }
}

public class MessageBoxPanel : BaseUI
{
    public TextMeshProUGUI contentText;

    public Button btn;

    private MessageBoxData _data;

    public MessageBoxPanel()
    {
        UIType = EUIType.MessageBox;
    }

    private void Start()
    {
        btn.onClick.AddListener(OnClickBtn);
    }

    public override void OnEnter<T>(T param)
    {
        // The parameter must be a MessageBoxData; any other type leaves _data null and the next
        // line throws.
        _data = param as MessageBoxData;
        contentText.text = _data.content;
    }

    public override void OnExit()
    {
        _data.callback?.Invoke();
    }

    private void OnClickBtn()
    {
        MonoSingleton<UIManager>.Instance.CloseUI("MessageBoxPanel");
    }
}
