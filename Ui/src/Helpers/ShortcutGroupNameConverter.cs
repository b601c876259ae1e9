/*
 * Looks up a display name for a ShortcutGroup in a dictionary passed as the second multi-binding
 * value. When the key is absent, it falls back to the enum's own name. Fewer than two values, or
 * values of the wrong types, give an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Ui.Enumerations;

namespace Ui.Helpers
{
  public class ShortcutGroupNameConverter : IMultiValueConverter
  {
    #region Public Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      string str = string.Empty;

      if (values.Length < 2)
      {
        return string.Empty;
      }

      if (values[0] is ShortcutGroup && values[1] is Dictionary<ShortcutGroup, string>)
      {
        ShortcutGroup shortcutGroup = (ShortcutGroup)values[0];

        // On a miss TryGetValue sets str to null, so the fallback below has to overwrite it.
        bool found = ((Dictionary<ShortcutGroup, string>)values[1])
                     .TryGetValue(shortcutGroup, out str);

        if (!found)
        {
          str = shortcutGroup.ToString();
        }
      }

      return str;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
