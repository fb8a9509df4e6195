/*
 * Moves a packed box to each of its targets in turn, at the product speed that LineSpeedManager
 * gives for its factory and line. SetLineData picks which speed is read. SetTargetPos replaces the
 * list and starts over from the first target.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 打包后的箱子: moves at the line's speed to its targets in order.
/// </summary>
public class BoxObj : MonoBehaviour
{
    public int Price { get; set; }

    private int factoryId;
    private int lineId;
    private List<Transform> targets = new List<Transform>();
    private int targetIndex;

    public void SetLineData(int factoryId, int lineId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
    }

    public void SetTargetPos(Transform target)
    {
        SetTargetPos(new List<Transform> { target });
    }

    public void SetTargetPos(List<Transform> targets)
    {
        this.targets = targets;
        targetIndex = 0;
    }

    void Update()
    {
        // Past the last target, or with an empty list, the box stays where it is.
        if (targetIndex >= targets.Count)
        {
            return;
        }
        Vector2 target = targets[targetIndex].position;
        float step = Singleton<LineSpeedManager>.Instance.GetProductMoveSpeed(factoryId, lineId) * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target, step);
        // Exact equality is reliable here because MoveTowards returns the target itself once it is
        // within one step.
        if ((Vector2)transform.position == target)
        {
            targetIndex++;
        }
    }
}
