/*
 * Unlock button that holds a single click callback: AddClickListener replaces any earlier
 * callback, and Start wires the Unity button to invoke it. SetCost shows the price as plain text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ProcessUnlockButton : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI costText;

    int cost;

    UnityAction _unityAction;
    Func<int> _onGetMoney;

    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(OnClickButton);
    }

    void OnClickButton()
    {
        // AddClickListener must have been called before the first click reaches this point.
        _unityAction();
    }

    public void SetGetMoney(Func<int> func)
    {
        _onGetMoney = func;
    }

    public void AddClickListener(UnityAction unityAction)
    {
        _unityAction = unityAction;
    }

    public void SetCost(int unlockCost)
    {
        cost = unlockCost;
        costText.text = unlockCost.ToString();
    }
}
