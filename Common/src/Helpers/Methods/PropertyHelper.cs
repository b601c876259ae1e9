using System;
using System.Linq.Expressions;

namespace Common.Helpers.Methods
{
    /// <summary>
    /// Gets property names from expressions, so that renaming a property updates its notices.
    /// </summary>
    /// <typeparam name="T">The type that declares the property.</typeparam>
    public static class PropertyHelper<T>
    {
        /// <summary>
        /// Gets the name of a property, e.g. "Name" for <c>x =&gt; x.Name</c>.
        /// </summary>
        /// <typeparam name="TValue">The property type.</typeparam>
        /// <param name="expression">The property access expression.</param>
        /// <returns>The property name.</returns>
        public static string GetPropertyName<TValue>(Expression<Func<T, TValue>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
