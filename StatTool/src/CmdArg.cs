namespace StatTool
{
    /// <summary>
    /// Класс для хранения параметров командной строки вместе с исходными параметрами
    /// </summary>
    internal class CmdArg
    {
        /// <summary>
        /// Value stays empty until ParseCmdArgs copies a parsed value in and sets Passed; callers
        /// read DefaultValue when Passed is false.
        /// </summary>
        internal string Descr;
        internal bool Passed;
        internal string DefaultValue;
        internal string Value;

        public CmdArg(string defaultValue, string descr)
        {
            Passed = false;
            DefaultValue = defaultValue;
            Descr = descr;
            Value = string.Empty;
        }
    }
}
