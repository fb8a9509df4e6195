/*
 * Fixed-type panel whose one button closes this panel through UIManager by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CadpaPanel : BaseUI
{
	public Button btn;

	public CadpaPanel()
	{
		base.UIType = EUIType.Fixed;
	}

	private void Start()
	{
		btn.onClick.AddListener(delegate
		{
			MonoSingleton<UIManager>.Instance.CloseUI("CadpaPanel");
		});
	}
}
