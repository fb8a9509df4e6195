/*
 * Contract for computing a task's TaskProgress from a string parameter and an integer value.
 */
namespace Runtime.Modules.Task
{
    public interface IGetTaskProgress
    {
        TaskProgress GetProgress(string param, int value);
    }
}
