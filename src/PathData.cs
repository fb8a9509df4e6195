/*
 * Path entry that pairs an integer type index with a 2D target position.
 */
using UnityEngine;

public struct PathData
{
    public int typeIdx;
    public Vector2 targerPos;
}
