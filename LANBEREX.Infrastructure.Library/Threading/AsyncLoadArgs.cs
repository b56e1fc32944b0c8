namespace LANBEREX.Infrastructure.Library.Threading
{
    /// <summary>
    /// The state of a load task: what was loaded is kept in State.
    /// </summary>
    public class AsyncLoadArgs<T> : ExecutionState
    {
        public T State { get; set; }
    }
}
