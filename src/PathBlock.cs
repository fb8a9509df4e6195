/*
 * Plain data for one path tile: dicValue, targetPos and the placeBlock on it.
 */
using UnityEngine;

public class PathBlock : MonoBehaviour
{
    public int dicValue;
    public Vector2 targetPos;

    public Block placeBlock;
}
