/*
 * Turns a list of command-line tokens into switch/value pairs kept in Params. A token starting
 * with -, -- or / opens a switch, and the next plain token becomes its value. A switch followed by
 * another switch, or by the end of the list, is stored as "true". Each switch keeps only its first
 * value, and Program reads the results through Params and the indexer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace StatTool
{
    /// <summary>
    /// Класс для разбора параметров командной стрроки
    /// </summary>
    public class CmdArgsParser
    {
        readonly Regex _splitter = new Regex(RegexSplitPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        readonly Regex _remover= new Regex(RegexRemPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private const string RegexSplitPattern = @"^-{1,2}|^/";
        /// <summary>
        /// Strips at most one quote at each end, and the two ends are handled independently: a
        /// quoted "D:\logs" becomes D:\logs, 'abc becomes abc, and quotes inside the value stay.
        /// </summary>
        private const string RegexRemPattern = @"^['""]?(.*?)['""]?$";

        /// <summary>
        /// Keys use the default case-sensitive comparer, so -Wdir and -wdir are different switches.
        /// </summary>
        public Dictionary<string, string> Params { get; }

        public CmdArgsParser(IList<string> args)
        {
            Params = new Dictionary<string, string>();

            // Holds the switch still waiting for its value, or null when none is pending.
            string currSwitch = null;
            for (int i = 0; i < args.Count; ++i)
            {
                // With a limit of 3 parts, "-a" splits into "" and "a", and "-a-b" into "" and
                // "a-b", since the pattern is anchored; a plain value gives one part.
                string[] parts = _splitter.Split(args[i], 3);
                switch (parts.Length)
                {
                    case 1:
                        // A plain token with no pending switch is dropped, so "a -x 1 b" yields
                        // only x=1.
                        if (null != currSwitch)
                            if (!Params.ContainsKey(currSwitch))
                            {
                                parts[0] = _remover.Replace(parts[0], "$1");
                                Params.Add(currSwitch, parts[0]);
                            }
                        currSwitch = null;
                        break;
                    case 2:
                        // The pending switch got no value, so it becomes a flag: "-v -x 1" gives
                        // v=true and x=1. A value starting with a dash, such as "-5", is itself
                        // read as a switch.
                        if (null != currSwitch)
                            if (!Params.ContainsKey(currSwitch))
                                Params.Add(currSwitch, "true");
                        currSwitch = parts[1];
                        break;
                    case 3:
                        if (null != currSwitch)
                            if (!Params.ContainsKey(currSwitch))
                                Params.Add(currSwitch, "true");

                        currSwitch = parts[1];
                        if (!Params.ContainsKey(currSwitch))
                        {
                            parts[2] = _remover.Replace(parts[2], "$1");
                            Params.Add(currSwitch, parts[2]);
                        }
                        currSwitch = null;
                        break;
                }
            }
            // A switch left at the end of the list becomes a flag as well.
            if (null != currSwitch)
                if (!Params.ContainsKey(currSwitch))
                    Params.Add(currSwitch, "true");
        }

        /// <summary>
        /// Возвращает переданное соответствующее строковое значение
        /// </summary>
        public string this[string idx] => Params[idx];
    }
}
