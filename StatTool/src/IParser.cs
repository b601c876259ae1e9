namespace StatTool
{
    /// <summary>
    /// Display stat class parser
    /// </summary>
    interface IParser<T> where T: class
    {
        /// <summary>
        /// Exception-throwed parse
        /// </summary>
        T Parse(string input);

        /// <summary>
        /// Exception-safe parse
        /// </summary>
        bool TryParse(string input, out T result);
    }
}
