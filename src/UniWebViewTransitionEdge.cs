/// <summary>
/// Transition edge with None as 0 and Top, Left, Bottom, Right as 1 to 4.
/// </summary>
public enum UniWebViewTransitionEdge
{
    None = 0,
    Top = 1,
    Left = 2,
    Bottom = 3,
    Right = 4,
}
