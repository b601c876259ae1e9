namespace Common.EventArgs
{
    /// <summary>
    /// Event arguments that carry one value.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class EventArgs<T> : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">The value carried by the event.</param>
        public EventArgs(T data)
        {
            Data = data;
        }

        /// <summary>
        /// Gets the value carried by the event.
        /// </summary>
        public T Data { get; }
    }
}
