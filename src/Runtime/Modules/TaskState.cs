/*
 * Task lifecycle states with fixed values Begin 0, Running 1, Finished 2.
 */
namespace Runtime.Modules
{
    public enum TaskState
    {
        Begin = 0,
        Running = 1,
        Finished = 2,
    }
}
