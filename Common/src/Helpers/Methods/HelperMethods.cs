using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Common.Collections;

namespace Common.Helpers.Methods
{
    /// <summary>
    /// Helper methods shared by the client, its modules and its plugins.
    /// </summary>
    public static class HelperMethods
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Parsing

        /// <summary>
        /// Converts a string such as "True" or "false" to a boolean.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not a boolean.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static bool StringToBoolean(string value, bool defaultValue = false)
        {
            return bool.TryParse(value?.Trim(), out var result) ? result : defaultValue;
        }

        /// <summary>
        /// Converts a string to a double, written in the invariant culture or in the current one.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not a number.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static double GetDouble(string value, double defaultValue = 0)
        {
            // The invariant culture comes first: configuration files are written in it. User
            // input in the current culture (e.g. "1,5") is tried next.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result)
                || double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts a string to a double, or 0 when it is not a number.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The converted value, or 0.</returns>
        public static double GetDoubleOrDefault(string value)
        {
            return GetDouble(value, default(double));
        }

        /// <summary>
        /// Converts a string to an integer.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not an integer.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static int GetInt32(string value, int defaultValue = 0)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// Converts a string to an integer, or 0 when it is not an integer.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The converted value, or 0.</returns>
        public static int GetInt32OrDefault(string value)
        {
            return GetInt32(value, default(int));
        }

        /// <summary>
        /// Converts a string to a long integer.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not an integer.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static long GetInt64(string value, long defaultValue)
        {
            return TryGetInt64(value, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// Tries to convert a string to a long integer.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="result">The converted value, or 0.</param>
        /// <returns>True when the string is an integer.</returns>
        public static bool TryGetInt64(string value, out long result)
        {
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Converts a string to an unsigned short.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not such a number.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static ushort GetUShort(string value, ushort defaultValue = 0)
        {
            return ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// Converts a string to an unsigned integer.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <param name="defaultValue">The value returned when the string is not such a number.</param>
        /// <returns>The converted value, or <paramref name="defaultValue"/>.</returns>
        public static uint GetUInt32(string value, uint defaultValue)
        {
            return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// Converts a color string such as "#FF0000FF" or "Red" to a color.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The color, or null when the string is not a color.</returns>
        public static Color? ToWindowsMediaColor(string value)
        {
            try
            {
                return (Color)ColorConverter.ConvertFromString(value);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Checks that a string is an e-mail address.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <returns>True when the string is an e-mail address.</returns>
        public static bool IsValidEmailAddressString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            try
            {
                return new MailAddress(value).Address == value.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts the items of a placement order list, in which every character is one axis id.
        /// </summary>
        /// <param name="order">The order list, e.g. "021".</param>
        /// <returns>The number of items.</returns>
        public static int CountListMembers(string order)
        {
            return order?.Length ?? 0;
        }

        /// <summary>
        /// Gets one axis id from a placement order list, in which every character is one axis id.
        /// </summary>
        /// <param name="order">The order list, e.g. "021".</param>
        /// <param name="index">The index of the item.</param>
        /// <returns>The axis id, or -1 when the item is not a digit.</returns>
        public static int GetPlcmntOrderListItem(string order, int index)
        {
            return order != null && index >= 0 && index < order.Length && char.IsDigit(order[index])
                ? order[index] - '0'
                : -1;
        }

        #endregion Parsing

        #region Threading

        /// <summary>
        /// Runs an action on a thread-pool task.
        /// </summary>
        /// <param name="action">The action to run.</param>
        /// <param name="syncRoot">An object to lock while the action runs, or null.</param>
        public static void StartNewTask(Action action, object syncRoot = null)
        {
            Task.Factory.StartNew(() =>
            {
                if (syncRoot == null)
                {
                    action();
                    return;
                }

                lock (syncRoot)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// Runs an action on the dispatcher thread and waits for it.
        /// </summary>
        /// <param name="action">The action to run.</param>
        /// <param name="dispatcher">The dispatcher, or null for the application's.</param>
        public static void RunInDispatcherThread(Action action, Dispatcher dispatcher = null)
        {
            dispatcher = dispatcher ?? Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Queues an action on the application's dispatcher thread without waiting for it.
        /// </summary>
        /// <param name="action">The action to run.</param>
        public static void RunInDispatcherThreadAsync(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        #endregion Threading

        #region Dialogs

        /// <summary>
        /// Shows a modal message window on the dispatcher thread and waits for the answer.
        /// </summary>
        /// <param name="text">The message.</param>
        /// <param name="caption">The window caption.</param>
        /// <param name="buttons">The buttons shown.</param>
        /// <param name="image">The icon shown.</param>
        /// <param name="declineToken">Closes the window with a negative answer when cancelled.</param>
        /// <param name="acceptToken">Closes the window with a positive answer when cancelled.</param>
        /// <returns>True when the answer is OK or Yes.</returns>
        public static bool ShowMessageDialog(string text, string caption, MessageButtons buttons = MessageButtons.Default, MessageBoxImage image = MessageBoxImage.None,
            CancellationToken declineToken = default(CancellationToken), CancellationToken acceptToken = default(CancellationToken))
        {
            var result = false;
            RunInDispatcherThread(() => result = ShowMessageWindow(text, caption, buttons, image, declineToken, acceptToken));
            return result;
        }

        /// <summary>
        /// Shows a modal message window on the dispatcher thread without waiting for the answer.
        /// </summary>
        /// <param name="text">The message.</param>
        /// <param name="caption">The window caption.</param>
        /// <param name="buttons">The buttons shown.</param>
        /// <param name="image">The icon shown.</param>
        /// <returns>A task giving true when the answer is OK or Yes.</returns>
        public static Task<bool> ShowMessageWindowAsync(string text, string caption, MessageButtons buttons, MessageBoxImage image)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                return Task.FromResult(ShowMessageDialog(text, caption, buttons, image));
            }

            return dispatcher.InvokeAsync(() => ShowMessageWindow(text, caption, buttons, image, CancellationToken.None, CancellationToken.None)).Task;
        }

        /// <summary>
        /// Shows the message of an exception that stops the application.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void ShowCriticalMessage(Exception exception)
        {
            ShowMessageDialog(exception?.Message, exception?.GetType().Name, MessageButtons.Ok, MessageBoxImage.Error);
        }

        private static bool ShowMessageWindow(string text, string caption, MessageButtons buttons, MessageBoxImage image,
            CancellationToken declineToken, CancellationToken acceptToken)
        {
            var window = new Window
            {
                Title = caption ?? string.Empty,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            var owner = Application.Current?.MainWindow;
            if (owner != null && owner.IsVisible)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            var message = new DockPanel { Margin = new Thickness(12) };
            var icon = GetMessageIcon(image);
            if (icon != null)
            {
                var iconImage = new Image { Source = icon, Width = 32, Height = 32, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top };
                DockPanel.SetDock(iconImage, Dock.Left);
                message.Children.Add(iconImage);
            }

            message.Children.Add(new TextBlock { Text = text ?? string.Empty, TextWrapping = TextWrapping.Wrap, MaxWidth = 480 });

            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(12, 0, 12, 12) };
            foreach (var answer in GetButtonAnswers(buttons))
            {
                var button = new Button { Content = answer.Key, MinWidth = 75, Margin = new Thickness(6, 0, 0, 0), IsDefault = answer.Value, IsCancel = !answer.Value };
                var value = answer.Value;
                button.Click += (sender, args) => window.DialogResult = value;
                buttonPanel.Children.Add(button);
            }

            var root = new StackPanel();
            root.Children.Add(message);
            root.Children.Add(buttonPanel);
            window.Content = root;

            // A cancelled token closes the window from its dispatcher; a window already closed is
            // left alone.
            var isOpen = true;
            window.Closed += (sender, args) => isOpen = false;
            Action<bool> close = value => window.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (isOpen)
                {
                    window.DialogResult = value;
                }
            }));

            using (declineToken.Register(() => close(false)))
            using (acceptToken.Register(() => close(true)))
            {
                return window.ShowDialog() == true;
            }
        }

        private static IEnumerable<KeyValuePair<string, bool>> GetButtonAnswers(MessageButtons buttons)
        {
            switch (buttons)
            {
                case MessageButtons.YesNo:
                    return new[] { new KeyValuePair<string, bool>("Yes", true), new KeyValuePair<string, bool>("No", false) };
                case MessageButtons.OKCancel:
                    return new[] { new KeyValuePair<string, bool>("OK", true), new KeyValuePair<string, bool>("Cancel", false) };
                case MessageButtons.Cancel:
                    return new[] { new KeyValuePair<string, bool>("Cancel", false) };
                default:
                    return new[] { new KeyValuePair<string, bool>("OK", true) };
            }
        }

        private static ImageSource GetMessageIcon(MessageBoxImage image)
        {
            System.Drawing.Icon icon;
            switch (image)
            {
                case MessageBoxImage.Error:
                    icon = System.Drawing.SystemIcons.Error;
                    break;
                case MessageBoxImage.Question:
                    icon = System.Drawing.SystemIcons.Question;
                    break;
                case MessageBoxImage.Warning:
                    icon = System.Drawing.SystemIcons.Warning;
                    break;
                case MessageBoxImage.Information:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                default:
                    return null;
            }

            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        #endregion Dialogs

        #region Enums And Collections

        /// <summary>
        /// Gets all values of an enumeration.
        /// </summary>
        /// <typeparam name="T">The enumeration type.</typeparam>
        /// <returns>The values in the order of their numbers.</returns>
        public static IEnumerable<T> GetAllValuesOfEnum<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Swaps two items of a list.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="firstIndex">The index of the first item.</param>
        /// <param name="secondIndex">The index of the second item.</param>
        /// <returns>False when an index is outside the list.</returns>
        public static bool Swap<T>(IList<T> list, int firstIndex, int secondIndex)
        {
            if (list == null || firstIndex < 0 || secondIndex < 0 || firstIndex >= list.Count || secondIndex >= list.Count)
            {
                return false;
            }

            var item = list[firstIndex];
            list[firstIndex] = list[secondIndex];
            list[secondIndex] = item;
            return true;
        }

        /// <summary>
        /// Makes a name that is not in a list by appending " (n)" with the smallest free n.
        /// </summary>
        /// <param name="name">The wanted name.</param>
        /// <param name="names">The names in use.</param>
        /// <param name="comparison">How names are compared.</param>
        /// <returns>The name itself when it is free, else the first free numbered name.</returns>
        public static string GenerateUniqueName(string name, IEnumerable<string> names, StringComparison comparison)
        {
            var used = names?.ToList() ?? new List<string>();
            var result = name;
            for (var i = 1; used.Any(n => string.Equals(n, result, comparison)); i++)
            {
                result = $"{name} ({i})";
            }

            return result;
        }

        /// <summary>
        /// Copies the end of an array.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="data">The array.</param>
        /// <param name="index">The first index copied.</param>
        /// <returns>The items from <paramref name="index"/> to the end.</returns>
        public static T[] SubArray<T>(this T[] data, int index)
        {
            return SubArray(data, index, data.Length - index);
        }

        /// <summary>
        /// Copies part of an array.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="data">The array.</param>
        /// <param name="index">The first index copied.</param>
        /// <param name="length">The number of items copied.</param>
        /// <returns>The copied items.</returns>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Counts the bits set in a value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The number of bits set.</returns>
        public static int GetSetBitCount(long value)
        {
            var count = 0;
            for (var bits = (ulong)value; bits != 0; bits &= bits - 1)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Checks whether a bit of a value is set.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bit">The bit number, 0 for the least significant.</param>
        /// <returns>True when the bit is set.</returns>
        public static bool IsBitSet(long value, int bit)
        {
            return (value & (1L << bit)) != 0;
        }

        /// <summary>
        /// Tells whether a bit of a byte is set.
        /// </summary>
        /// <param name="value">The byte.</param>
        /// <param name="bit">The bit number, 0 for the least significant bit.</param>
        /// <returns>True when the bit is set.</returns>
        public static bool IsBitSet(this byte value, int bit)
        {
            return (value & (1 << bit)) != 0;
        }

        #endregion Enums And Collections

        #region Visual Tree

        /// <summary>
        /// Finds the nearest ancestor of a type, not counting the element itself.
        /// </summary>
        /// <typeparam name="T">The ancestor type.</typeparam>
        /// <param name="child">The element to start from.</param>
        /// <returns>The ancestor, or null.</returns>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }

            return parent as T;
        }

        /// <summary>
        /// Finds all descendants of a type.
        /// </summary>
        /// <typeparam name="T">The descendant type.</typeparam>
        /// <param name="parent">The element to search.</param>
        /// <returns>The descendants, depth first.</returns>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Finds a descendant by its name.
        /// </summary>
        /// <param name="parent">The element to search.</param>
        /// <param name="name">The name.</param>
        /// <returns>The descendant, or null.</returns>
        public static FrameworkElement GetChildByName(DependencyObject parent, string name)
        {
            return FindVisualChildren<FrameworkElement>(parent).FirstOrDefault(e => e.Name == name);
        }

        /// <summary>
        /// Finds the first descendant of a type.
        /// </summary>
        /// <param name="parent">The element to search.</param>
        /// <param name="type">The type.</param>
        /// <returns>The descendant, or null.</returns>
        public static DependencyObject GetChildByType(DependencyObject parent, Type type)
        {
            return FindVisualChildren<DependencyObject>(parent).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Puts an element into a panel, content control or decorator.
        /// </summary>
        /// <param name="parent">The container.</param>
        /// <param name="child">The element.</param>
        public static void AddVisualChild(DependencyObject parent, UIElement child)
        {
            switch (parent)
            {
                case Panel panel:
                    panel.Children.Add(child);
                    break;
                case ContentControl contentControl:
                    contentControl.Content = child;
                    break;
                case ContentPresenter contentPresenter:
                    contentPresenter.Content = child;
                    break;
                case Decorator decorator:
                    decorator.Child = child;
                    break;
            }
        }

        /// <summary>
        /// Takes an element out of a panel, content control or decorator.
        /// </summary>
        /// <param name="parent">The container.</param>
        /// <param name="child">The element.</param>
        public static void DisconnectVisualChild(DependencyObject parent, UIElement child)
        {
            switch (parent)
            {
                case Panel panel:
                    panel.Children.Remove(child);
                    break;
                case ContentControl contentControl when ReferenceEquals(contentControl.Content, child):
                    contentControl.Content = null;
                    break;
                case ContentPresenter contentPresenter when ReferenceEquals(contentPresenter.Content, child):
                    contentPresenter.Content = null;
                    break;
                case Decorator decorator when ReferenceEquals(decorator.Child, child):
                    decorator.Child = null;
                    break;
            }
        }

        /// <summary>
        /// Gets the scale from device pixels to device-independent units of a window's screen.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>The scale, 1 when the window has no presentation source yet.</returns>
        public static ScaleTransform GetDPIScale(Window window)
        {
            var source = window == null ? null : PresentationSource.FromVisual(window);
            var matrix = source?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
            return new ScaleTransform(matrix.M11, matrix.M22);
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }

            return element is Visual || element is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }

        #endregion Visual Tree

        #region Culture And Time

        /// <summary>
        /// Gets the neutral culture of a culture name, e.g. "ru" for "ru-RU".
        /// </summary>
        /// <param name="name">The culture name.</param>
        /// <returns>The neutral culture, or null when the name is not a culture.</returns>
        public static CultureInfo GetGenericCulture(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            try
            {
                return GetGenericCulture(CultureInfo.GetCultureInfo(name.Trim()));
            }
            catch (CultureNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the neutral culture of a culture, e.g. "ru" for "ru-RU".
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>The neutral culture, or null for none.</returns>
        public static CultureInfo GetGenericCulture(CultureInfo culture)
        {
            if (culture == null || culture.IsNeutralCulture || Equals(culture, CultureInfo.InvariantCulture))
            {
                return culture;
            }

            return culture.Parent;
        }

        /// <summary>
        /// Gets the neutral culture of the user interface.
        /// </summary>
        /// <returns>The neutral culture.</returns>
        public static CultureInfo GetCurrentCulture()
        {
            return GetGenericCulture(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets the two-letter language name of a culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>The two-letter name, e.g. "ru".</returns>
        public static string CultureToTwoLetterString(CultureInfo culture)
        {
            return culture?.TwoLetterISOLanguageName ?? string.Empty;
        }

        /// <summary>
        /// Writes a time span as hours, minutes and seconds, e.g. "26:03:04".
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <returns>The text.</returns>
        public static string TimeSpanToReadableString(TimeSpan timeSpan)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (long)timeSpan.TotalHours, Math.Abs(timeSpan.Minutes), Math.Abs(timeSpan.Seconds));
        }

        /// <summary>
        /// Converts a time to seconds since 1970-01-01 UTC.
        /// </summary>
        /// <param name="dateTime">The time.</param>
        /// <returns>The Unix time stamp.</returns>
        public static uint DateTimeToUnixTimestamp(DateTime dateTime)
        {
            return (uint)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Converts seconds since 1970-01-01 UTC to a UTC time.
        /// </summary>
        /// <param name="timestamp">The Unix time stamp.</param>
        /// <returns>The UTC time.</returns>
        public static DateTime UnixTimestampToDateTime(uint timestamp)
        {
            return UnixEpoch.AddSeconds(timestamp);
        }

        /// <summary>
        /// Converts a number of seconds to a time span.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns>The time span.</returns>
        public static TimeSpan UnixTimeToTimeSpan(this uint seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Gets the current date as text in the current culture.
        /// </summary>
        /// <returns>The short date.</returns>
        public static string GetCurrentDate()
        {
            return DateTime.Now.ToShortDateString();
        }

        /// <summary>
        /// Gets the current time as text in the current culture.
        /// </summary>
        /// <returns>The long time.</returns>
        public static string GetCurrentTime()
        {
            return DateTime.Now.ToLongTimeString();
        }

        #endregion Culture And Time

        #region System

        /// <summary>
        /// Gets the private memory of this process in megabytes.
        /// </summary>
        /// <returns>The memory in megabytes.</returns>
        public static long GetMemoryConsumption()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return BytesToMegabytes(process.PrivateMemorySize64);
            }
        }

        /// <summary>
        /// Converts bytes to whole megabytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>The megabytes, rounded down.</returns>
        public static long BytesToMegabytes(long bytes)
        {
            return bytes / (1024 * 1024);
        }

        /// <summary>
        /// Converts megabytes to bytes.
        /// </summary>
        /// <param name="megabytes">The megabytes.</param>
        /// <returns>The bytes.</returns>
        public static long MegabytesToBytes(long megabytes)
        {
            return megabytes * 1024 * 1024;
        }

        /// <summary>
        /// Checks whether the process runs as a local administrator.
        /// </summary>
        /// <returns>True for an administrator.</returns>
        public static bool IsLocalAdmin()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Checks whether the system is Windows XP or older.
        /// </summary>
        /// <returns>True for Windows XP.</returns>
        public static bool IsWinXp()
        {
            var os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major <= 5;
        }

        /// <summary>
        /// Checks whether the process is 64-bit.
        /// </summary>
        /// <returns>True for a 64-bit process.</returns>
        public static bool Is64BitProcess()
        {
            return Environment.Is64BitProcess;
        }

        /// <summary>
        /// Describes the system for the log.
        /// </summary>
        /// <returns>The operating system, bitness, processor count, runtime and culture.</returns>
        public static string GetSystemInfo()
        {
            return $"OS: {Environment.OSVersion}, 64-bit OS: {Environment.Is64BitOperatingSystem}, 64-bit process: {Environment.Is64BitProcess}, " +
                   $"processors: {Environment.ProcessorCount}, CLR: {Environment.Version}, culture: {CultureInfo.CurrentCulture.Name}";
        }

        /// <summary>
        /// Makes a file path that does not exist yet by appending " (n)" to the file name.
        /// </summary>
        /// <param name="path">The wanted path.</param>
        /// <returns>The path itself when it is free, else the first free numbered path.</returns>
        public static string GetUniqueFilePath(string path)
        {
            var directory = Path.GetDirectoryName(path) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);
            var result = path;
            for (var i = 1; File.Exists(result); i++)
            {
                result = Path.Combine(directory, $"{name} ({i}){extension}");
            }

            return result;
        }

        /// <summary>
        /// Determines whether an exception is critical and must be rethrown.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>True for a critical exception.</returns>
        public static bool IsExceptionMessageCritical(Exception exception)
        {
            return exception is OutOfMemoryException
                   || exception is AppDomainUnloadedException
                   || exception is BadImageFormatException
                   || exception is CannotUnloadAppDomainException
                   || exception is InvalidProgramException;
        }

        #endregion System
    }
}
