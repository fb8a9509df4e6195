namespace Runtime.Modules
{
    /// <summary>
    /// target and current are filled by the task type; canFinished tells whether the task can be
    /// completed.
    /// </summary>
    public struct TaskProgress
    {
        public bool canFinished;
        public string progressString;
        public int target;
        public int current;
    }
}
