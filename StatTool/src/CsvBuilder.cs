/*
 * Joins strings into separator-delimited text for Program's CSV output. Every element is followed
 * by the separator. Several Build results can therefore be written back to back to form one row,
 * and that row ends with a separator.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace StatTool
{
    /// <summary>
    /// Класс для построения строки CSV из входных данных
    /// </summary>
    static class CsvBuilder
    {
        /// <param name="input">Input list</param>
        /// <param name="separator">value separator</param>
        /// <returns>Built CSV</returns>
        internal static string Build(IList<string> input, char separator = ',')
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            StringBuilder builder = new StringBuilder();
            foreach (string el in input)
            {
                // For example, ["a", "b"] with ',' gives "a,b,", and an empty list gives "".
                builder.Append($"{el}{separator.ToString()}");
            }
            return builder.ToString();
        }

        /// <param name="input">key-value</param>
        /// <param name="separator">value separator</param>
        /// <returns>Built CSV</returns>
        internal static string Build(IDictionary<string, string> input, char separator = ',')
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            StringBuilder builder = new StringBuilder();

            // keys
            foreach (string key in input.Keys)
            {
                builder.Append($"{key}{separator.ToString()}");
            }
            // Keys and Values of one dictionary enumerate in matching order, so each value lands
            // under its key; the values line gets no newline.
            builder.AppendLine();

            // values
            foreach (string value in input.Values)
            {
                builder.Append($"{value}{separator.ToString()}");
            }

            return builder.ToString();
        }
    }
}
