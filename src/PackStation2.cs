/*
 * Packs boxes arriving from an earlier station: each box not tagged PackedBox is replaced by a new
 * openedBox whose price is recalculated from this station's level table, raised further during the
 * pack skill, and sent toward targetPos1 and targetPos2. Like PackStation1, it loops "idle" at
 * normal product speed and "make" otherwise.
 */
using Runtime.Modules;
using Runtime.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PackStation2 : MonoBehaviour
{
    public GameObject openedBox;
    private SkeletonAnimationController skeletonAnimationController;

    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimationController = GetComponent<SkeletonAnimationController>();
    }

    public void Play(string state)
    {
        skeletonAnimationController.Play(state, true);
    }

    /// <summary>
    /// Each table getter re-reads the level from the parent BoxStation, so a level change applies
    /// to the next box.
    /// </summary>
    int GetStationLv()
    {
        int FactoryId = this.transform.parent.GetComponent<BoxStation>().FactoryId;
        int LineId = this.transform.parent.GetComponent<BoxStation>().LineId;
        return Singleton<FactoryModel>.Instance.GetBoxStationLv(FactoryId, LineId);
    }

    float GetStationValueMulti()
    {
        return Singleton<PackStationLvTable>.Instance.GetTbFloat(GetStationLv().ToString(), "valueMulti");
    }

    int GetStationProbability()
    {
        // Reads the "rise" column, which is passed to CalPackedProductPrice as its probability
        // argument.
        return Singleton<PackStationLvTable>.Instance.GetTbInt(GetStationLv().ToString(), "rise");
    }

    float GetStationMultiple()
    {
        return Singleton<PackStationLvTable>.Instance.GetTbFloat(GetStationLv().ToString(), "multiple");
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Boxes tagged PackedBox pass through untouched and are not destroyed.
        if (other.CompareTag("PackedBox")) {
            Debug.Log("碰撞到了 打包的箱子");
            return;
        }
        Vector2 movePos = new Vector2(other.gameObject.transform.position.x, other.gameObject.transform.position.y - 0.1f);
        GameObject newObj = Instantiate(openedBox, movePos, Quaternion.identity);
        newObj.transform.parent = transform.parent;

        int originPrice = other.gameObject.GetComponent<BoxObj>().Price;
        GameObject.Destroy(other.gameObject);

        List<Transform> targetPos = new List<Transform>();
        targetPos.Add(transform.parent.GetComponent<BoxStation>().targetPos1);
        targetPos.Add(transform.parent.GetComponent<BoxStation>().targetPos2);

        float valueMulti = GetStationValueMulti();
        int probability = GetStationProbability();
        float multiple = GetStationMultiple();
        // The skill bonus below is applied after the level-based price, not folded into it.
        int Price = GlobalConfig.CalPackedProductPrice(originPrice, valueMulti, probability, multiple);
        int FactoryId = transform.parent.GetComponent<BoxStation>().FactoryId;
        int LineId = transform.parent.GetComponent<BoxStation>().LineId;
        newObj.GetComponent<BoxObj>().SetLineData(FactoryId, LineId);
        if (Singleton<SkillManager>.Instance.IsInPackSkill)
        {
            // Convert.ToInt32 rounds to the nearest integer, ties to even, so 101 * 1.5 = 151.5
            // gives 152.
            Price = Convert.ToInt32(Price * GlobalConfig.LeaderValueMultiPara);
        }
        newObj.GetComponent<BoxObj>().Price = Price;
        newObj.GetComponent<BoxObj>().SetTargetPos(targetPos);
    }

    // Update is called once per frame
    void Update()
    {
        Play(Singleton<SkillManager>.Instance.ProductMoveSpeed == 1f ? "idle" : "make");
    }
}
