/*
 * Moves a product along its path objects. On each one it first goes straight down, keeping its x,
 * to the bottom's y. It then goes to the target along x if the path is horizontal, or along y if
 * not, and moves on to the next path. Its step is the line speed from LineSpeedManager times its
 * own speed. After the last path it keeps going in its last direction.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 沿产线路径移动的产品: from its path object on, down to each one's bottom, then on to its target
/// (sideways at a corner), and past the last one straight on into the pack station.
/// </summary>
public class TestProduct : MonoBehaviour
{
    public int ProductId { get; set; }
    public int Price { get; set; }
    public float speed = 1f;
    public int curPathIndex;
    public List<Transform> LinePathObjs;

    private int factoryId;
    private int lineId;
    private bool isMove;
    // 先到底部, 再到目标位置
    private bool toBottom = true;
    private Vector2 dir = new Vector2(0, -1);

    public void SetLineData(int factoryId, int lineId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
    }

    public void BeginMove()
    {
        isMove = true;
    }

    void Update()
    {
        if (!isMove)
        {
            return;
        }
        float step = Singleton<LineSpeedManager>.Instance.GetProductMoveSpeed(factoryId, lineId) * speed * Time.deltaTime;
        Vector2 pos = transform.position;
        if (curPathIndex >= LinePathObjs.Count)
        {
            // dir holds the last direction of movement, and at the start it points down.
            transform.position = pos + dir * step;
            return;
        }

        LinePathObj path = LinePathObjs[curPathIndex].GetComponent<LinePathObj>();
        Vector2 target;
        if (toBottom)
        {
            target = new Vector2(pos.x, path.bottom.position.y);
        }
        else if (path.IsHorizontal)
        {
            target = new Vector2(path.targetPos.position.x, pos.y);
        }
        else
        {
            target = new Vector2(pos.x, path.targetPos.position.y);
        }

        Vector2 next = Vector2.MoveTowards(pos, target, step);
        // When the step is zero the product has not moved, and normalizing a zero vector would
        // lose the direction.
        if (next != pos)
        {
            dir = (next - pos).normalized;
        }
        transform.position = next;
        if (next == target)
        {
            // Trace: index 0 with toBottom reaches the bottom, so the index stays 0 and toBottom
            // turns false. Reaching the target then sets the index to 1 and toBottom back to true.
            curPathIndex += toBottom ? 0 : 1;
            toBottom = !toBottom;
        }
    }
}
