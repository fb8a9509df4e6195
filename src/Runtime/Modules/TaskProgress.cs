namespace Runtime.Modules
{
    /// <summary>
    /// value and value1 are filled by the task type; canFinished tells whether the task can be
    /// completed.
    /// </summary>
    public struct TaskProgress
    {
        public bool canFinished;
        public string progressString;
        public int value;
        public int value1;
    }
}
