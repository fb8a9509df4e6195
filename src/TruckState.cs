/// <summary>
/// Truck states with fixed values 0 to 3.
/// </summary>
public enum TruckState
{
    idle = 0,
    ready = 1,
    go = 2,
    goback = 3,
}
