// Stand-in for mXparser's Expression class (the library is not served by any registry here): the
// arithmetic is handed on to System.Data.DataTable.Compute. Only the members the client calls are here.
using System;
using System.Data;
using System.Globalization;

namespace org.mariuszgromada.math.mxparser
{
    /// <summary>
    /// An arithmetic expression in text form, such as "1.5*(2+3)", with '.' as the decimal point.
    /// </summary>
    public class Expression
    {
        private readonly string expressionString;

        /// <summary>
        /// Creates the expression from its text.
        /// </summary>
        /// <param name="expressionString">the expression text</param>
        public Expression(string expressionString)
        {
            this.expressionString = expressionString;
        }

        /// <summary>
        /// Evaluates the expression.
        /// </summary>
        /// <returns>the value, or <see cref="double.NaN"/> when the text cannot be evaluated</returns>
        public double calculate()
        {
            try
            {
                return Convert.ToDouble(new DataTable().Compute(expressionString, string.Empty), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Empty text gives DBNull (an invalid cast); syntax errors and overflows throw too.
                return double.NaN;
            }
        }
    }
}
