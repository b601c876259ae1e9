/*
 * Extracts distance counters and timers from device log text into a DevStatModel. One regex,
 * scanned from the end of the text, must find the "Device's memory usage:" and "Distance
 * counters:" markers; the Timers section is optional. Every d<n>=<value> item is captured in group
 * 1 and every T<n>=<value> item in group 2. Each capture is then split into a name and a value.
 */
using System;
using System.Text.RegularExpressions;

namespace StatTool
{
    /// <summary>
    /// Device stat parser
    /// </summary>
    class DevStatParser : IParser<DevStatModel>
    {
        private const string Pattern = @"Device's memory usage:.*(?:Distance counters:\s*(?:(d\d+=[-|+]?\d+),*\s*)*;*)\s*(?:Timers:\s*(?:(T\d+=[-|+]?\d+)[,*\s*]*)*;*)?\s*";
        private const int GroupIdxDistCounters = 1;
        private const int GroupIdxTimers = 2;
        /// <summary>
        /// RightToLeft starts the search at the end of the input, and Singleline lets .* span line
        /// breaks.
        /// </summary>
        readonly Regex _regex = new Regex(Pattern, RegexOptions.Compiled | RegexOptions.RightToLeft | RegexOptions.Singleline);

        public DevStatModel Parse(string input)
        {
            return ParseDevStat(input);
        }

        public bool TryParse(string input, out DevStatModel result)
        {
            try
            {
                result = ParseDevStat(input);
                return result != null;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"An error has occurred when parsing {nameof(DevStatModel)}: details: {ex}");
            }

            result = null;
            return false;
        }

        private DevStatModel ParseDevStat(string input)
        {
            if (string.IsNullOrEmpty(input))
                throw new ArgumentException("Input string cannot be null or empty", nameof(input));

            Match match = _regex.Match(input);
            // Text without the markers yields null, which TryParse turns into false.
            if (!match.Success)
                return null;

            DevStatModel model = new DevStatModel();

            CaptureCollection cpDistCounters = match.Groups[GroupIdxDistCounters].Captures;
            foreach (Capture cpDistCounter in cpDistCounters)
            {
                // For example, the capture "d12=-40" becomes key "d12" with value "-40".
                string[] pair = cpDistCounter.Value.Split('=');
                // Add throws on a repeated name; TryParse then logs the error and returns false
                // with no model.
                if (pair.Length == 2)
                    model.DistCounters.Add(pair[0], pair[1]);
            }

            CaptureCollection cpTimers = match.Groups[GroupIdxTimers].Captures;
            foreach (Capture capTimer in cpTimers)
            {
                string[] pair = capTimer.Value.Split('=');
                if (pair.Length == 2)
                    model.Timers.Add(pair[0], pair[1]);
            }

            return model;
        }
    }
}
