/*
 * Singleton holding one empty HandleLvUpButton method.
 */
using Runtime;
using Runtime.Commands;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITool : Singleton<UITool>
{
	public void HandleLvUpButton()
	{
	}
}
