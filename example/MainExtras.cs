/// <summary>
/// The main scene's ducks, gold box, chimney, pen and eating worker.
/// </summary>
public static class MainExtras
{
    public static void Build()
    {
    }
}
