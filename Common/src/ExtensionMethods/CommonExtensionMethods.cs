using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Common.Helpers.Methods;

namespace Common.ExtensionMethods
{
    /// <summary>
    /// Extension methods for reading and writing configuration values.
    /// </summary>
    public static class CommonExtensionMethods
    {
        #region XML

        /// <summary>
        /// Gets the value of an attribute.
        /// </summary>
        /// <param name="element">The element, or null.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The value, or an empty string when the element or attribute is missing.</returns>
        public static string AttributeValueOrEmpty(this XElement element, string name)
        {
            return element?.Attribute(name)?.Value ?? string.Empty;
        }

        /// <summary>
        /// Gets a child element.
        /// </summary>
        /// <param name="element">The element, or null.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The child, or a new empty element outside any document when it is missing.</returns>
        public static XElement ElementOrEmpty(this XElement element, string name)
        {
            return element?.Element(name) ?? new XElement(name);
        }

        /// <summary>
        /// Gets the value of a child element.
        /// </summary>
        /// <param name="element">The element, or null.</param>
        /// <param name="name">The child name.</param>
        /// <returns>The value, or an empty string when the child is missing.</returns>
        public static string ElementValueOrEmpty(this XElement element, string name)
        {
            return element?.Element(name)?.Value ?? string.Empty;
        }

        /// <summary>
        /// Checks that an element exists in a document, i.e. is not the empty element given by
        /// <see cref="ElementOrEmpty"/> for a missing one.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>True when the element is part of a document or tree.</returns>
        public static bool IsNotNull(this XElement element)
        {
            return element != null && (element.Parent != null || element.Document != null);
        }

        /// <summary>
        /// Checks that an element is missing, i.e. is the empty element given by
        /// <see cref="ElementOrEmpty"/> for a missing one.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>True when the element is not part of a document or tree.</returns>
        public static bool IsEmpty(this XElement element)
        {
            return !element.IsNotNull();
        }

        #endregion XML

        #region Parsing

        /// <summary>
        /// Gives an empty string in place of null.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <returns>The text, or an empty string.</returns>
        public static string ToEmptyIfNull(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Parses a double written in the invariant culture or in the current one.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="result">The number, or 0.</param>
        /// <returns>True when the text is a number.</returns>
        public static bool TryParseAnyCulture(this string value, out double result)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result)
                   || double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// Parses an integer written in the invariant culture or in the current one.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="result">The number, or 0.</param>
        /// <returns>True when the text is an integer.</returns>
        public static bool TryParseAnyCulture(this string value, out int result)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)
                   || int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// Parses a double written in the invariant culture or in the current one.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="result">The number, or null.</param>
        /// <returns>True when the text is a number.</returns>
        public static bool TryParseAnyCulture(this string value, out double? result)
        {
            var parsed = value.TryParseAnyCulture(out double number);
            result = parsed ? number : (double?)null;
            return parsed;
        }

        /// <summary>
        /// Parses an integer written in the invariant culture or in the current one.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="result">The number, or null.</param>
        /// <returns>True when the text is an integer.</returns>
        public static bool TryParseAnyCulture(this string value, out int? result)
        {
            var parsed = value.TryParseAnyCulture(out int number);
            result = parsed ? number : (int?)null;
            return parsed;
        }

        /// <summary>
        /// Parses a double, or gives 0 when the text is not a number.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <returns>The number, or 0.</returns>
        public static double GetDoubleOrDefault(this string value)
        {
            return HelperMethods.GetDoubleOrDefault(value);
        }

        /// <summary>
        /// Parses an integer written in the invariant culture, or gives the default value.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <param name="defaultValue">The value when the text is not an integer.</param>
        /// <returns>The number, or the default value.</returns>
        public static int GetInt32(this string value, int defaultValue)
        {
            return HelperMethods.GetInt32(value, defaultValue);
        }

        /// <summary>
        /// Parses "true" or "false" (any case), or gives false.
        /// </summary>
        /// <param name="value">The text.</param>
        /// <returns>The flag, or false.</returns>
        public static bool StringToBoolean(this string value)
        {
            return HelperMethods.StringToBoolean(value);
        }

        /// <summary>
        /// Converts an integer to an enumeration value.
        /// </summary>
        /// <typeparam name="T">The enumeration type.</typeparam>
        /// <param name="value">The number.</param>
        /// <returns>The enumeration value.</returns>
        public static T GetEnumValue<T>(this int value)
        {
            return (T)Enum.ToObject(typeof(T), value);
        }

        #endregion Parsing

        #region Writing

        /// <summary>
        /// Writes a double for a configuration file, in the invariant culture.
        /// </summary>
        /// <param name="value">The number.</param>
        /// <returns>The text.</returns>
        public static string ToConfigString(this double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a nullable double for a configuration file, in the invariant culture.
        /// </summary>
        /// <param name="value">The number.</param>
        /// <returns>The text, or an empty string for null.</returns>
        public static string ToConfigString(this double? value)
        {
            return value?.ToConfigString() ?? string.Empty;
        }

        /// <summary>
        /// Writes an integer in the invariant culture.
        /// </summary>
        /// <param name="value">The number.</param>
        /// <returns>The text.</returns>
        public static string ToInvariantString(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a nullable integer in the invariant culture.
        /// </summary>
        /// <param name="value">The number.</param>
        /// <returns>The text, or an empty string for null.</returns>
        public static string ToInvariantString(this int? value)
        {
            return value?.ToInvariantString() ?? string.Empty;
        }

        /// <summary>
        /// Writes a boolean as "true" or "false".
        /// </summary>
        /// <param name="value">The flag.</param>
        /// <returns>The text.</returns>
        public static string ToLower(this bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// Writes a nullable boolean as "true" or "false".
        /// </summary>
        /// <param name="value">The flag.</param>
        /// <returns>The text, or an empty string for null.</returns>
        public static string ToLower(this bool? value)
        {
            return value?.ToLower() ?? string.Empty;
        }

        #endregion Writing

        #region Objects

        /// <summary>
        /// Checks whether a sequence has no items.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="source">The sequence.</param>
        /// <returns>True when the sequence has no items.</returns>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>
        /// Checks whether an object is null.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <returns>True for null.</returns>
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        /// <summary>
        /// Adds every entry of another dictionary; a key already present is an error, as with Add.
        /// </summary>
        /// <typeparam name="TKey">The key type.</typeparam>
        /// <typeparam name="TValue">The value type.</typeparam>
        /// <param name="target">The dictionary added to.</param>
        /// <param name="source">The entries added.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> source)
        {
            foreach (KeyValuePair<TKey, TValue> entry in source)
            {
                target.Add(entry.Key, entry.Value);
            }
        }

        #endregion Objects
    }
}
