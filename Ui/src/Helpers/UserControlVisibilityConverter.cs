/*
 * Turns a UserControlVisibility flag set into a bool that says whether the flag named by the
 * converter parameter is on. It converts back by toggling that flag.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

using Ui.Enumerations;

namespace Ui.Helpers
{
  public class UserControlVisibilityConverter : IValueConverter
  {
    #region Member Variables

    private UserControlVisibility shownUserControl;

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      UserControlVisibility availableUserControl = (UserControlVisibility)parameter;
      // The value is kept on this instance, and ConvertBack depends on Convert having run first on
      // it.
      this.shownUserControl = (UserControlVisibility)value;

      return this.shownUserControl.HasFlag(availableUserControl);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // XOR flips only the parameter's bit; the incoming bool is never read.
      this.shownUserControl ^= (UserControlVisibility)parameter;
      return this.shownUserControl;
    }
  }
}
