using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using Common.Constants;
using Common.Helpers.Methods.OsInterop;

namespace Common.Helpers.Methods
{
    /// <summary>
    /// Extension methods for events, numbers, windows and bindings.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Raises an event when it has handlers.
        /// </summary>
        /// <typeparam name="T">The event arguments type.</typeparam>
        /// <param name="handler">The event.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            handler?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises a property changed event when it has handlers.
        /// </summary>
        /// <param name="handler">The event.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyName">The name of the changed property.</param>
        public static void Raise(this PropertyChangedEventHandler handler, object sender, string propertyName)
        {
            handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises an event without arguments when it has handlers.
        /// </summary>
        /// <param name="handler">The event.</param>
        /// <param name="sender">The sender.</param>
        public static void Raise(this EventHandler handler, object sender)
        {
            handler?.Invoke(sender, System.EventArgs.Empty);
        }

        /// <summary>
        /// Checks whether two doubles differ by less than <see cref="CommonSharedConstants.DoubleValueDifference"/>.
        /// </summary>
        /// <param name="value">The first value.</param>
        /// <param name="other">The second value.</param>
        /// <returns>True when the values are approximately equal.</returns>
        public static bool IsApproximatelyEqual(this double value, double other)
        {
            return Math.Abs(value - other) < CommonSharedConstants.DoubleValueDifference;
        }

        /// <summary>
        /// Checks whether a nullable double has a value approximately equal to another.
        /// </summary>
        /// <param name="value">The first value.</param>
        /// <param name="other">The second value.</param>
        /// <returns>False for null, else as for a double.</returns>
        public static bool IsApproximatelyEqual(this double? value, double other)
        {
            return value.HasValue && value.Value.IsApproximatelyEqual(other);
        }

        /// <summary>
        /// Checks whether two nullable doubles are both null or approximately equal.
        /// </summary>
        /// <param name="value">The first value.</param>
        /// <param name="other">The second value.</param>
        /// <returns>True when both are null or both are approximately equal.</returns>
        public static bool IsApproximatelyEqual(this double? value, double? other)
        {
            return other.HasValue ? value.IsApproximatelyEqual(other.Value) : !value.HasValue;
        }

        /// <summary>
        /// Checks whether two doubles differ by at least <see cref="CommonSharedConstants.DoubleValueDifference"/>.
        /// </summary>
        /// <param name="value">The first value.</param>
        /// <param name="other">The second value.</param>
        /// <returns>True when the values differ.</returns>
        public static bool DifferentFrom(this double value, double other)
        {
            return !value.IsApproximatelyEqual(other);
        }

        /// <summary>
        /// Gets the window and client rectangles of a window in device pixels.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>The window information; empty rectangles before the window has a handle.</returns>
        public static WindowInfo GetWindowInfo(this Window window)
        {
            var info = new WindowInfo { cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(WindowInfo)) };
            NativeMethods.GetWindowInfo(new WindowInteropHelper(window).Handle, ref info);
            return info;
        }

        /// <summary>
        /// Checks whether a binding is waiting for an asynchronous update.
        /// </summary>
        /// <param name="binding">The binding expression.</param>
        /// <returns>True while an asynchronous request is pending.</returns>
        public static bool IsBindingUpdating(this BindingExpression binding)
        {
            return binding.Status == BindingStatus.AsyncRequestPending;
        }
    }
}
