/*
 * Level-up button for a station. SetLv and SetCost store the state, and the delegate from
 * SetGetMoney is polled every frame to switch between the affordable arrow and the unaffordable
 * mask. A click runs the stored callback only below the maximum level and with enough money, then
 * floats a tip upward. SetGetMoney must come before SetCost and the first Update, since both call
 * the delegate.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class StationLvUpButton : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI lvText;
    public TextMeshProUGUI costText;
    public Image lvBar;
    public Image mask;
    public Image arrow;
    public TextMeshProUGUI maxLvText;
    public Image coin;

    UnityAction _unityAction;
    int lv = 0, maxLv = 0, cost = 0;
    Func<int> _onGetMoney;

    public GameObject floatTipPrefab;
    [Header("浮动框")]
    public float FloatTipTime = 0.7f;
    public float FloatTipOffsetY = 0.7f;
    private Vector2 floatTipDefaultPos;

    public void Start()
    {
        button.onClick.AddListener(OnClickButton);
    }

    void OnClickButton()
    {
        // Clicks are ignored at the maximum level.
        if (lv >= maxLv)
            return;
           
        if(_onGetMoney() < cost)
        {
            // The lack-of-coins sound plays only when a CoinShake child exists; the money-lack UI
            // is shown either way.
            if (GetComponentInChildren<CoinShake>() != null)
            {
                AudioManager.Instance.PlayCoinLackSound();
            }
            MonoSingleton<UIHelper>.Instance.ShowMoneyLack(1001, 1001);
            return;

        }

        // The tip is spawned right after the callback is invoked, without waiting for whatever the
        // callback starts.
        _unityAction();
        FloatTip();
    }

    void FloatTip()
    {
        // The tip is parented to the button with its scale reset to one. It is moved up by
        // FloatTipOffsetY over FloatTipTime and destroyed when the tween completes.
        GameObject floatTipObj = Instantiate(floatTipPrefab, transform.position , Quaternion.identity);
        RectTransform rectTransform = floatTipObj.GetComponent<RectTransform>();

        rectTransform.SetParent(transform);
        rectTransform.localScale = Vector3.one;

        rectTransform.DOMoveY(transform.position.y + FloatTipOffsetY, FloatTipTime, false).OnComplete(delegate ()
        {
            Destroy(floatTipObj);
        });
    }


    public void SetLv(int lv ,int maxLv)
    {
        this.lv = lv;
        this.maxLv = maxLv;
        lvText.text = lv.ToString();
        // The fill is a float ratio; for example, level 5 of 20 gives 0.25.
        lvBar.fillAmount = (float)lv / maxLv;
        // ShowMaxLv hides the cost, arrow, coin and mask, and nothing in this class shows them
        // again.
        if (lv >= maxLv)
            ShowMaxLv();
    }

    public void ShowMaxLv()
    {
        costText.gameObject.SetActive(false);
        arrow.gameObject.SetActive(false);
        coin.gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
        maxLvText.gameObject.SetActive(true);
        maxLvText.text = "等级已满";
    }

    public void AddClickListener(UnityAction unityAction)
    {
        _unityAction = unityAction;
    }

    public void SetCost(int cost)
    {
        // At the maximum level the stored cost and its text are left unchanged.
        if (lv >= maxLv)
            return;
        this.cost = cost;
        int curMoney = _onGetMoney();
        costText.text = cost.ToString();
        // The mask and the arrow are exclusive. For example, a cost of 100 with 80 money shows the
        // mask, and with 100 money shows the arrow.
        mask.gameObject.SetActive(cost > curMoney);
        arrow.gameObject.SetActive(cost <= curMoney);
    }

    public void SetGetMoney(Func<int> func)
    {
        _onGetMoney = func;
    }

    void Update()
    {
        // At the maximum level only the arrow is forced off each frame; the mask is left as it is.
        if (lv >= maxLv)
        {
            arrow.gameObject.SetActive(false);
            return;
        }
        mask.gameObject.SetActive(cost > _onGetMoney());
        arrow.gameObject.SetActive(cost <= _onGetMoney());
    }
}
