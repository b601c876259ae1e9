namespace Common.Cloneable
{
    /// <summary>
    /// An object that copies itself together with the objects it holds.
    /// </summary>
    /// <typeparam name="T">The type of the copy.</typeparam>
    public interface IDeepCloneable<T>
    {
        /// <summary>
        /// Copies the object and the objects it holds.
        /// </summary>
        /// <returns>The copy.</returns>
        T DeepClone();
    }
}
