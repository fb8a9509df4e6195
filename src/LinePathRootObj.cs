using UnityEngine;

/// <summary>
/// Marks which factory and line a path hierarchy belongs to.
/// </summary>
public class LinePathRootObj : MonoBehaviour
{
    public int factoryId;
    public int lineId;
}
