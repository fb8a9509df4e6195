/// <summary>
/// Line direction with right as 0 and left as 1.
/// </summary>
public enum TukDrawLineDirection
{
    right = 0,
    left = 1,
}
