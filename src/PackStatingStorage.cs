/*
 * Collects packed boxes at the end of a line: each box that enters the trigger adds its price to a
 * running total, is destroyed, is reported to FactoryModel, and shows one more of up to MaxBoxNum
 * box sprites.
 */
using Runtime.Modules;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PackStatingStorage : MonoBehaviour
{
    public TextMeshProUGUI text;

    public int TotalPrice;

    public int factoryId;
    public int lineId;


    public int BoxNum;

    public int MaxBoxNum = 9;

    public List<Transform> boxes;

    public Transform WorkerPos;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        int Price = other.gameObject.GetComponent<BoxObj>().Price;
        TotalPrice += Price;
        text.text = TotalPrice.ToString();
        GameObject.Destroy(other.gameObject);
        Singleton<FactoryModel>.Instance.StoreToTransStation(factoryId, lineId, Price);

        // The count rises by one per box regardless of its price, capped at MaxBoxNum.
        BoxNum = Math.Min(BoxNum + 1, MaxBoxNum);


        ShowBoxes();
    }



    void ShowBoxes()
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            // Shows the first BoxNum entries: with BoxNum 3, indices 0 to 2 are active and the
            // rest hidden.
            if (i <= BoxNum - 1)
            {
                boxes[i].gameObject.SetActive(true);
            }
            else
            {
                boxes[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateBoxes()
    {
        TotalPrice = Singleton<FactoryModel>.Instance.GetTransStationMoney(factoryId, lineId);
        int lv = Singleton<FactoryModel>.Instance.GetTransStationLv(factoryId, lineId);
        int boxCost = Singleton<TransStationLvTable>.Instance.GetTbInt(lv.ToString(), "boxCost");
        // Integer division, so 250 money at a boxCost of 100 gives 2 boxes; a boxCost of 0 would
        // throw.
        BoxNum = Math.Min(TotalPrice / boxCost, MaxBoxNum);
        ShowBoxes();
       
    }


    public void Init(int factoryId, int lineId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
        TotalPrice = Singleton<FactoryModel>.Instance.GetTransStationMoney(factoryId, lineId);
        text.text = TotalPrice.ToString();
        UpdateBoxes();
    }


}
