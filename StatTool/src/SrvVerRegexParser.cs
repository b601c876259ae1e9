/*
 * Finds the server version in log text with a regex and wraps it in a SrvVersion. Every start line
 * is matched. The verstr group of the last match, the latest in the text, is used with CR and LF
 * removed.
 */
using System;
using System.Text.RegularExpressions;

namespace StatTool
{
    class SrvVerRegexParser : IParser<SrvVersion>
    {
        /// <summary>
        /// Without Singleline, .+ stops at a line feed but can keep a trailing \r, which
        /// RemoveCrlfFromString strips.
        /// </summary>
        private const string Pattern = @"(?:.*<Main> Main - Server started. Version:\s*(?<verstr>.+))";
        private readonly Regex _regex = new Regex(Pattern, RegexOptions.Compiled);
        private const string GroupVerStr = @"verstr";

        public SrvVersion Parse(string input)
        {
            return ParseSrvVersion(input);
        }

        public bool TryParse(string input, out SrvVersion result)
        {
            try
            {
                result = ParseSrvVersion(input);
                return result != null;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"An error has occurred when parsing {nameof(SrvVersion)}: details: {ex}");
            }

            result = null;
            return false;
        }

        private SrvVersion ParseSrvVersion(string input)
        {
            // Empty input throws; TryParse logs it and returns false.
            if (string.IsNullOrEmpty(input))
                throw new ArgumentNullException(nameof(input));

            MatchCollection matches = _regex.Matches(input);
            if (matches.Count > 0)
            {
                return new SrvVersion(matches[matches.Count - 1].Groups[GroupVerStr].Value.RemoveCrlfFromString());
            }
            return null;
        }
    }
}
