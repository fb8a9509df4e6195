/// <summary>
/// The main scene's production line.
/// </summary>
public static class MainLine
{
    public static void Build()
    {
    }
}
