// Stand-in controller's table of control values (the controller itself is not part of this project),
// started from the plain data file beside it (ControlValues.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Shared.Enumerations;
using Shared.Models;

namespace Controller
{
    /// <summary>
    /// The value of each control the controller knows: a number for numbers, buttons and LEDs, a text
    /// for texts. A control not in the table has the number 0 and no text.
    /// </summary>
    internal sealed class ControlValues
    {
        private readonly Dictionary<CompositeID, double> _numbers = new Dictionary<CompositeID, double>();
        private readonly Dictionary<CompositeID, string> _texts = new Dictionary<CompositeID, string>();

        /// <summary>
        /// Reads the data file: one control a line, its PMID name and then its value; a text value
        /// is the rest of the line. Empty lines and lines starting with # are skipped.
        /// </summary>
        internal static ControlValues Load(string path)
        {
            var values = new ControlValues();
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                var split = line.IndexOfAny(new[] { ' ', '\t' });
                var name = split < 0 ? line : line.Substring(0, split);
                var value = split < 0 ? string.Empty : line.Substring(split + 1).Trim();
                var id = FindId(name) ?? throw new InvalidDataException("No control is named " + name + " (" + path + ").");
                if (id.ControlType == PMControlType.StrVal)
                {
                    values.SetText(id, value);
                }
                else
                {
                    values.SetNumber(id, double.Parse(value, CultureInfo.InvariantCulture));
                }
            }

            return values;
        }

        /// <summary>
        /// The control of that PMID name, or null.
        /// </summary>
        internal static CompositeID FindId(string name)
        {
            return typeof(PMID).GetProperty(name, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as CompositeID;
        }

        internal double GetNumber(CompositeID id)
        {
            double value;
            return _numbers.TryGetValue(id, out value) ? value : 0;
        }

        internal void SetNumber(CompositeID id, double value)
        {
            _numbers[id] = value;
        }

        internal string GetText(CompositeID id)
        {
            string value;
            return _texts.TryGetValue(id, out value) ? value : null;
        }

        internal void SetText(CompositeID id, string value)
        {
            _texts[id] = value;
        }
    }
}
