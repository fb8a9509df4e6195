/// <summary>
/// Three manager kinds with explicit values 0 to 2.
/// </summary>
public enum ManagerType
{
    Process = 0,
    Pack = 1,
    Trans = 2,
}
