using System;
using System.Collections.Generic;

namespace Common.Helpers.Methods
{
    /// <summary>
    /// Parses command-line arguments written with <see cref="Constants.CommonSharedConstants.ArgTemplate"/>
    /// and <see cref="Constants.CommonSharedConstants.ArgValueTemplate"/>: " -name value".
    /// </summary>
    public class CmdLineParser
    {
        private const char ArgPrefix = '-';

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdLineParser"/> class.
        /// </summary>
        /// <param name="args">The arguments. Words before the first name, such as the program path, are skipped.</param>
        public CmdLineParser(string[] args)
        {
            Params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // A value is written unquoted, so a path with spaces arrives as several words: the
            // words up to the next name are joined again with single spaces.
            string name = null;
            foreach (var arg in args ?? new string[0])
            {
                if (arg.Length > 1 && arg[0] == ArgPrefix)
                {
                    name = arg.Substring(1);
                    Params[name] = string.Empty;
                }
                else if (name != null)
                {
                    Params[name] = Params[name].Length == 0 ? arg : Params[name] + " " + arg;
                }
            }
        }

        /// <summary>
        /// Gets the argument values by argument name, compared without case. A name without a value has an empty value.
        /// </summary>
        public IDictionary<string, string> Params { get; }
    }

    /// <summary>
    /// The command-line parser under the name the client uses.
    /// </summary>
    public class CMDLineParser : CmdLineParser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CMDLineParser"/> class.
        /// </summary>
        /// <param name="args">The arguments, e.g. from <see cref="Environment.GetCommandLineArgs"/>.</param>
        public CMDLineParser(string[] args)
            : base(args)
        {
        }
    }
}
