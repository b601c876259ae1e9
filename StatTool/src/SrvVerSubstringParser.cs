/*
 * Finds the server version by plain substring search. The text is split into lines and walked from
 * last to first. The first line holding the start marker supplies the text after its last ": ".
 * Failures follow the same TryParse contract as the other parsers.
 */
using System;
using System.Linq;

namespace StatTool
{
    class SrvVerSubstringParser : IParser<SrvVersion>
    {
        private string _stringForParse = @"Main - Server started. Version: ";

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
            if (string.IsNullOrEmpty(input))
                throw new ArgumentNullException(nameof(input));

            // Splitting on both characters with RemoveEmptyEntries leaves no empty lines between
            // CR and LF.
            var lines = input.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines.Reverse())
            {
                if (line.Contains(_stringForParse))
                {
                    // The marker itself contains ": ", so the index is never -1; for "... Version:
                    // 1.2.3" the result is "1.2.3".
                    int lastColonIndex = line.LastIndexOf(": ");
                    return new SrvVersion(line.Substring(lastColonIndex + 2));
                }
            }

            return null;

        }
    }
}
