/// <summary>
/// Worker states with fixed values 0 to 5.
/// </summary>
public enum WorkerState
{
    idle = 0,
    taking = 1,
    loading = 2,
    holdingBoxToTruck = 3,
    loadingBox = 4,
    GoToTakeProduct = 5,
}
