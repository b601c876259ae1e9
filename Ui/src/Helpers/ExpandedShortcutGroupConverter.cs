/*
 * Tells a multi-binding whether one ShortcutGroup flag is set in a second, combined ShortcutGroup
 * value. It answers false when fewer than two values arrive or either one is not a ShortcutGroup.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Ui.Enumerations;

namespace Ui.Helpers
{
  public class ExpandedShortcutGroupConverter : IMultiValueConverter
  {
    #region Member Variables

    private ShortcutGroup hddenShortcut;
    #endregion

    #region Public Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (values.Length < 2)
      {
        return false;
      }

      if (!(values[0] is ShortcutGroup))
      {
        return false;
      }

      if (!(values[1] is ShortcutGroup))
      {
        return false;
      }

      ShortcutGroup shortcutGroup = (ShortcutGroup)values[0];

      this.hddenShortcut = (ShortcutGroup)values[1];

      // HasFlag is true only when every bit of values[0] is also set in values[1]; a group whose
      // value is zero always yields true.
      return this.hddenShortcut.HasFlag(shortcutGroup);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      return null;
    }

    #endregion
  }
}
